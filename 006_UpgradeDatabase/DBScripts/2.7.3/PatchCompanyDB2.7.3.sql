/* Patch 2.7.3 of a company database: brings a 2.7 company database of build 2 to build 3. */
/* Batches end with a line holding only GO; the upgrade tool runs each batch as it reads it. */
UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 3, KF_UPDATE_DATE = GETDATE() WHERE KF_SERVERMAJORVER = 2 AND KF_SERVERMINORVER = 7
GO
