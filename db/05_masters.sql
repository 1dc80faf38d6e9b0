-- Master data (issue 5): sectors, industries, entities, compliance items, shareholding categories.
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
