-- Core schema and seed rows: administrators, their audit log, company users and the company master.
-- T-SQL as SQL Server takes it; the start script loads db/*.sql in name order through the stand-in.
CREATE TABLE [dbo].[ZALVITRO_ADMIN_LOGIN_MASTER] (
	[ADMIN_ID] [int] NOT NULL PRIMARY KEY,
	[LOGIN_ID] [varchar] (100) NOT NULL,
	[PASSWORD] [varchar] (100) NOT NULL,
	[ROLE_ID] [int] NULL,
	[WRONG_PASSWORD_ATTEMPTS] [int] NOT NULL DEFAULT 0,
	[ISLOCKED] [bit] NOT NULL DEFAULT 0,
	[EMAIL_ID] [varchar] (100) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_ADMIN_AUDIT_LOGS] (
	[ADMIN_ID] [varchar] (50) NULL,
	[ACTIVITY_ID] [bigint] NULL,
	[ACTIVITY_TIME] [datetime] NULL,
	[IP_ADDRESS] [varchar] (50) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_USER_MASTER] (
	[USER_ID] [int] IDENTITY (1, 1) NOT NULL PRIMARY KEY,
	[SCRIP_ID] [decimal] (18, 0) NULL,
	[LOGIN_ID] [varchar] (100) NOT NULL,
	[PASSWORD_1] [varchar] (100) NULL,
	[ROLE_ID] [int] NULL,
	[USERTYPE] [int] NULL,
	[IS_ACTIVE] [bit] NOT NULL DEFAULT 1,
	[NAME] [varchar] (200) NULL,
	[EMAIL_ID] [varchar] (100) NULL,
	[CELL_NO] [varchar] (50) NULL,
	[ADDRESS] [varchar] (500) NULL,
	[OFF_NO] [varchar] (50) NULL,
	[RES_NO] [varchar] (50) NULL,
	[WRONG_PASSWORD_ATTEMPTS_1] [int] NOT NULL DEFAULT 0,
	[WRONG_PASSWORD_ATTEMPTS_2] [int] NOT NULL DEFAULT 0,
	[ISLOCKED_1] [bit] NOT NULL DEFAULT 0,
	[ISLOCKED_2] [bit] NOT NULL DEFAULT 0
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_COMPANY_MASTER] (
	[SCRIP_ID] [decimal] (18, 0) IDENTITY (1, 1) NOT NULL PRIMARY KEY,
	[SCRIP_NAME] [varchar] (255) NOT NULL,
	[CompanyCatID] [int] NULL,
	[ISIN_NO] [varchar] (50) NULL,
	[REG_ADDR] [varchar] (255) NULL,
	[REG_CITY] [varchar] (50) NULL,
	[REG_STATE] [varchar] (50) NULL,
	[REG_PIN] [varchar] (10) NULL,
	[REG_PHNO] [varchar] (50) NULL,
	[REG_FAX] [varchar] (50) NULL,
	[INDUSTRY_ID] [decimal] (18, 0) NULL,
	[TEMPLATE_ID] [decimal] (18, 0) NULL,
	[company_url] [varchar] (500) NULL,
	[ZALVITRO_SCRIP_CODE] [varchar] (200) NULL,
	[NSE_SYMBOL] [varchar] (200) NULL
) ON [PRIMARY]
GO
CREATE PROCEDURE updateSp_attstatu_EVROTRALOGMST
	@LOGIN_ID varchar(100),
	@WRONG_PASSWORD_ATTEMPTS int,
	@ISLOCKED bit
AS
UPDATE ZALVITRO_ADMIN_LOGIN_MASTER SET WRONG_PASSWORD_ATTEMPTS = @WRONG_PASSWORD_ATTEMPTS, ISLOCKED = @ISLOCKED
WHERE LOGIN_ID = @LOGIN_ID
GO
-- The first administrator: login admin, password admin123 (PASSWORD is the upper-case MD5 hex).
INSERT INTO ZALVITRO_ADMIN_LOGIN_MASTER (ADMIN_ID, LOGIN_ID, PASSWORD, ROLE_ID, WRONG_PASSWORD_ATTEMPTS, ISLOCKED, EMAIL_ID)
VALUES (1, 'admin', '0192023A7BBD73250516F069DF18B500', 1, 0, 0, 'admin@exchange.example')
GO
