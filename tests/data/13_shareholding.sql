-- Shareholding pattern tests (ids 900500-900599): admin sh_admin (password sh-pass1), company
-- 900500 with two active users and one inactive one, and two pending patterns for the quarter
-- ended 30-Jun-2026 (db/'s quarter code 109): 900501 (viewed and approved) and 900502 (rejected),
-- with the company's SH_900500_CATEGORY and ZALVITRO_900500_SH tables as addCompany makes them.
DELETE FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID BETWEEN 900500 AND 900599
GO
DELETE FROM ZALVITRO_ADMIN_AUDIT_LOGS WHERE ADMIN_ID = '900500'
GO
DELETE FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900500
GO
DELETE FROM ZALVITRO_USER_MASTER WHERE USER_ID BETWEEN 900500 AND 900599
GO
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID BETWEEN 900500 AND 900599
GO
INSERT INTO ZALVITRO_ADMIN_LOGIN_MASTER (ADMIN_ID, LOGIN_ID, PASSWORD, ROLE_ID, WRONG_PASSWORD_ATTEMPTS, ISLOCKED, EMAIL_ID) VALUES
(900500, 'sh_admin', '6E733073399DD7928AAC5DD2A7519F93', 1, 0, 0, 'sh_admin@exchange.example')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES
(900500, 'Shareholding Test Industries Ltd', '590500', 'SHTEST')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] ON
GO
INSERT INTO ZALVITRO_USER_MASTER (USER_ID, SCRIP_ID, LOGIN_ID, PASSWORD_1, ROLE_ID, USERTYPE, IS_ACTIVE, NAME, EMAIL_ID) VALUES
(900501, 900500, 'sh_maker', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 1, 'Maya Maker', 'maya@sh900500.example'),
(900502, 900500, 'sh_checker', 'ACB2A7FDEEC965594F4B4175F4A47190', 2, 2, 1, 'Carl Checker', 'carl@sh900500.example'),
(900503, 900500, 'sh_former', 'ACB2A7FDEEC965594F4B4175F4A47190', 1, 1, 0, 'Fred Former', 'fred@sh900500.example')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] OFF
GO
INSERT INTO ZALVITRO_SHAREHOLDING_MASTER (FILLING_ID, USER_ID, Quarter_Ended, Approved_By_ZALVITRO, REJECTED_BY_ZALVITRO) VALUES
(900501, 900501, '2026-06-30', 0, 0),
(900502, 900501, '2026-06-30', 0, 0)
GO
DROP TABLE IF EXISTS [dbo].[SH_900500_CATEGORY]
GO
DROP TABLE IF EXISTS [dbo].[ZALVITRO_900500_SH]
GO
CREATE TABLE [dbo].[SH_900500_CATEGORY] (  [Category_ID] [numeric](18, 0) IDENTITY (1, 1) NOT NULL , [name] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL ,   [isActive] [bit] NULL , [Headline_id] [numeric](18, 0) NULL , [filing_id] [numeric](18, 0) NULL ,   [Rank] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL , [isMain] [bit] NULL ,   [MaincategoryID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL  PRIMARY KEY (Category_ID)  ) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_900500_SH] (    [Category_ID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , [Record_ID] [numeric](18, 0) NOT NULL ,  [Record_Value] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,  [Filing_ID] [numeric](18, 0) NOT NULL ,   [Headline_ID] [numeric](18, 0) NOT NULL ,  [Record_Rank] [numeric](18, 0) IDENTITY (1, 1) NOT NULL   PRIMARY KEY (Category_ID ,Record_ID , Filing_ID , Headline_ID , Record_Rank )  ) ON [PRIMARY]
GO
-- Filing 900501's own categories for the lists (headlines 2-6) and the Any Other breakdowns
-- (7-10): persons, a "Total" row each, and in headline 7 a blank row that the XML leaves out.
SET IDENTITY_INSERT [dbo].[SH_900500_CATEGORY] ON
GO
INSERT INTO SH_900500_CATEGORY (Category_ID, name, isActive, Headline_id, filing_id, Rank, isMain, MaincategoryID) VALUES
(11, 'Promoter Holdings Ltd', 1, 2, 900501, '1', 0, ''),
(12, 'Ravi Sample', 1, 2, 900501, '2', 0, ''),
(13, 'Total', 1, 2, 900501, '3', 0, ''),
(21, 'Alpha Mutual Fund', 1, 3, 900501, '1', 0, ''),
(22, 'Total', 1, 3, 900501, '2', 0, ''),
(31, 'Promoter Holdings Ltd', 1, 4, 900501, '1', 0, ''),
(32, 'Total', 1, 4, 900501, '2', 0, ''),
(41, 'Total', 1, 5, 900501, '1', 0, ''),
(51, 'Total', 1, 6, 900501, '1', 0, ''),
(61, 'Trusts', 1, 7, 900501, '1', 0, ''),
(62, '', 1, 7, 900501, '2', 0, ''),
(63, 'Total', 1, 7, 900501, '3', 0, ''),
(71, 'Total', 1, 8, 900501, '1', 0, ''),
(81, 'Clearing Members', 1, 9, 900501, '1', 0, ''),
(82, 'Total', 1, 9, 900501, '2', 0, ''),
(91, 'Total', 1, 10, 900501, '1', 0, '')
GO
-- Filing 900502 has the same rows under ids 100 higher.
INSERT INTO SH_900500_CATEGORY (Category_ID, name, isActive, Headline_id, filing_id, Rank, isMain, MaincategoryID)
SELECT Category_ID + 100, name, isActive, Headline_id, 900502, Rank, isMain, MaincategoryID FROM SH_900500_CATEGORY WHERE filing_id = 900501
GO
SET IDENTITY_INSERT [dbo].[SH_900500_CATEGORY] OFF
GO
-- The statement (headline 1): every master category gets its code, its name, and for the
-- figures rank * 100 + record rank (GRAND TOTAL, rank 36: 3603 shareholders, 3604 shares).
INSERT INTO ZALVITRO_900500_SH (Category_ID, Record_ID, Record_Value, Filing_ID, Headline_ID)
SELECT c.Category_ID, r.Record_ID,
	CASE r.Record_Rank WHEN 1 THEN CAST(c.Code AS varchar(100)) WHEN 2 THEN CAST(c.Category_Name AS varchar(100))
	ELSE CAST(c.Rank * 100 + r.Record_Rank AS varchar(100)) END,
	f.FILLING_ID, 1
FROM SH_MAIN_CATEGORY_MASTER c, SH_HEADLINE_RECORD_MASTER r, ZALVITRO_SHAREHOLDING_MASTER f
WHERE c.Headline_Id = 1 AND r.Headline_ID = 1 AND f.FILLING_ID IN (900501, 900502)
ORDER BY f.FILLING_ID, c.Rank, r.Record_Rank
GO
-- The lists and breakdowns: the serial number and (lists) the name are left blank, as filed;
-- (breakdowns) record 2 holds the name; figures are category id * 10 + record rank; the blank
-- row stays blank.
INSERT INTO ZALVITRO_900500_SH (Category_ID, Record_ID, Record_Value, Filing_ID, Headline_ID)
SELECT CAST(c.Category_ID AS varchar(50)), r.Record_ID,
	CASE WHEN c.name = '' OR r.Record_Rank = 1 OR (r.Record_Rank = 2 AND c.Headline_id <= 6) THEN ''
	WHEN r.Record_Rank = 2 THEN CAST(c.name AS varchar(100))
	ELSE CAST(c.Category_ID * 10 + r.Record_Rank AS varchar(100)) END,
	c.filing_id, c.Headline_id
FROM SH_900500_CATEGORY c, SH_HEADLINE_RECORD_MASTER r
WHERE r.Headline_ID = c.Headline_id
ORDER BY c.Category_ID, r.Record_Rank
GO
-- Company 902100 (ids 902100-902109) and its user: patterns 902101 and 902102 as 900501, but 902101
-- files two main categories of its own in the statement (for master categories A_7 and A_12) and
-- names its first promoter D'Souza & Sons. The tests add master categories A_90211 and A_90212 for a while.
DELETE FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID BETWEEN 902100 AND 902109
GO
DELETE FROM SH_MAIN_CATEGORY_MASTER WHERE Category_ID IN ('A_90211', 'A_90212')
GO
DELETE FROM ZALVITRO_USER_MASTER WHERE USER_ID BETWEEN 902100 AND 902109
GO
DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID BETWEEN 902100 AND 902109
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] ON
GO
INSERT INTO ZALVITRO_COMPANY_MASTER (SCRIP_ID, SCRIP_NAME, ZALVITRO_SCRIP_CODE, NSE_SYMBOL) VALUES (902100, 'Own Names Holdings Ltd', '592100', 'OWNNAME')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_COMPANY_MASTER] OFF
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] ON
GO
INSERT INTO ZALVITRO_USER_MASTER (USER_ID, SCRIP_ID, LOGIN_ID, IS_ACTIVE, NAME, EMAIL_ID) VALUES (902101, 902100, 'own_maker', 1, 'Olga Maker', 'olga@own902100.example')
GO
SET IDENTITY_INSERT [dbo].[ZALVITRO_USER_MASTER] OFF
GO
INSERT INTO ZALVITRO_SHAREHOLDING_MASTER (FILLING_ID, USER_ID, Quarter_Ended, Approved_By_ZALVITRO, REJECTED_BY_ZALVITRO) VALUES
(902101, 902101, '2026-06-30', 0, 0),
(902102, 902101, '2026-06-30', 0, 0)
GO
DROP TABLE IF EXISTS [dbo].[SH_902100_CATEGORY]
GO
DROP TABLE IF EXISTS [dbo].[ZALVITRO_902100_SH]
GO
CREATE TABLE [dbo].[SH_902100_CATEGORY] (  [Category_ID] [numeric](18, 0) IDENTITY (1, 1) NOT NULL , [name] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL ,   [isActive] [bit] NULL , [Headline_id] [numeric](18, 0) NULL , [filing_id] [numeric](18, 0) NULL ,   [Rank] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL , [isMain] [bit] NULL ,   [MaincategoryID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL  PRIMARY KEY (Category_ID)  ) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_902100_SH] (    [Category_ID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , [Record_ID] [numeric](18, 0) NOT NULL ,  [Record_Value] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,  [Filing_ID] [numeric](18, 0) NOT NULL ,   [Headline_ID] [numeric](18, 0) NOT NULL ,  [Record_Rank] [numeric](18, 0) IDENTITY (1, 1) NOT NULL   PRIMARY KEY (Category_ID ,Record_ID , Filing_ID , Headline_ID , Record_Rank )  ) ON [PRIMARY]
GO
SET IDENTITY_INSERT [dbo].[SH_902100_CATEGORY] ON
GO
INSERT INTO SH_902100_CATEGORY (Category_ID, name, isActive, Headline_id, filing_id, Rank, isMain, MaincategoryID)
SELECT Category_ID, CASE Category_ID WHEN 11 THEN 'D''Souza & Sons' ELSE name END, isActive, Headline_id, filing_id + 1600, Rank, isMain, MaincategoryID
FROM SH_900500_CATEGORY ORDER BY Category_ID
GO
INSERT INTO SH_902100_CATEGORY (Category_ID, name, isActive, Headline_id, filing_id, Rank, isMain, MaincategoryID) VALUES
(1, 'Family Trusts', 1, 1, 902101, '7', 1, 'A_7'),
(2, 'Overseas Holdings', 1, 1, 902101, '12', 1, 'A_12')
GO
SET IDENTITY_INSERT [dbo].[SH_902100_CATEGORY] OFF
GO
INSERT INTO ZALVITRO_902100_SH (Category_ID, Record_ID, Record_Value, Filing_ID, Headline_ID)
SELECT Category_ID, Record_ID, Record_Value, Filing_ID + 1600, Headline_ID FROM ZALVITRO_900500_SH ORDER BY Record_Rank
GO
