-- Search filings: the 22 procedures of ZalvitroViewFilings, each over the header table
-- of its filing kind (db/10_filing_headers.sql) joined to the company, by the company users
-- (USER_ID) where the header has no SCRIP_ID. A day is compared as yyyymmdd (style 112), so a
-- date range takes the whole of both end days. Status: Approved, Rejected or Pending.
-- Filed on one day
CREATE PROCEDURE sp_Exchange_ViewAllFiling_SPS
	@FilingDate datetime
AS
SELECT f.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], f.DATE_OF_FILING AS [Date of Filing], f.FILING_FOR AS [Filing For], CASE WHEN f.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN f.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = f.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND CONVERT(varchar(8), CONVERT(datetime, f.DATE_OF_FILING), 112) = CONVERT(varchar(8), @FilingDate, 112)
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE SP_Exchange_VIEWANNOUNCEMENT_SPS
	@FilingDate datetime
AS
SELECT a.Announcement_ID AS [Announcement ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], a.Date_Of_Announcements AS [Date of Announcement], a.Date_Added AS [Date Filed], CASE WHEN a.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN a.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = a.SCRIP_ID
	AND CONVERT(varchar(8), a.Date_Added, 112) = CONVERT(varchar(8), @FilingDate, 112)
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE SP_Exchange_ViewComplianceReport_SPS
	@FilingDate datetime
AS
SELECT q.COMPLIANCE_ID AS [Compliance ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], q.quarter_filing_for AS [Quarter], q.Date_Stamp AS [Date Filed], CASE WHEN q.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN q.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = q.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND CONVERT(varchar(8), q.Date_Stamp, 112) = CONVERT(varchar(8), @FilingDate, 112)
ORDER BY q.COMPLIANCE_ID
GO
-- Filed between two days
CREATE PROCEDURE SP_EXCHANGE_FILING_BETWEEN_TWO_DATE_SPS
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT f.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], f.DATE_OF_FILING AS [Date of Filing], f.FILING_FOR AS [Filing For], CASE WHEN f.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN f.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = f.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND CONVERT(varchar(8), CONVERT(datetime, f.DATE_OF_FILING), 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_ANNOUNCE_BETWEEN_TWO_DATE_SPS
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT a.Announcement_ID AS [Announcement ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], a.Date_Of_Announcements AS [Date of Announcement], a.Date_Added AS [Date Filed], CASE WHEN a.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN a.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = a.SCRIP_ID
	AND CONVERT(varchar(8), a.Date_Added, 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE SP_Exchange_Compliance_Between_Twodates_SPS
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT q.COMPLIANCE_ID AS [Compliance ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], q.quarter_filing_for AS [Quarter], q.Date_Stamp AS [Date Filed], CASE WHEN q.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN q.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = q.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND CONVERT(varchar(8), q.Date_Stamp, 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY q.COMPLIANCE_ID
GO
-- Rejected, filed between two days
CREATE PROCEDURE SP_EXCHANGE_REJ_BETWEEN_TWO_DATE_SPS
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT f.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], f.DATE_OF_FILING AS [Date of Filing], f.FILING_FOR AS [Filing For], CASE WHEN f.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN f.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = f.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND f.REJECTED_BY_ZALVITRO = 1
	AND CONVERT(varchar(8), CONVERT(datetime, f.DATE_OF_FILING), 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_ANNOUNCE_REJ_TWO_DATE
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT a.Announcement_ID AS [Announcement ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], a.Date_Of_Announcements AS [Date of Announcement], a.Date_Added AS [Date Filed], CASE WHEN a.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN a.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = a.SCRIP_ID
	AND a.REJECTED_BY_ZALVITRO = 1
	AND CONVERT(varchar(8), a.Date_Added, 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE SP_Exchange_Compliance_Rej_Between_Twodates_SPS
	@FRMDATE datetime,
	@TODATE datetime
AS
SELECT q.COMPLIANCE_ID AS [Compliance ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], q.quarter_filing_for AS [Quarter], q.Date_Stamp AS [Date Filed], CASE WHEN q.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN q.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = q.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND q.REJECTED_BY_ZALVITRO = 1
	AND CONVERT(varchar(8), q.Date_Stamp, 112) BETWEEN CONVERT(varchar(8), @FRMDATE, 112) AND CONVERT(varchar(8), @TODATE, 112)
ORDER BY q.COMPLIANCE_ID
GO
-- By company: its scrip code or NSE symbol
CREATE PROCEDURE SP_EXCHANGE_FILING_CHECKEDBY_COMPANY_SPS
	@Company_code varchar(200)
AS
SELECT f.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], f.DATE_OF_FILING AS [Date of Filing], f.FILING_FOR AS [Filing For], CASE WHEN f.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN f.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = f.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_ANNOUNCE_BY_COMPANY_SPS
	@Company_code varchar(200)
AS
SELECT a.Announcement_ID AS [Announcement ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], a.Date_Of_Announcements AS [Date of Announcement], a.Date_Added AS [Date Filed], CASE WHEN a.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN a.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = a.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE SP_EXCHANGE_Compliance_Checked_By_Company_SPS
	@Company_code varchar(200)
AS
SELECT q.COMPLIANCE_ID AS [Compliance ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], q.quarter_filing_for AS [Quarter], q.Date_Stamp AS [Date Filed], CASE WHEN q.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN q.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = q.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY q.COMPLIANCE_ID
GO
CREATE PROCEDURE SP_EXCHANGE_Factsheet_Checked_By_Company_SPS
	@Company_code varchar(200)
AS
SELECT s.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], s.Date_Added AS [Date Filed], CASE WHEN s.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN s.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_COMPANY_FACTSHEET_TEST s, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = s.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY s.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_Shareholding_Checked_By_Company_SPS
	@Company_code varchar(200)
AS
SELECT h.FILLING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], h.Quarter_Ended AS [Quarter Ended], CASE WHEN h.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN h.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_SHAREHOLDING_MASTER h, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = h.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY h.FILLING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_SAST_Checked_By_Company_SPS
	@Company_code varchar(200)
AS
SELECT s.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], s.Uploaded_Date AS [Date Filed], CASE WHEN s.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN s.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM SAST_FILING_MASTER s, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = s.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY s.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_ITF_Checked_By_Company_SPS
	@Company_code varchar(200)
