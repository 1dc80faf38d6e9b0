-- Corporate announcements and the approved-files lists: the announcement masters, seeded,
-- and the three procedures ApprovedFiles binds. ZALVITRO_CORP_ANNOUNCEMENTS is in 10_filing_headers.sql;
-- the per-company ZALVITRO_<id>_CA tables come from addCompany.
CREATE TABLE [dbo].[ZALVITRO_ANNOUNCEMENT_TYPE_MASTER] (
	[Announcement_Type_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[Description] [varchar] (200) NOT NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_BOARDMEETING_MASTER] (
	[Board_Meeting_Type_ID] [decimal] (18, 0) NOT NULL PRIMARY KEY,
	[Description] [varchar] (200) NOT NULL
) ON [PRIMARY]
GO
CREATE TABLE [dbo].[ZALVITRO_AGENDA_MASTER] (
	[Agenda_ID] [numeric] (18, 0) NOT NULL PRIMARY KEY,
	[Description] [varchar] (200) NOT NULL,
	[Criticality] [bit] NULL
) ON [PRIMARY]
GO
INSERT INTO ZALVITRO_ANNOUNCEMENT_TYPE_MASTER (Announcement_Type_ID, Description) VALUES
(1, 'General Announcement'), (2, 'Board Meeting'), (3, 'Outcome of Board Meeting')
GO
INSERT INTO ZALVITRO_BOARDMEETING_MASTER (Board_Meeting_Type_ID, Description) VALUES
(1, 'Board Meeting'), (2, 'Annual General Meeting'), (3, 'Extraordinary General Meeting')
GO
INSERT INTO ZALVITRO_AGENDA_MASTER (Agenda_ID, Description, Criticality) VALUES
(1, 'Financial Results', 1), (2, 'Dividend', 1), (3, 'Bonus Issue', 1), (4, 'Rights Issue', 1),
(5, 'Buy Back', 1), (6, 'Change in Directors', 0), (7, 'Others', 0)
GO
-- The approved-files lists: approved filings of each kind, with the id their view page reads and the company.
CREATE PROCEDURE View_Approved_Filing_sp
AS
SELECT f.FILING_ID, c.SCRIP_ID, c.SCRIP_NAME, f.DATE_OF_FILING, f.FILING_FOR
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE f.USER_ID = u.USER_ID AND u.SCRIP_ID = c.SCRIP_ID AND f.Approved_By_ZALVITRO = 1
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE View_Approved_Announcement_Sp
AS
SELECT a.Announcement_ID, c.SCRIP_ID, c.SCRIP_NAME, t.Description, CONVERT(varchar, a.Date_Of_Announcements, 107) AS Date_Of_Announcements
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c, ZALVITRO_ANNOUNCEMENT_TYPE_MASTER t
WHERE a.USER_ID = u.USER_ID AND u.SCRIP_ID = c.SCRIP_ID AND a.Announcement_Type_ID = t.Announcement_Type_ID
	AND a.Approved_By_ZALVITRO = 1
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE View_Approved_ComplianceReport_Sp
AS
SELECT q.COMPLIANCE_ID, c.SCRIP_ID, c.SCRIP_NAME, q.quarter_filing_for, q.Date_Stamp
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE q.USER_ID = u.USER_ID AND u.SCRIP_ID = c.SCRIP_ID AND q.Approved_By_ZALVITRO = 1
ORDER BY q.COMPLIANCE_ID
GO
