/* Data of the seeded company TIS in its database tisoffice (catalog TISOffice). Run after CompanySeed.sql and after */
/* AdminSeed.sql (it copies the administrator's parameter settings from the admin database). */
UPDATE KT_SITES SET KF_SITE_ID = 'TIS', KF_SITE_NAME = 'Head Office', KF_SITE_DESC = 'Head Office', KF_ADDRESS_LINE1 = '1 High Street', KF_POST_CODE = 'AB1 2CD', KF_CITY = 'London', KF_CONTACT = 'Administrator' WHERE KF_SITE_CODE = 1
GO
INSERT INTO KT_USER_SITES (KF_OPER_CODE, KF_SITE_CODE, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (1, 1, 'ADMIN', GETDATE())
GO
/* The administrator's (operator 1) parameter settings, as CreateParamSettings gives a new operator. */
INSERT INTO KT_PARAM_SETTINGS (KF_PARAM_CODE, KF_PARAM_NAME, KF_OPER_CODE, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE)
SELECT KF_PARAM_CODE, KF_PARAM_NAME, 1, KF_PARAM_VALUE, 'ADMIN', GETDATE() FROM TISAdminDB.dbo.KT_DEFAULT_PARAM_SETTINGS
GO
/* The administrator's column widths of the home page's message list (grid 1): code (hidden), message, link. */
INSERT INTO KT_COLUMN_DETAILS (KF_COLUMN_ID, KF_COLUMN_NAME, KF_COLUMN_WIDTH, KF_GRID_ID, KF_OPER_CODE, KF_UPDATEUSER, KF_UPDATE_DATE) VALUES (0, 'MessageCode', 0, 1, 1, 'ADMIN', GETDATE())
GO
INSERT INTO KT_COLUMN_DETAILS (KF_COLUMN_ID, KF_COLUMN_NAME, KF_COLUMN_WIDTH, KF_GRID_ID, KF_OPER_CODE, KF_UPDATEUSER, KF_UPDATE_DATE) VALUES (1, 'MessageDesc', 360, 1, 1, 'ADMIN', GETDATE())
GO
INSERT INTO KT_COLUMN_DETAILS (KF_COLUMN_ID, KF_COLUMN_NAME, KF_COLUMN_WIDTH, KF_GRID_ID, KF_OPER_CODE, KF_UPDATEUSER, KF_UPDATE_DATE) VALUES (2, 'MessageLink', 100, 1, 1, 'ADMIN', GETDATE())
GO
