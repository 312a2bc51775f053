/* Schema of the admin database TISAdminDB (AdminDBCatalog in the registry): the companies (KT_ACCOUNT), users, */
/* roles and privileges, modules and menus, languages, countries and the default parameter settings. */
/* Plain T-SQL, batches separated by GO lines. Seed data: AdminSeed.sql. */

/* KT_ACCOUNT's columns stand in the order UICompanyUtilities reads SELECT * by position (1 code ... 11 storage months, 19 remind after). */
CREATE TABLE KT_ACCOUNT (
	KF_ACCOUNT_ID int IDENTITY(1,1) NOT NULL,
	KF_COMPANY_CODE nvarchar(255) NULL,
	KF_ACCOUNT_DESC nvarchar(255) NULL,
	KF_ADDRESS_LINE1 nvarchar(255) NULL,
	KF_ADDRESS_LINE2 nvarchar(255) NULL,
	KF_POST_CODE nvarchar(255) NULL,
	KF_CITY nvarchar(255) NULL,
	KF_EMAIL_ID nvarchar(255) NULL,
	KF_PHONE_NO nvarchar(255) NULL,
	KF_FAX_NO nvarchar(255) NULL,
	KF_CONTACT nvarchar(255) NULL,
	KF_NO_STORAGE_MONTHS int NULL,
	KF_DB_NAME nvarchar(255) NULL,
	KF_DB_SERVER nvarchar(255) NULL,
	KF_DB_USER nvarchar(255) NULL,
	KF_DB_PASSWORD nvarchar(255) NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_SOURCE nvarchar(255) NULL,
	KF_REMIND_AFTER int NULL,
	KF_COUNTRY_CODE nvarchar(255) NULL,
	KF_TIMEZONE nvarchar(255) NULL,
	KF_TIMEZONE_OFFSET nvarchar(255) NULL,
	KF_ADJUST_CLOCK nvarchar(255) NULL,
	KF_VU_IFSDAYS int NULL,
	KF_DC_IFSDAYS int NULL,
	KF_SV_IFSDAYS int NULL,
	KF_VU_ARCHIVEMONTHS int NULL,
	KF_DC_ARCHIVEMONTHS int NULL,
	KF_SITE_CODE int NULL,
	KF_ODO_STATUS int NULL,
	CONSTRAINT PK_KT_ACCOUNT PRIMARY KEY (KF_ACCOUNT_ID)
)
GO

CREATE TABLE KT_ACTIVITY_LOG (
	KF_ACTIVITY_CODE nvarchar(255) NULL,
	KF_ACTIVITY_DATE datetime NULL,
	KF_ACTIVITY_SEQ int NULL,
	KF_ACTIVITY_STATUS nvarchar(255) NULL,
	KF_OPER_CODE int NULL
)
GO

CREATE TABLE KT_ACTIVITY_LOG_DETAILS (
	KF_ACTIVITY_SEQ int NULL,
	KF_PARAM_NAME nvarchar(255) NULL,
	KF_PARAM_VALUE nvarchar(255) NULL
)
GO

CREATE TABLE KT_APPSERVERSION (
	KF_APPSERVERSION_ID int NOT NULL,
	KF_SERVERBUILDVER int NULL,
	KF_SERVERMAJORVER int NULL,
	KF_SERVERMINORVER int NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	CONSTRAINT PK_KT_APPSERVERSION PRIMARY KEY (KF_APPSERVERSION_ID)
)
GO

CREATE TABLE KT_APPVERSION (
	KF_CLIENTMAJORVER int NULL,
	KF_CLIENTMINORVER int NULL,
	KF_SERVERMAJORVER int NULL,
	KF_SERVERMINORVER int NULL
)
GO

CREATE TABLE KT_AUDIT (
	KF_AUDIT_SOURCE nvarchar(50) NULL,
	KF_AUDIT_ACTION nvarchar(50) NULL,
	KF_USER_CODE nvarchar(255) NULL,
	KF_AUDIT_DATE datetime NULL,
	KF_HOST_ADDR nvarchar(255) NULL,
	KF_REMARKS nvarchar(255) NULL
)
GO