AS
SELECT i.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], i.Uploaded_Date AS [Date Filed], CASE WHEN i.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN i.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ITF_FILING_MASTER i, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = i.SCRIP_ID
	AND (c.ZALVITRO_SCRIP_CODE = @Company_code OR c.NSE_SYMBOL = @Company_code)
ORDER BY i.FILING_ID
GO
-- By company name: names that hold the text
CREATE PROCEDURE SP_EXCHANGE_FILING_CHECKEDBY_COMPANY_NAME_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT f.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], f.DATE_OF_FILING AS [Date of Filing], f.FILING_FOR AS [Filing For], CASE WHEN f.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN f.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_FILING_MASTER f, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = f.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY f.FILING_ID
GO
CREATE PROCEDURE SP_EXCHANGE_ANNOUNCE_BY_COMPANY_NAME_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT a.Announcement_ID AS [Announcement ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], a.Date_Of_Announcements AS [Date of Announcement], a.Date_Added AS [Date Filed], CASE WHEN a.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN a.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_CORP_ANNOUNCEMENTS a, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = a.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY a.Announcement_ID
GO
CREATE PROCEDURE SP_Exchange_Compliance_Checked_By_Company_Name_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT q.COMPLIANCE_ID AS [Compliance ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], q.quarter_filing_for AS [Quarter], q.Date_Stamp AS [Date Filed], CASE WHEN q.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN q.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER q, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = q.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY q.COMPLIANCE_ID
GO
CREATE PROCEDURE SP_Exchange_Factsheet_Checked_By_Company_Name_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT s.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], s.Date_Added AS [Date Filed], CASE WHEN s.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN s.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_COMPANY_FACTSHEET_TEST s, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = s.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY s.FILING_ID
GO
CREATE PROCEDURE SP_Exchange_Shareholding_Checked_By_Company_Name_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT h.FILLING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], h.Quarter_Ended AS [Quarter Ended], CASE WHEN h.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN h.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM ZALVITRO_SHAREHOLDING_MASTER h, ZALVITRO_USER_MASTER u, ZALVITRO_COMPANY_MASTER c
WHERE u.USER_ID = h.USER_ID AND c.SCRIP_ID = u.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY h.FILLING_ID
GO
CREATE PROCEDURE SP_Exchange_SAST_Checked_By_Company_Name_SPS
	@SCRIP_NAME varchar(255)
AS
SELECT s.FILING_ID AS [Filing ID], c.SCRIP_NAME AS [Company], c.ZALVITRO_SCRIP_CODE AS [Scrip Code], c.NSE_SYMBOL AS [NSE Symbol], s.Uploaded_Date AS [Date Filed], CASE WHEN s.Approved_By_ZALVITRO = 1 THEN 'Approved' WHEN s.REJECTED_BY_ZALVITRO = 1 THEN 'Rejected' ELSE 'Pending' END AS [Status]
FROM SAST_FILING_MASTER s, ZALVITRO_COMPANY_MASTER c
WHERE c.SCRIP_ID = s.SCRIP_ID
	AND c.SCRIP_NAME LIKE '%' + @SCRIP_NAME + '%'
ORDER BY s.FILING_ID
GO
