/*
 * Checks the admin's review of corporate announcements and the pages that list and show filings
 * already approved. Review pages are opened by filling the Review query template with an
 * announcement id. Approving or rejecting then shows a message, updates the announcement row that
 * Announcement reads back, and adds an audit row; an approval also writes an XML file that the
 * tests load from the ApprovedFiles folder. Grid contents are compared as one joined string per
 * row from Cells. Paged grids are walked by LinksOnAllPages, which posts the pager back on the
 * same browser and leaves it on the last page reached.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Corporate announcement review and the approved-files pages, on the rows of
/// tests/data/14_announcements.sql: company 900600 (Vantor Metals Ltd), admin ann_admin.
/// </summary>
public class AnnouncementTests
{
	/// <summary>
	/// Review page address with {0} as the announcement id; the company name and code travel in the
	/// query string, encoded with + for spaces.
	/// </summary>
	const string Review = "checkerModule/CorporateAnnouncement.aspx?aid={0}&cName=Vantor+Metals+Ltd&cCode=900600";
	/// <summary>
	/// Folder prefix of the approved-files pages, joined with a page name and its query.
	/// </summary>
	const string Approved = "ViewApprovedFiles/";

	/// <summary>
	/// Every test signs in afresh, so no session carries over from one test to another.
	/// </summary>
	static Browser Login() => new Browser().LoginAdmin("ann_admin", "ann-pass1");


	/// <summary>
	/// Reads the whole announcement row; Rows[0] throws when the id has no row, which fails the
	/// test at that point.
	/// </summary>
	static System.Data.DataRow Announcement(int id) =>
		Site.Query("SELECT * FROM ZALVITRO_CORP_ANNOUNCEMENTS WHERE Announcement_ID = @id", "@id", id).Rows[0];

	/// <summary>
	/// Drops the first row GridRows returns, the column headings, and leaves one string per data
	/// row.
	/// </summary>
	static string[] Cells(Browser b, string grid) => b.GridRows(grid).Skip(1).ToArray();

	/// <summary>The links of a paged grid over all its pages, following its numeric pager.</summary>
	static List<string> LinksOnAllPages(Browser b, string grid)
	{
		var links = new List<string>();
		// At most 49 pages are read, so a pager that never runs out cannot loop forever.
		for (int page = 1; page < 50; page++)
		{
			var anchors = b.Document.QuerySelectorAll($"#{grid} a").ToList();
			// Only real links are kept; pager anchors and any other javascript: hrefs are left
			// out.
			links.AddRange(anchors.Select(a => a.GetAttribute("href")).Where(h => !h.StartsWith("javascript:")));
			// The next page is the javascript: pager anchor labelled with the following number: on
			// page 1 the one reading 2. When none is found, the last page has been read.
			var next = anchors.FirstOrDefault(a => a.TextContent.Trim() == (page + 1).ToString() && a.GetAttribute("href").StartsWith("javascript:"));
			if (next == null) break;
			// Posts back the control id taken from the anchor's __doPostBack call; the browser
			// stays on the page it reaches.
			b.PostBack(Regex.Match(next.GetAttribute("href"), @"__doPostBack\('([^']*)'").Groups[1].Value);
		}
		return links;
	}

	[Fact]
	public void BoardMeetingAnnouncementIsShownAndApprovedIntoItsXmlFile()
	{
		// Audit rows for company 900600 are counted first so that exactly one new row is expected
		// after approval.
		int audits = Site.Audits(34, "900600");
		var b = Login().Get(Site.Base + string.Format(Review, 900601));
		Assert.Equal("Vantor Metals Ltd", b.Text("lblcompname"));
		Assert.Equal("Board Meeting", b.Text("lblannouncemettype"));
		Assert.Equal("Mar 10, 2024", b.Text("lbldateofannouncement"));
		Assert.Equal("Annual General Meeting", b.Text("lblmeetingtype"));
		Assert.Equal("Mar 28, 2024", b.Text("lbldateofmeeting"));
		// Agenda rows are compared in the order the page shows them.
		Assert.Equal(new[] { "1|Financial Results|1|Audited results for FY 2023-24|Results for FY 2023-24", "2|Dividend|2|Final dividend of Rs 4 a share|Dividend recommended" },
			Cells(b, "dgriddetailsdis"));

		b.Click("cmdApprove", ("txtComment", "Agenda in order"));
		Assert.Equal("Announcement Approved. File Created Successfully", b.Text("lblmsg"));
		// After approval the Approve button comes back disabled.
		Assert.NotNull(b.Document.QuerySelector("#cmdApprove[disabled]"));
		var row = Announcement(900601);
		Assert.True((bool)row["Approved_By_ZALVITRO"]);
		Assert.False((bool)row["REJECTED_BY_ZALVITRO"]);
		Assert.Equal("Agenda in order", row["ZALVITRO_COMMENTS"]);
		Assert.Equal(audits + 1, Site.Audits(34, "900600"));

		// Company 900600 is not below 500000: Ann_<id>_<ddMMyyHHmm>.xml, moved into ApprovedFiles.
		string name = (string)row["XML_FILE_NAME"];
		Assert.Matches(@"^Ann_900600_\d{10}\.xml$", name);
		// Nothing is left in the working folder: the file exists only at its place after the move.
		Assert.False(File.Exists(Path.Combine(Site.Var, @"c:\XMLFiles\" + name)));
		var xml = XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + name)).Root;
		Assert.Equal("900600", xml.Element("Identifiers").Element("ScripCode").Value.Trim());
		Assert.Equal("VANTOR", xml.Element("Identifiers").Element("NSESymbol").Value.Trim());
		var headers = xml.Element("Headers");
		// The heading is built from the company name, the meeting type and the meeting date that
		// the page shows.
		Assert.Equal("Vantor Metals Ltd announces Annual General Meeting on Mar 28, 2024", headers.Element("Heading").Value.Trim());
		Assert.Equal("2", headers.Element("TypeOfAnnouncement").Attribute("Announcement_type_ID").Value.Trim());
		Assert.Equal("2", headers.Element("TypeOfMeeting").Attribute("Meeting_type_id").Value.Trim());
		// Each agenda row becomes its own Announcement element, in the same order as the grid.
		var agenda = xml.Elements("Announcement").ToList();
		Assert.Equal(new[] { "Financial Results", "Dividend" }, agenda.Select(a => a.Element("Descriptor").Value.Trim()));
		Assert.Equal("Dividend recommended", agenda[1].Element("Headline").Value.Trim());
		Assert.Equal("Final dividend of Rs 4 a share", agenda[1].Element("Details").Value.Trim());
	}

	[Fact]
	public void GeneralAnnouncementXmlTakesItsHeadingAndCriticalityFromTheAgenda()
	{
		var b = Login().Get(Site.Base + string.Format(Review, 900603));
		Assert.Equal("General Announcement", b.Text("lblannouncemettype"));
		// A general announcement has no meeting, so the meeting label is empty and the XML meeting
		// type id is 0.
		Assert.Equal("", b.Text("lblmeetingtype"));
		// Approval goes through with an empty comment.
		b.Click("cmdApprove", ("txtComment", ""));
		var headers = XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + Announcement(900603)["XML_FILE_NAME"])).Root.Element("Headers");
		// Without a meeting, the heading takes its subject from the agenda, and the criticality
		// comes from there as well.
		Assert.Equal("Vantor Metals Ltd announces Buy Back", headers.Element("Heading").Value.Trim());
		Assert.Equal("1", headers.Element("Criticality").Value.Trim());
		Assert.Equal("0", headers.Element("TypeOfMeeting").Attribute("Meeting_type_id").Value.Trim());
	}

	[Fact]
	public void RejectionIsRecordedAndMailedToTheAdminAndTheCompanysActiveUsers()
	{
		int audits = Site.Audits(35, "900600");
		var b = Login().Get(Site.Base + string.Format(Review, 900602));
		long mark = Site.MailMark();
		// A rejection writes no file, so the row keeps a null file name.
		b.Click("cmdReject", ("txtComment", "Meeting date missing"));
		Assert.Equal("Corporate announcement has been rejected", b.Text("lblmsg"));
		var row = Announcement(900602);
		Assert.False((bool)row["Approved_By_ZALVITRO"]);
		Assert.True((bool)row["REJECTED_BY_ZALVITRO"]);
		Assert.Equal("Meeting date missing", row["ZALVITRO_COMMENTS"]);
		Assert.True(row["XML_FILE_NAME"] is DBNull);
		Assert.Equal(audits + 1, Site.Audits(35, "900600"));

		// One mark covers every mail sent by the rejection: the notice to the admin and the
		// rejection notices to the company's users. One user's address must be absent.
		string mail = Site.MailSince(mark);
		Assert.Contains("To: <ann_admin@exchange.example>", mail);
		Assert.Contains("Subject: CorpFiling Admin - Approve Filing.", mail);
		Assert.Contains("has been rejected  for display", mail);
		Assert.Contains("Company Name : Vantor Metals Ltd<br>", mail);
		Assert.Contains("To: <vera@vantor.example>", mail);
		Assert.Contains("To: <victor@vantor.example>", mail);
		Assert.DoesNotContain("ina@vantor.example", mail);
		Assert.Contains("Subject: CorpFiling Admin - Rejection of announcement", mail);
		Assert.Contains("Reason for rejection :Meeting date missing", mail);
	}

	[Fact]
	public void CompanyNameShowsAsGivenAndAFileThatCannotBeWrittenIsNotReportedAsApproved()
	{
		// The company name arrives URL-encoded with an ampersand and angle brackets; the label
		// must show them decoded, as literal text.
		var b = Login().Get(Site.Base + "checkerModule/CorporateAnnouncement.aspx?aid=901820&cName=Vantor+Metals+%26+Sons+%3CIndia%3E&cCode=900600");
		Assert.Equal("Vantor Metals & Sons <India>", b.Text("lblcompname"));
		// Blocks the XML paths for the minutes around now, so writing the file fails during
		// approval.
		ApproveListTests.ApproveWithXmlFileBlocked(b, "Ann_900600_");
		Assert.Contains("Ann_900600_", b.Text("lblmsg"));
		Assert.DoesNotContain("Successfully", b.Text("lblmsg"));
		// When the write fails, the page holds no createXMLFile text and the row keeps no file
		// name.
		Assert.DoesNotContain("createXMLFile", b.Html);
		Assert.True(Announcement(901820)["XML_FILE_NAME"] is DBNull);
	}

	/// <summary>Company 901801 is listed by its symbol R&amp;H only, without a scrip code.</summary>
	[Fact]
	public void AnnouncementXmlOfACompanyWithoutScripCodeKeepsItsSymbol()
	{
		// Company 901801 has a symbol but no scrip code.
		var b = Login().Get(Site.Base + "checkerModule/CorporateAnnouncement.aspx?aid=901821&cName=Ridge+Hollow+Mills+Ltd&cCode=901801");
		b.Click("cmdApprove", ("txtComment", ""));
		Assert.Equal("Announcement Approved. File Created Successfully", b.Text("lblmsg"));
		var ids = XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + Announcement(901821)["XML_FILE_NAME"])).Root.Element("Identifiers");
		// The symbol is compared untrimmed and with its ampersand, which XDocument decodes from
		// the escaped file text; the scrip code is empty.
		Assert.Equal(("", "R&H"), (ids.Element("ScripCode").Value.Trim(), ids.Element("NSESymbol").Value));
	}

	[Fact]
	public void ReviewPagesNeedTheLoginAndItsToken()
	{
		// Each review and approved-files page redirects to login when requested by a browser that
		// never signed in.
		foreach (string page in new[] { string.Format(Review, 900606), Approved + "ApprovedFiles.aspx", Approved + "ViewFilings.aspx?Filingid=900600",
			Approved + "ComplianceReport.aspx?Compliance_ID=900600", Approved + "CorporateAnnouncement.aspx?aid=900604&cName=x&cCode=900600" })
			Assert.EndsWith("exchangeLogin/login.aspx", new Browser().Get(Site.Base + page).Url.ToString());

		// The checker page also wants the rotated token: a stale cookie ends the session.
		var b = Login();
		// Replaces the token cookie with a value the site never issued and keeps the session
		// cookie as it was.
		b.Cookies.Add(new Uri(Site.Base), new System.Net.Cookie("testvalue", "STALE", "/"));
		Assert.EndsWith("exchangeLogin/login.aspx", b.Get(Site.Base + string.Format(Review, 900606)).Url.ToString());
		// The approved-files page, requested next with the same cookies, redirects as well.
		Assert.EndsWith("exchangeLogin/login.aspx", b.Get(Site.Base + Approved + "ApprovedFiles.aspx").Url.ToString());
	}

	[Fact]
	public void ApprovedFilesListOnlyApprovedFilingsOverPagesAndLinkToTheirViews()
	{
		var b = Login().Get(Site.Base + Approved + "ApprovedFiles.aspx");
		// The first page of the announcement grid is saved so it can be compared after paging.
		string first = string.Join("\n", Cells(b, "dgcorpannouncement"));

		// Each grid is paged to its end on the same browser, so the collected links cover every
		// page.
		var results = LinksOnAllPages(b, "dGridApproveList");
		var announcements = LinksOnAllPages(b, "dgcorpannouncement");
		var reports = LinksOnAllPages(b, "dgComplReport");
		// Filings 900603 to 900613 must appear in the result and report lists. Their announcements
		// sit four ids higher, so filing 900603 pairs with aid 900607 and 900613 with aid 900617.
		for (int id = 900603; id <= 900613; id++)
		{
			Assert.Contains("ViewFilings.aspx?Filingid=" + id, results);
			Assert.Contains("ComplianceReport.aspx?Compliance_ID=" + id, reports);
			Assert.Contains($"CorporateAnnouncement.aspx?aid={id + 4}&cName=Vantor+Metals+Ltd&cCode=900600", announcements);
		}
		// The browser was left on a later page of the announcement grid, so its rows now differ
		// from the first page.
		Assert.NotEqual(first, string.Join("\n", Cells(b, "dgcorpannouncement")));
		foreach (int id in new[] { 900601, 900602 })
		{
			Assert.DoesNotContain("ViewFilings.aspx?Filingid=" + id, results);
			Assert.DoesNotContain("ComplianceReport.aspx?Compliance_ID=" + id, reports);
		}
		// The trailing & stops aid=900605 from matching a longer id that begins with the same
		// digits.
		Assert.DoesNotContain(announcements, l => l.Contains("aid=900605&") || l.Contains("aid=900606&"));

		// Each list's links open its view page.
		foreach (string link in new[] { "ViewFilings.aspx?Filingid=900600", "ComplianceReport.aspx?Compliance_ID=900600",
			"CorporateAnnouncement.aspx?aid=900604&cName=Vantor+Metals+Ltd&cCode=900600" })
		{
			// Each link must be among those collected before it is opened.
			Assert.Contains(link, results.Concat(announcements).Concat(reports));
			b.Get(Site.Base + Approved + link);
			// The result and compliance views show the name in errLabel and the announcement view
			// in lblcompname; ?? takes the second when the first gives null.
			Assert.Contains("Vantor Metals Ltd", b.Text("errLabel") ?? b.Text("lblcompname"));
			// Whichever of the three grids the page has must show more than its heading row; the
			// link labels a failure.
			Assert.True(b.Document.QuerySelectorAll("#DataGrid1 tr, #dgriddetailsdis tr, #dgComplianceReport tr").Length > 1, link);
		}
	}

	[Fact]
	public void ApprovedResultShowsItsTableNotesAndDetails()
	{
		var b = Login().Get(Site.Base + Approved + "ViewFilings.aspx?Filingid=900600");
		Assert.Equal("Vantor Metals Ltd", b.Text("errLabel"));
		var rows = Cells(b, "DataGrid1");
		// Rows join the label with both periods' values; an empty last part means the second
		// period has no figure.
		Assert.Contains("Result Status|Audited|Unaudited", rows);
		Assert.Contains("Date From|01-Jan-2024|01-Oct-2023", rows);
		Assert.Contains("Units|Rs. Lakhs|Rs. Lakhs", rows);
		Assert.Contains("Net Sales|1250.5|1100", rows);
		Assert.Contains("Net Profit|210.25|", rows);
		Assert.Contains("Segment Revenue|800|", rows);
		Assert.Contains("Segment Results|450.5|", rows);
		// Row labels carry their markup: bold, not escaped.
		Assert.Contains("<b><font color=\"Red\">Segment Breakup</font></b>", b.Document.GetElementById("DataGrid1").InnerHtml);
		// Both notes are compared after trimming the text around them.
		Assert.Equal("Reviewed by the audit committee. Figures regrouped where needed.", b.Document.GetElementById("notesRes").TextContent.Trim());
		Assert.Equal("Segment figures are unaudited.", b.Document.GetElementById("notesSeg").TextContent.Trim());
		Assert.Equal("Mumbai", b.Text("filingPlace"));
		Assert.Equal("Company Secretary", b.Text("designation"));
		Assert.Equal("15-Apr-2024", b.Text("lbluploaded").Trim());
	}

	[Fact]
	public void ApprovedResultWithoutSomeItemsShowsTheRestAndOneThatFailsShowsWhy()
	{
		// 902001: the second period and the second segment record have no items.
		var b = Login().Get(Site.Base + Approved + "ViewFilings.aspx?Filingid=902001");
		var rows = Cells(b, "DataGrid1");
		// The first period's figures still show, although the second period has no items.
		Assert.Contains("Net Sales|500|", rows);
		Assert.Contains("Net Profit|60|", rows);
		Assert.Contains("Segment Revenue|300|", rows);
		Assert.Contains("Segment Results|120|", rows);

		// 900603 has no records and no segment records.
		b.Get(Site.Base + Approved + "ViewFilings.aspx?Filingid=900603");
		// With no records the page still shows the company name and what the filing was for.
		Assert.Equal("Vantor Metals Ltd", b.Text("errLabel"));
		Assert.Equal("Old result", b.Text("filingFor"));

		// 902002 fails to load: the message and its stack trace, with its <module id> parts, arrive as text.
		b.Get(Site.Base + Approved + "ViewFilings.aspx?Filingid=902002");
		// The failure path fills errLabel with a fixed prefix followed by the failure text.
		Assert.StartsWith("In chkuser try-catch.", b.Text("errLabel"));
		// Singleline lets the lazy match run across the line breaks of the trace up to the span's
		// close; the captured content must hold no raw < at all.
		Assert.DoesNotContain("<", Regex.Match(b.Html, "id=\"errLabel\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
	}

	[Fact]
	public void ApprovedAnnouncementShowsItsAgendaAndUploadDate()
	{
		var b = Login().Get(Site.Base + Approved + "CorporateAnnouncement.aspx?aid=900604&cName=Vantor+Metals+%26+Alloys&cCode=900600");
		// The label shows the cName value from the query string, not the stored company name.
		Assert.Equal("Vantor Metals & Alloys", b.Text("lblcompname"));
		Assert.Equal("Board Meeting", b.Text("lblannouncemettype"));
		Assert.Equal("Feb 20, 2024", b.Text("lbldateofannouncement"));
		Assert.Equal("Board Meeting", b.Text("lblmeetingtype"));
		Assert.Equal("Mar 05, 2024", b.Text("lbldateofmeeting"));
		// A single agenda row is shown for this announcement, in the same column layout as on the
		// review page.
		Assert.Equal(new[] { "3|Bonus Issue|1|One bonus share for every two held|Bonus issue considered" }, Cells(b, "dgriddetailsdis"));
		Assert.Equal("02/21/2024", b.Text("lbluploaded"));
	}

	[Fact]
	public void ApprovedComplianceReportShowsTheItemsWithTheCompanysAnswers()
	{
		var b = Login().Get(Site.Base + Approved + "ComplianceReport.aspx?Compliance_ID=900600");
		Assert.Equal("Vantor Metals Ltd", b.Text("errLabel"));
		Assert.Equal(new[] {
			"900600|Corporate Governance|True|False|||",
			"900601|Composition of the Board|False|True|49 I|Yes|Three independent directors",
			"900602|Audit Committee|False|True|49 II|No|Being reconstituted" }, Cells(b, "dgComplianceReport").OrderBy(r => r).ToArray());
		Assert.Equal("04/15/2024", b.Text("lbluploaded"));
	}
}