CREATE TABLE KT_COLUMN_DETAILS (
	KF_COLUMN_ID int NULL,
	KF_COLUMN_NAME nvarchar(255) NULL,
	KF_COLUMN_WIDTH int NULL,
	KF_GRID_ID int NULL,
	KF_OPER_CODE int NULL,
	KF_UPDATEUSER nvarchar(255) NULL,
	KF_UPDATE_DATE datetime NULL
)
GO

CREATE TABLE KT_CONNUSERS (
	KF_USERS nvarchar(255) NULL,
	KF_HOST_ADDR nvarchar(255) NULL,
	KF_OPERATION_DATE datetime NULL
)
GO

CREATE TABLE KT_COUNTRY (
	KF_COUNTRY_CODE nvarchar(255) NOT NULL,
	KF_COUNTRY_NAME nvarchar(255) NULL,
	KF_COUNTRY_SHORTCODE nvarchar(255) NULL,
	KF_COUNTRY_SHORTNAME nvarchar(255) NULL,
	KF_FN_LOC nvarchar(255) NULL,
	CONSTRAINT PK_KT_COUNTRY PRIMARY KEY (KF_COUNTRY_CODE)
)
GO

CREATE TABLE KT_DEFAULT_PARAM_SETTINGS (
	KF_PARAM_CODE int NOT NULL,
	KF_PARAM_NAME nvarchar(255) NOT NULL,
	KF_PARAM_VALUE nvarchar(255) NULL,
	CONSTRAINT PK_KT_DEFAULT_PARAM_SETTINGS PRIMARY KEY (KF_PARAM_CODE, KF_PARAM_NAME)
)
GO

CREATE TABLE KT_GLOBAL_SESSION_INFO (
	KF_HOST_ADDR nvarchar(255) NOT NULL,
	KF_PARAM_NAME nvarchar(255) NOT NULL,
	KF_PARAM_VALUE nvarchar(255) NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	CONSTRAINT PK_KT_GLOBAL_SESSION_INFO PRIMARY KEY (KF_HOST_ADDR, KF_PARAM_NAME)
)
GO

CREATE TABLE KT_HLSER_PARAM (
	KF_ACCOUNT_ID int NULL,
	KF_ANL_RL int NULL,
	KF_AP_FN_DT datetime NULL,
	KF_AP_ST_DT datetime NULL,
	KF_DOUBLMAN nvarchar(255) NULL,
	KF_DRV_LIST nvarchar(4000) NULL,
	KF_EXTENDWEEK nvarchar(255) NULL,
	KF_STATUS int NULL,
	KF_THREAD_GUID nvarchar(255) NULL
)
GO

CREATE TABLE KT_INFRINGEMENT_SERIOUSNESS_RANGE (
	KF_InfringementID nvarchar(50) NULL,
	KF_LEVEL nvarchar(255) NULL,
	KF_Minor_LowerRange int NULL,
	KF_Minor_UpperRange int NULL,
	KF_Substantial_LowerRange int NULL,
	KF_Substantial_UpperRange int NULL,
	KF_Severe_LowerRange int NULL,
	KF_Severe_UpperRange int NULL,
	KF_Critical_LowerRange int NULL,
	KF_Critical_UpperRange int NULL
)
GO

CREATE TABLE KT_LANGCODE_MAPPING (
	KF_FILE_CODE nvarchar(255) NULL,
	KF_LANG_CODE nvarchar(255) NULL
)
GO

