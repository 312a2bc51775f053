/* Patch 2.7.3 of the admin database: brings a 2.7 admin database of build 2 to build 3. */
/* Batches end with a line holding only GO; the upgrade tool runs each batch as it reads it. */
UPDATE KT_APPVERSION SET KF_CLIENTMAJORVER = 2, KF_CLIENTMINORVER = 7, KF_SERVERMAJORVER = 2, KF_SERVERMINORVER = 7
GO
UPDATE KT_MODULE SET KF_VERSION = '2.7.3', KF_UPDATE_DATE = GETDATE()
GO
UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 3, KF_UPDATE_DATE = GETDATE() WHERE KF_SERVERMAJORVER = 2 AND KF_SERVERMINORVER = 7
GO
