-- Master data: sectors, industries, entities, compliance items, shareholding categories.
-- T-SQL as SQL Server takes it; loaded after db/01_core.sql (ZALVITRO_COMPANY_MASTER is there).
CREATE TABLE [dbo].[SH_MAIN_CATEGORY_MASTER] (
	[Category_ID] [varchar] (50) NOT NULL PRIMARY KEY,
	[Category_Name] [varchar] (1000) NOT NULL,
	[Category_Under] [varchar] (50) NULL,
	[Code] [varchar] (50) NULL,
	[Rank] [bigint] NULL,
	[IsMandatory] [bit] NOT NULL DEFAULT 0,
	[IsHeading] [bit] NOT NULL DEFAULT 0,
	[Headline_Id] [bigint] NULL,
	[Comments] [varchar] (2000) NULL,
	[isVariable] [bit] NOT NULL DEFAULT 0
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_COMPANY_CATEGORY] (
	[CompanyCatID] [int] NOT NULL PRIMARY KEY,
	[CompanyCatName] [varchar] (500) NOT NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_INDUSTRY_MASTER] (
	[INDUSTRY_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[INDUSTRY_DESC] [varchar] (200) NOT NULL
) ON [PRIMARY]
GO
-- ENTITY_ID and ITEM_ID are given by the insert procedures (largest + 1), so that seed and test
-- rows can carry fixed ids.
CREATE TABLE [dbo].[ZALVITRO_ENTITY_MASTER] (
	[ENTITY_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[ENTITY_NAME] [varchar] (500) NOT NULL,
	[XBRL_TAG] [varchar] (500) NULL,
	[SUPPRESS] [bit] NOT NULL DEFAULT 0,
	[IS_HEADING] [bit] NOT NULL DEFAULT 0,
	[COMMENTS] [varchar] (4000) NULL,
	[ENTITY_UNDER] [decimal] (18, 0) NULL,
	[IS_ACTIVE] [bit] NOT NULL DEFAULT 1,
	[INDUSTRY_ID] [decimal] (18, 0) NULL,
	[ENTITY_RANK] [decimal] (18, 0) NULL,
	[MANDATORY] [bit] NOT NULL DEFAULT 0,
	[isOther] [bit] NOT NULL DEFAULT 0
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_QTRLY_COMPL_ITEMS_MASTER] (
	[ITEM_ID] [numeric] (18, 0) NOT NULL PRIMARY KEY,
	[ITEM_NAME] [varchar] (500) NOT NULL,
	[DESCRIPTION] [varchar] (2000) NULL,
	[IS_HEADING] [bit] NOT NULL DEFAULT 0,
	[MANDATORY] [bit] NOT NULL DEFAULT 0,
	[CLAUSE] [varchar] (50) NULL,
	[IS_ACTIVE] [bit] NOT NULL DEFAULT 1,
	[ITEM_RANK] [bigint] NULL,
	[XBRL_TAG] [varchar] (500) NOT NULL DEFAULT ''
) ON [PRIMARY]
GO
CREATE PROCEDURE SP_INSERT_EXCHANGE_COMPANY_MASTER
	@SCRIP_NAME varchar(255),
	@CompanyCatID int,
	@ISIN_NO varchar(50),
	@REG_ADDR varchar(255),
	@REG_CITY varchar(50),
	@REG_STATE varchar(50),
	@REG_PIN varchar(10),
	@REG_PHNO varchar(50),
	@REG_FAX varchar(50),
	@INDUSTRY_ID decimal(18, 0),
	@TEMPLATE_ID decimal(18, 0),
	@company_url varchar(500),
	@ZALVITRO_SCRIP_CODE varchar(200),
	@NSE_SYMBOL varchar(200)
AS
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_NAME, CompanyCatID, ISIN_NO, REG_ADDR, REG_CITY, REG_STATE, REG_PIN, REG_PHNO, REG_FAX, INDUSTRY_ID, TEMPLATE_ID, company_url, ZALVITRO_SCRIP_CODE, NSE_SYMBOL)
VALUES (@SCRIP_NAME, @CompanyCatID, @ISIN_NO, @REG_ADDR, @REG_CITY, @REG_STATE, @REG_PIN, @REG_PHNO, @REG_FAX, @INDUSTRY_ID, @TEMPLATE_ID, @company_url, @ZALVITRO_SCRIP_CODE, @NSE_SYMBOL)
GO
CREATE PROCEDURE Sp_SectorMaster
AS
SELECT CompanyCatID, CompanyCatName FROM ZALVITRO_COMPANY_CATEGORY ORDER BY CompanyCatID
GO
CREATE PROCEDURE Insert_Comapny_Category
	@CompanyCatID int,
	@CompanyCatName nvarchar(100)
AS
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (@CompanyCatID, @CompanyCatName)
GO
CREATE PROCEDURE Update_Company_Sector
	@CompanyCatID int,
	@CompanyCatName nvarchar(500)
AS
UPDATE ZALVITRO_COMPANY_CATEGORY SET CompanyCatName = @CompanyCatName WHERE CompanyCatID = @CompanyCatID
GO
CREATE PROCEDURE USP_EntityMaster
AS
SELECT ENTITY_ID, ENTITY_NAME, XBRL_TAG, ENTITY_RANK, IS_ACTIVE, MANDATORY, COMMENTS FROM ZALVITRO_ENTITY_MASTER ORDER BY ENTITY_ID
GO
CREATE PROCEDURE INSERT_ENTITY_MASTER
	@ENTITY_NAME varchar(500),
	@XBRL_TAG varchar(500),
	@SUPPRESS bit,
	@IS_HEADING bit,
	@COMMENTS varchar(4000),
	@ENTITY_UNDER decimal(18, 0),
	@IS_ACTIVE bit,
	@INDUSTRY_ID decimal(18, 0),
	@ENTITY_RANK decimal(18, 0),
	@MANDATORY bit
AS
INSERT INTO ZALVITRO_ENTITY_MASTER (ENTITY_ID, ENTITY_NAME, XBRL_TAG, SUPPRESS, IS_HEADING, COMMENTS, ENTITY_UNDER, IS_ACTIVE, INDUSTRY_ID, ENTITY_RANK, MANDATORY)
SELECT COALESCE(MAX(ENTITY_ID), 0) + 1, @ENTITY_NAME, @XBRL_TAG, @SUPPRESS, @IS_HEADING, @COMMENTS, @ENTITY_UNDER, @IS_ACTIVE, @INDUSTRY_ID, @ENTITY_RANK, @MANDATORY
FROM ZALVITRO_ENTITY_MASTER
GO
CREATE PROCEDURE UPDATE_ENTITY_MASTER
	@ENTITY_ID decimal(18, 0),
	@ENTITY_NAME varchar(500),
	@XBRL_TAG varchar(500),
	@SUPPRESS bit,
	@IS_HEADING bit,
	@COMMENTS varchar(4000),
	@ENTITY_UNDER decimal(18, 0),
	@IS_ACTIVE bit,
	@INDUSTRY_ID decimal(18, 0),
	@ENTITY_RANK decimal(18, 0),
	@MANDATORY bit
AS
UPDATE ZALVITRO_ENTITY_MASTER SET ENTITY_NAME = @ENTITY_NAME, XBRL_TAG = @XBRL_TAG, SUPPRESS = @SUPPRESS, IS_HEADING = @IS_HEADING,
	COMMENTS = @COMMENTS, ENTITY_UNDER = @ENTITY_UNDER, IS_ACTIVE = @IS_ACTIVE, INDUSTRY_ID = @INDUSTRY_ID, ENTITY_RANK = @ENTITY_RANK, MANDATORY = @MANDATORY
WHERE ENTITY_ID = @ENTITY_ID
GO
CREATE PROCEDURE INSERT_ZALVITRO_QTRLY_COMPL_ITEMS_MASTER
	@ITEM_NAME varchar(500),
	@DESCRIPTION varchar(2000),
	@IS_HEADING bit,
	@MANDATORY bit,
	@CLAUSE varchar(50),
	@IS_ACTIVE bit,
	@ITEM_RANK bigint
AS
INSERT INTO ZALVITRO_QTRLY_COMPL_ITEMS_MASTER (ITEM_ID, ITEM_NAME, DESCRIPTION, IS_HEADING, MANDATORY, CLAUSE, IS_ACTIVE, ITEM_RANK)
SELECT COALESCE(MAX(ITEM_ID), 0) + 1, @ITEM_NAME, @DESCRIPTION, @IS_HEADING, @MANDATORY, @CLAUSE, @IS_ACTIVE, @ITEM_RANK
FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER
GO
CREATE PROCEDURE UPDATE_ZALVITRO_QTRLY_COMPL_ITEMS_MASTER
	@ITEM_NAME varchar(500),
	@DESCRIPTION varchar(2000),
	@IS_HEADING bit,
	@MANDATORY bit,
	@CLAUSE varchar(50),
	@IS_ACTIVE bit,
	@ITEM_RANK bigint,
	@ITEM_ID bigint
AS
UPDATE ZALVITRO_QTRLY_COMPL_ITEMS_MASTER SET ITEM_NAME = @ITEM_NAME, DESCRIPTION = @DESCRIPTION, IS_HEADING = @IS_HEADING,
	MANDATORY = @MANDATORY, CLAUSE = @CLAUSE, IS_ACTIVE = @IS_ACTIVE, ITEM_RANK = @ITEM_RANK
WHERE ITEM_ID = @ITEM_ID
GO
CREATE PROCEDURE ShareHoldingItem
AS
SELECT Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments
FROM SH_MAIN_CATEGORY_MASTER ORDER BY Headline_Id, Rank, Category_ID
GO
CREATE PROCEDURE INSERT_SH_MAIN_CATEGORY_MASTER
	@Category_ID varchar(50),
	@Category_Name varchar(1000),
	@Category_Under varchar(50),
	@Code varchar(50),
	@IsMandatory bit,
	@IsHeading bit,
	@Headline_Id bigint,
	@Rank bigint,
	@Comments varchar(2000),
	@isVariable bit
AS
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, IsMandatory, IsHeading, Headline_Id, Rank, Comments, isVariable)
VALUES (@Category_ID, @Category_Name, @Category_Under, @Code, @IsMandatory, @IsHeading, @Headline_Id, @Rank, @Comments, @isVariable)
GO
CREATE PROCEDURE UPDATE_SH_MAIN_CATEGORY_MASTER
	@Category_ID varchar(50),
	@Category_Name varchar(1000),
	@Category_Under varchar(50),
	@Code varchar(50),
	@IsMandatory bit,
	@IsHeading bit,
	@Headline_Id bigint,
	@Rank bigint,
	@Comments varchar(2000)
