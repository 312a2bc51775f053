/* Data of the seeded company TIS in its database tisoffice (catalog TISOffice). Run after CompanySeed.sql and after */
/* AdminSeed.sql (it copies the administrator's parameter settings from the admin database). */
INSERT INTO KT_SITES (KF_SITE_CODE, KF_SITE_ID, KF_SITE_NAME, KF_SITE_DESC, KF_ADDRESS_LINE1, KF_ADDRESS_LINE2, KF_POST_CODE, KF_CITY, KF_PHONE_NO, KF_FAX_NO, KF_EMAIL_ID, KF_CONTACT, KF_DIRECTIVE, KF_WORKING_DAYS, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (1, 'HQ', 'Head Office', 'Head Office', '1 High Street', '', 'AB1 2CD', 'London', '', '', '', 'Administrator', 0, 5, 'ADMIN', GETDATE())
GO
UPDATE KT_SEQUENCE SET KF_SEQ_VALUE = 1 WHERE KF_SEQ_NAME = 'KF_SITE_CODE'
GO
UPDATE KT_SITECOUNT SET KF_SITECOUNT = 1
GO
INSERT INTO KT_USER_SITES (KF_OPER_CODE, KF_SITE_CODE, KF_UPDATE_USER, KF_UPDATE_DATE) VALUES (1, 1, 'ADMIN', GETDATE())
GO
/* The administrator's (operator 1) parameter settings, as CreateParamSettings gives a new operator. */
INSERT INTO KT_PARAM_SETTINGS (KF_PARAM_CODE, KF_PARAM_NAME, KF_OPER_CODE, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE)
SELECT KF_PARAM_CODE, KF_PARAM_NAME, 1, KF_PARAM_VALUE, 'ADMIN', GETDATE() FROM TISAdminDB.dbo.KT_DEFAULT_PARAM_SETTINGS
GO