CREATE TABLE KT_LANGUAGE (
	KF_LANG_CODE nvarchar(255) NOT NULL,
	KF_ATTESTATION_LANGUAGE nvarchar(255) NULL,
	KF_CONCLUSION_TEXT nvarchar(4000) NULL,
	KF_DL_VERSION nvarchar(255) NULL,
	KF_FILE_CODE nvarchar(255) NULL,
	KF_FILE_DATE datetime NULL,
	KF_FILE_PATH nvarchar(255) NULL,
	KF_FILE_VERSION nvarchar(255) NULL,
	KF_INTRODUCTORY_TEXT nvarchar(4000) NULL,
	KF_LANG_DESC nvarchar(255) NULL,
	KF_PREF_LANGUAGE nvarchar(255) NULL,
	KF_SALUTATION_TEXT nvarchar(4000) NULL,
	KF_STANDARD bit NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	CONSTRAINT PK_KT_LANGUAGE PRIMARY KEY (KF_LANG_CODE)
)
GO

CREATE TABLE KT_LOGIN_DETAILS (
	KF_OPER_CODE int NOT NULL,
	KF_ACCOUNT_ID int NULL,
	KF_ACTIVE_FROM datetime NULL,
	KF_ACTIVE_TO datetime NULL,
	KF_ATTACH_ALL_SITES nvarchar(255) NULL,
	KF_AUDIT_YES_NO nvarchar(255) NULL,
	KF_CHGPASS_LOGIN nvarchar(255) NULL,
	KF_EMAIL_ID nvarchar(255) NULL,
	KF_FAILED_TRIES int NULL,
	KF_LANG_CODE nvarchar(255) NULL,
	KF_LAST_LOGINDATE datetime NULL,
	KF_LOGINNAME_UPDATE nvarchar(255) NULL,
	KF_OPER_STATUS nvarchar(255) NULL,
	KF_PASSWORD nvarchar(255) NULL,
	KF_PASSWORD_FROM datetime NULL,
	KF_POSITION_UNDERTAKING nvarchar(255) NULL,
	KF_REMARKS nvarchar(4000) NULL,
	KF_ROLE_CODE int NULL,
	KF_SHOW_PERMISSION int NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	KF_USER_CATEGORY nvarchar(255) NULL,
	KF_USER_CODE nvarchar(255) NULL,
	KF_USER_NAME nvarchar(255) NULL,
	CONSTRAINT PK_KT_LOGIN_DETAILS PRIMARY KEY (KF_OPER_CODE)
)
GO

CREATE TABLE KT_MODULE (
	KF_MODULE_ID int NOT NULL,
	KF_DURATION int NULL,
	KF_ENABLED_FLAG nvarchar(255) NULL,
	KF_END_DATE datetime NULL,
	KF_INSTALL_DATE nvarchar(255) NULL,
	KF_KEY_TYPE int NULL,
	KF_LAST_RUN_DATE_DIFF int NULL,
	KF_MAX_USERS int NULL,
	KF_MODULE_NAME nvarchar(255) NULL,
	KF_REVOCATION_KEY nvarchar(255) NULL,
	KF_REV_CONFIRM_KEY nvarchar(255) NULL,
	KF_SOFTWARE_KEY nvarchar(255) NULL,
	KF_SOFTWARE_NUMBER nvarchar(255) NULL,
	KF_START_DATE datetime NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	KF_USAGE_START_DATE datetime NULL,
	KF_VERSION nvarchar(255) NULL,
	CONSTRAINT PK_KT_MODULE PRIMARY KEY (KF_MODULE_ID)
)
GO

CREATE TABLE KT_MODULE_FEATURES (
	KF_MODULE_ID int NOT NULL,
	KF_FEATURE_CODE int NOT NULL,
	KF_CLASS_NAME nvarchar(255) NULL,
	KF_FEATURE_KEY nvarchar(255) NULL,
	KF_FEATURE_NAME nvarchar(255) NULL,
	KF_MENU_NAME nvarchar(255) NULL,
	KF_ORDER int NULL,
	CONSTRAINT PK_KT_MODULE_FEATURES PRIMARY KEY (KF_MODULE_ID, KF_FEATURE_CODE)
)
GO

