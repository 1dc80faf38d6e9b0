-- Shareholding pattern: the statement's headlines, records and categories that
-- approveFilings/ShareholdingPattern reads by position. T-SQL as SQL Server takes it; loaded after
-- db/05_masters.sql (SH_MAIN_CATEGORY_MASTER) and db/10_filing_headers.sql (ZALVITRO_SHAREHOLDING_MASTER).
-- The per-company tables SH_<scrip>_CATEGORY and ZALVITRO_<scrip>_SH are made by addCompany.
CREATE TABLE [dbo].[SH_HEADLINE_MASTER] (
	[Headline_ID] [numeric] (18, 0) NOT NULL PRIMARY KEY,
	[Name] [varchar] (1000) NOT NULL,
	[Headline_Type] [varchar] (10) NOT NULL,
	[IsActive] [bit] NOT NULL DEFAULT 1,
	[Date_Added] [datetime] NULL,
	[Headline_Rank] [numeric] (18, 0) NULL,
	[Headline_Code] [varchar] (50) NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[SH_RECORD_MASTER] (
	[Record_ID] [numeric] (18, 0) NOT NULL PRIMARY KEY,
	[Record_Name] [varchar] (1000) NOT NULL,
	[Record_Count] [int] NOT NULL DEFAULT 1,
	[Record_Under] [numeric] (18, 0) NOT NULL DEFAULT 0,
	[Date_Added] [datetime] NULL,
	[Comments] [varchar] (2000) NULL,
	[IsSerialNo] [bit] NOT NULL DEFAULT 0,
	[IsCategoryRecord] [bit] NOT NULL DEFAULT 0,
	[Record_Rank] [numeric] (18, 0) NOT NULL DEFAULT 0,
	[IsString] [bit] NOT NULL DEFAULT 0
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[SH_HEADLINE_RECORD_MASTER] (
	[Headline_ID] [numeric] (18, 0) NOT NULL,
	[Record_ID] [numeric] (18, 0) NOT NULL,
	[Record_Rank] [numeric] (18, 0) NOT NULL,
	PRIMARY KEY (Headline_ID, Record_ID)
) ON [PRIMARY]
GO
-- The ten headlines in the order the page (sections 0 to 8) and the XML (0 to 9) take them:
-- the statement (M: categories from SH_MAIN_CATEGORY_MASTER), five lists of persons or receipts
-- (D) and the four "Any Other" breakdowns (A) of (A)(1)(e), (A)(2)(c), (B)(2)(c) and (B)(1)(h).
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (1, 'Statement showing Shareholding Pattern', 'M', 1, '2010-01-01', 1, '(I)(a)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (2, 'Statement showing Shareholding of persons belonging to the category Promoter and Promoter Group', 'D', 1, '2010-01-01', 2, '(I)(b)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (3, 'Statement showing Shareholding of persons belonging to the category Public and holding more than 1% of the total number of shares', 'D', 1, '2010-01-01', 3, '(I)(c)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (4, 'Statement showing details of locked-in shares', 'D', 1, '2010-01-01', 4, '(I)(d)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (5, 'Statement showing details of Depository Receipts (DRs)', 'D', 1, '2010-01-01', 5, '(II)(a)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (6, 'Statement showing Holding of Depository Receipts (DRs), where underlying shares are in excess of 1% of the total number of shares', 'D', 1, '2010-01-01', 6, '(II)(b)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (7, 'Any Other (specify): Promoter and Promoter Group, Indian', 'A', 1, '2010-01-01', 7, '(A)(1)(e)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (8, 'Any Other (specify): Promoter and Promoter Group, Foreign', 'A', 1, '2010-01-01', 8, '(A)(2)(c)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (9, 'Any Other (specify): Public, Non-institutions', 'A', 1, '2010-01-01', 9, '(B)(2)(c)')
INSERT INTO SH_HEADLINE_MASTER (Headline_ID, Name, Headline_Type, IsActive, Date_Added, Headline_Rank, Headline_Code) VALUES (10, 'Any Other (specify): Public, Institutions', 'A', 1, '2010-01-01', 10, '(B)(1)(h)')
GO
-- Records: 1-8 the statement's columns (also the Any Other breakdowns'), 11-55 the lists' columns.
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (1, 'Category code', 0, '2010-01-01', '', 0, 1, 1, 1)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (2, 'Category of shareholder', 0, '2010-01-01', '', 0, 1, 2, 1)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (3, 'Number of shareholders', 0, '2010-01-01', '', 0, 0, 3, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (4, 'Total number of shares', 0, '2010-01-01', '', 0, 0, 4, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (5, 'Number of shares held in dematerialized form', 0, '2010-01-01', '', 0, 0, 5, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (6, 'Percentage of total shareholding', 0, '2010-01-01', '', 0, 0, 6, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (7, 'As a percentage of (A+B)', 6, '2010-01-01', '', 0, 0, 7, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (8, 'As a percentage of (A+B+C)', 6, '2010-01-01', '', 0, 0, 8, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (11, 'Sr No', 0, '2010-01-01', '', 1, 0, 1, 1)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (12, 'Name of the shareholder', 0, '2010-01-01', '', 0, 1, 2, 1)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (13, 'Number of shares', 0, '2010-01-01', '', 0, 0, 3, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (14, 'Shares as a percentage of total number of shares', 0, '2010-01-01', '', 0, 0, 4, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (33, 'Number of locked-in shares', 0, '2010-01-01', '', 0, 0, 3, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (34, 'Locked-in shares as a percentage of total number of shares', 0, '2010-01-01', '', 0, 0, 4, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (42, 'Type of outstanding DR', 0, '2010-01-01', '', 0, 1, 2, 1)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (43, 'Number of outstanding DRs', 0, '2010-01-01', '', 0, 0, 3, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (44, 'Number of shares underlying outstanding DRs', 0, '2010-01-01', '', 0, 0, 4, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (45, 'Shares underlying outstanding DRs as a percentage of total number of shares', 0, '2010-01-01', '', 0, 0, 5, 0)
INSERT INTO SH_RECORD_MASTER (Record_ID, Record_Name, Record_Under, Date_Added, Comments, IsSerialNo, IsCategoryRecord, Record_Rank, IsString) VALUES (52, 'Name of the DR holder', 0, '2010-01-01', '', 0, 1, 2, 1)
GO
-- Which records each headline has, in their order: the statement and the Any Other breakdowns
-- 1-8; the persons lists 11-14 (locked-in: 11, 12, 33, 34); receipts 11, 42-45; DR holders 11, 52, 42, 44, 45.
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank)
SELECT h.Headline_ID, r.Record_ID, r.Record_Rank FROM SH_HEADLINE_MASTER h, SH_RECORD_MASTER r
WHERE r.Record_ID <= 8 AND (h.Headline_ID = 1 OR h.Headline_ID >= 7)
GO
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (2, 11, 1)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (2, 12, 2)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (2, 13, 3)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (2, 14, 4)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (3, 11, 1)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (3, 12, 2)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (3, 13, 3)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (3, 14, 4)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (4, 11, 1)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (4, 12, 2)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (4, 33, 3)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (4, 34, 4)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (5, 11, 1)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (5, 42, 2)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (5, 43, 3)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (5, 44, 4)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (5, 45, 5)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (6, 11, 1)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (6, 52, 2)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (6, 42, 3)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (6, 44, 4)
INSERT INTO SH_HEADLINE_RECORD_MASTER (Headline_ID, Record_ID, Record_Rank) VALUES (6, 45, 5)
GO
-- The statement's 36 categories (headline 1), in the order the XML takes them by position.
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_1', 'Shareholding of Promoter and Promoter Group', 'A_0', '(A)', 1, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_2', 'Indian', 'A_1', '(1)', 2, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_3', 'Individuals/ Hindu Undivided Family', 'A_2', '(a)', 3, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_4', 'Central Government/ State Government(s)', 'A_2', '(b)', 4, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_5', 'Bodies Corporate', 'A_2', '(c)', 5, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_6', 'Financial Institutions/ Banks', 'A_2', '(d)', 6, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_7', 'Any Other (specify)', 'A_2', '(e)', 7, 0, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_8', 'Sub-Total (A)(1)', 'A_2', '', 8, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_9', 'Foreign', 'A_1', '(2)', 9, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_10', 'Bodies Corporate', 'A_9', '(a)', 10, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_11', 'Institutions', 'A_9', '(b)', 11, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_12', 'Any Other (specify)', 'A_9', '(c)', 12, 0, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_13', 'Sub-Total (A)(2)', 'A_9', '', 13, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_14', 'Total Shareholding of Promoter and Promoter Group (A)= (A)(1)+(A)(2)', 'A_1', '', 14, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_15', 'Public shareholding', 'A_0', '(B)', 15, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_16', 'Institutions', 'A_15', '(1)', 16, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_17', 'Mutual Funds/ UTI', 'A_16', '(a)', 17, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_18', 'Financial Institutions/ Banks', 'A_16', '(b)', 18, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_19', 'Central Government/ State Government(s)', 'A_16', '(c)', 19, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_20', 'Venture Capital Funds', 'A_16', '(d)', 20, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_21', 'Insurance Companies', 'A_16', '(e)', 21, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_22', 'Foreign Institutional Investors', 'A_16', '(f)', 22, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_23', 'Foreign Venture Capital Investors', 'A_16', '(g)', 23, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_24', 'Any Other (specify)', 'A_16', '(h)', 24, 0, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_25', 'Sub-Total (B)(1)', 'A_16', '', 25, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_26', 'Non-institutions', 'A_15', '(2)', 26, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_27', 'Bodies Corporate', 'A_26', '(a)', 27, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_28', 'Individuals', 'A_26', '(b)', 28, 1, 1, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_29', 'i. Individual shareholders holding nominal share capital up to Rs. 1 lakh', 'A_28', '', 29, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_30', 'ii. Individual shareholders holding nominal share capital in excess of Rs. 1 lakh', 'A_28', '', 30, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_31', 'Any Other (specify)', 'A_26', '(c)', 31, 0, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_32', 'Sub-Total (B)(2)', 'A_26', '', 32, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_33', 'Total Public Shareholding (B)= (B)(1)+(B)(2)', 'A_15', '', 33, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_34', 'TOTAL (A)+(B)', 'A_0', '', 34, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_35', 'Shares held by Custodians and against which Depository Receipts have been issued', 'A_0', '(C)', 35, 1, 0, 1, '')
INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, IsMandatory, IsHeading, Headline_Id, Comments) VALUES ('A_36', 'GRAND TOTAL (A)+(B)+(C)', 'A_0', '', 36, 1, 0, 1, '')
GO
