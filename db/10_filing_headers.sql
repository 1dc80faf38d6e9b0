-- The header table of every filing kind, shared by the approval lists, the review pages, the
-- approved-files pages and the search: ids decimal, flags bit (awaiting approval = both 0),
-- ZALVITRO_COMMENTS and XML_FILE_NAME set by the review pages. Plus the quarter codes and the
-- refiling rows that rejected results leave.
CREATE TABLE [dbo].[ZALVITRO_FILING_MASTER] (
	[FILING_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[USER_ID] [int] NULL,
	[REGROUP] [bit] NOT NULL DEFAULT 0,
	[DATE_OF_FILING] [varchar] (50) NULL,
	[FILING_FOR] [varchar] (255) NULL,
	[PLACE_OF_FILING] [varchar] (100) NULL,
	[DESIGNATION] [varchar] (100) NULL,
	[SEGMENT_ID] [decimal] (18, 0) NULL,
	[SEGMENT_NAME] [varchar] (255) NULL,
	[Filingtype] [decimal] (18, 0) NULL,
	[Reasonbyissuer] [varchar] (1000) NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_REFILING_MASTER] (
	[FILING_ID] [decimal] (18, 0) NOT NULL,
	[IS_REFILE] [bit] NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_QTR_CODES] (
	[QtrCode] [float] NOT NULL,
	[Date_bgn] [datetime] NOT NULL,
	[Date_end] [datetime] NOT NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_CORP_ANNOUNCEMENTS] (
	[Announcement_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[Announcement_Type_ID] [decimal] (18, 0) NULL,
	[Date_Of_Announcements] [datetime] NULL,
	[Date_Of_Meeting] [datetime] NULL,
	[Board_Meeting_Type_ID] [decimal] (18, 0) NULL,
	[Is_Verified] [bit] NOT NULL DEFAULT 0,
	[USER_ID] [int] NULL,
	[SCRIP_ID] [decimal] (18, 0) NULL,
	[Date_Added] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_COMPANY_FACTSHEET_TEST] (
	[FILING_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[SCRIP_ID] [decimal] (18, 0) NULL,
	[USER_ID] [int] NULL,
	[Date_Added] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_QTRLY_COMPLIANCE_MASTER] (
	[COMPLIANCE_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[USER_ID] [int] NULL,
	[quarter_filing_for] [datetime] NULL,
	[Date_Stamp] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_SHAREHOLDING_MASTER] (
	[FILLING_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[USER_ID] [int] NULL,
	[Quarter_Ended] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ITF_FILING_MASTER] (
	[FILING_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[FORM_ID] [decimal] (18, 0) NULL,
	[USER_ID] [int] NULL,
	[SCRIP_ID] [decimal] (18, 0) NULL,
	[Uploaded_Date] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
-- SAST filings: no review page in the code; listed by ViewSAST_sp.
CREATE TABLE [dbo].[SAST_FILING_MASTER] (
	[FILING_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[USER_ID] [int] NULL,
	[SCRIP_ID] [decimal] (18, 0) NULL,
	[Uploaded_Date] [datetime] NULL,
	[Approved_By_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[REJECTED_BY_ZALVITRO] [bit] NOT NULL DEFAULT 0,
	[ZALVITRO_COMMENTS] [varchar] (2000) NULL,
	[XML_FILE_NAME] [varchar] (255) NULL
) ON [PRIMARY]
GO