CREATE TABLE KT_MODULE_SUBFEATURES (
	KF_MODULE_ID int NOT NULL,
	KF_FEATURE_CODE int NOT NULL,
	KF_SUBFEATURE_CODE int NOT NULL,
	KF_ALL nvarchar(255) NULL,
	KF_CLASS_NAME nvarchar(255) NULL,
	KF_HELP_TOPIC nvarchar(255) NULL,
	KF_MENU_NAME nvarchar(255) NULL,
	KF_ORDER int NULL,
	KF_SUBFEATURE_KEY nvarchar(255) NULL,
	KF_SUBFEATURE_NAME nvarchar(255) NULL,
	CONSTRAINT PK_KT_MODULE_SUBFEATURES PRIMARY KEY (KF_MODULE_ID, KF_FEATURE_CODE, KF_SUBFEATURE_CODE)
)
GO

CREATE TABLE KT_ROLES (
	KF_ROLE_CODE int IDENTITY(1,1) NOT NULL,
	KF_ROLE_DESC nvarchar(255) NULL,
	KF_ROLE_ID nvarchar(255) NULL,
	KF_SOURCE nvarchar(255) NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	CONSTRAINT PK_KT_ROLES PRIMARY KEY (KF_ROLE_CODE)
)
GO

CREATE TABLE KT_ROLE_PRIVS (
	KF_ACCESSIBLE nvarchar(255) NULL,
	KF_ADD nvarchar(255) NULL,
	KF_ALL nvarchar(255) NULL,
	KF_DELETE nvarchar(255) NULL,
	KF_FEATURE_CODE int NULL,
	KF_MODIFY nvarchar(255) NULL,
	KF_MODULE_ID int NULL,
	KF_QUERY nvarchar(255) NULL,
	KF_ROLE_CODE int NULL,
	KF_SUBFEATURE_CODE int NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL
)
GO

CREATE TABLE KT_SEQUENCE (
	KF_SEQ_NAME varchar(50) NOT NULL,
	KF_SEQ_VALUE bigint NULL,
	CONSTRAINT PK_KT_SEQUENCE PRIMARY KEY (KF_SEQ_NAME)
)
GO

CREATE TABLE KT_SESSION_INFO (
	KF_OPER_CODE int NOT NULL,
	KF_PARAM_NAME nvarchar(255) NOT NULL,
	KF_PARAM_VALUE nvarchar(255) NULL,
	KF_UPDATE_USER nvarchar(255) NULL,
	LF_UPDATE_DATE datetime NULL,
	CONSTRAINT PK_KT_SESSION_INFO PRIMARY KEY (KF_OPER_CODE, KF_PARAM_NAME)
)
GO

CREATE TABLE KT_SITECOUNT (
	KF_SITECOUNT int NULL,
	KF_UPDATE_DATE datetime NULL,
	KF_UPDATE_USER nvarchar(255) NULL
)
GO

CREATE TABLE KT_TIMEZONES (
	KF_TIMEZONE nvarchar(255) NULL,
	KF_TIMEZONE_OFFSET nvarchar(255) NULL
)
GO

/* --------------------------------------------------------------------------------------------- */
/* Views */
/* --------------------------------------------------------------------------------------------- */

/* The navigation tree: level 1 entries are the module features that have a menu name, level 2 */
/* entries the sub-features with a menu name, under the menu of their feature. KF_CLASS_NAME is */
/* the page class that MainWindow loads (namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI). */
CREATE VIEW V_MENU
AS
SELECT f.KF_MENU_NAME, f.KF_CLASS_NAME, f.KF_MODULE_ID, 1 AS KF_LEVEL, f.KF_ORDER, CAST(NULL AS nvarchar(255)) AS KF_PARENT_MENU
FROM KT_MODULE_FEATURES f
WHERE f.KF_MENU_NAME IS NOT NULL
UNION ALL
SELECT s.KF_MENU_NAME, s.KF_CLASS_NAME, s.KF_MODULE_ID, 2 AS KF_LEVEL, s.KF_ORDER, f.KF_MENU_NAME AS KF_PARENT_MENU
FROM KT_MODULE_SUBFEATURES s INNER JOIN KT_MODULE_FEATURES f ON f.KF_MODULE_ID = s.KF_MODULE_ID AND f.KF_FEATURE_CODE = s.KF_FEATURE_CODE
WHERE s.KF_MENU_NAME IS NOT NULL
GO