AS
UPDATE SH_MAIN_CATEGORY_MASTER SET Category_Name = @Category_Name, Category_Under = @Category_Under, Code = @Code, IsMandatory = @IsMandatory,
	IsHeading = @IsHeading, Headline_Id = @Headline_Id, Rank = @Rank, Comments = @Comments
WHERE Category_ID = @Category_ID
GO
-- The sectors and industries that the company forms offer.
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (1, 'Banking and Finance')
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (2, 'Information Technology')
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (3, 'Pharmaceuticals')
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (4, 'Automobiles')
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (5, 'Textiles')
INSERT INTO ZALVITRO_COMPANY_CATEGORY (CompanyCatID, CompanyCatName) VALUES (6, 'Power')
GO
INSERT INTO ZALVITRO_INDUSTRY_MASTER (INDUSTRY_ID, INDUSTRY_DESC) VALUES (1, 'Manufacturing')
INSERT INTO ZALVITRO_INDUSTRY_MASTER (INDUSTRY_ID, INDUSTRY_DESC) VALUES (2, 'Services')
INSERT INTO ZALVITRO_INDUSTRY_MASTER (INDUSTRY_ID, INDUSTRY_DESC) VALUES (3, 'Banking')
INSERT INTO ZALVITRO_INDUSTRY_MASTER (INDUSTRY_ID, INDUSTRY_DESC) VALUES (4, 'Trading')
GO
-- The top-level entities of a financial result (under none: 0), the rows the result pages name
-- and the entity form files new entities under.
INSERT INTO ZALVITRO_ENTITY_MASTER (ENTITY_ID, ENTITY_NAME, XBRL_TAG, ENTITY_UNDER, ENTITY_RANK) VALUES (1, 'Net Sales / Income from Operations', 'NetSales', 0, 1)
INSERT INTO ZALVITRO_ENTITY_MASTER (ENTITY_ID, ENTITY_NAME, XBRL_TAG, ENTITY_UNDER, ENTITY_RANK) VALUES (2, 'Other Income', 'OtherIncome', 0, 2)
INSERT INTO ZALVITRO_ENTITY_MASTER (ENTITY_ID, ENTITY_NAME, XBRL_TAG, ENTITY_UNDER, ENTITY_RANK) VALUES (3, 'Net Profit / (Loss)', 'NetProfit', 0, 3)
GO