/* The tree shown without a dongle: the same entries; which modules appear is decided by the */
/* module flags that the software keys set, as for V_MENU. */
CREATE VIEW V_DEMOMENU
AS
SELECT KF_MENU_NAME, KF_CLASS_NAME, KF_MODULE_ID, KF_LEVEL, KF_ORDER, KF_PARENT_MENU
FROM V_MENU
GO

/* --------------------------------------------------------------------------------------------- */
/* Stored procedures */
/* --------------------------------------------------------------------------------------------- */

/* Next value of a named sequence of the admin database (operator codes, activity log). */
CREATE PROCEDURE GetNextVal_Admin
	@seq_name varchar(20),
	@retval bigint OUTPUT
AS
BEGIN
	IF NOT EXISTS (SELECT 1 FROM KT_SEQUENCE WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name))
		INSERT INTO KT_SEQUENCE (KF_SEQ_NAME, KF_SEQ_VALUE) VALUES (UPPER(@seq_name), 0)
	UPDATE KT_SEQUENCE SET KF_SEQ_VALUE = KF_SEQ_VALUE + 1 WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name)
	SELECT @retval = KF_SEQ_VALUE FROM KT_SEQUENCE WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name)
END
GO

/* The same with an int result. */
CREATE PROCEDURE GetNextValueAdminDB
	@seq_name varchar(20),
	@retval int OUTPUT
AS
BEGIN
	IF NOT EXISTS (SELECT 1 FROM KT_SEQUENCE WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name))
		INSERT INTO KT_SEQUENCE (KF_SEQ_NAME, KF_SEQ_VALUE) VALUES (UPPER(@seq_name), 0)
	UPDATE KT_SEQUENCE SET KF_SEQ_VALUE = KF_SEQ_VALUE + 1 WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name)
	SELECT @retval = KF_SEQ_VALUE FROM KT_SEQUENCE WHERE UPPER(KF_SEQ_NAME) = UPPER(@seq_name)
END
GO

/* Time zone offset in minutes of a company (account), from its KF_TIMEZONE_OFFSET text (+HH:MM); one hour more while daylight saving */
/* time applies (last Sunday of March to last Sunday of October) when the company adjusts its */
/* clock. */
CREATE PROCEDURE TISOFFICE_GetTimeOffset
	@date datetime,
	@lAccountID int,
	@OffSet int OUTPUT
AS
BEGIN
	SELECT @OffSet = (CASE WHEN LEFT(KF_TIMEZONE_OFFSET, 1) = '-' THEN -1 ELSE 1 END)
		* (CAST(SUBSTRING(KF_TIMEZONE_OFFSET, 2, 2) AS int) * 60 + CAST(SUBSTRING(KF_TIMEZONE_OFFSET, 5, 2) AS int))
		+ (CASE WHEN KF_ADJUST_CLOCK = 'Y' AND MONTH(@date) > 3 AND MONTH(@date) < 10 THEN 60 ELSE 0 END)
	FROM KT_ACCOUNT WHERE KF_ACCOUNT_ID = @lAccountID
	SELECT @OffSet = ISNULL(@OffSet, 0)
END
GO

/* Starts the named Windows service (the hours-law analysis service). That service is a host */
/* program of its own that is not part of this installation, so there is nothing to start here. */
CREATE PROCEDURE SP_StartService
	@Service nvarchar(255)
AS
BEGIN
	RETURN 0
END
GO

/* Status of the named service: 1 running, anything else not running. No such service runs */
/* beside this database, so it reports 0. */
CREATE PROCEDURE SP_GetServiceStatus
	@ServiceName nvarchar(255),
	@RetStatusCode int OUTPUT
AS
BEGIN
	SELECT @RetStatusCode = 0
END
GO
