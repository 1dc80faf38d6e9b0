/*
 * Checks the two lists of filings awaiting approval, and the review, approval and rejection of a
 * financial result. AssertList walks every grid named in Grids on one list page. It opens each
 * pending row's link in a fresh signed-in browser, then pages through the result grid and compares
 * the ids with the rows a stored procedure returns. The result tests read the filing row back
 * through Header and the approved XML through ApprovedXml, along with audit counts and the mail
 * sent since a mark. ApproveWithXmlFileBlocked is shared with the announcement tests to make the
 * file write fail.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Filings awaiting approval and the financial-result review, on the filings of
/// company 900390 (scrip code 987678) in tests/data/11_results.sql: of each kind 9003x0 pending, 9003x1 approved and
/// 9003x2 rejected; results 900300-900307 pending (900300 to view, 900301 to approve, 900302 to
/// reject), 900310 approved, 900311 rejected.
/// </summary>
public class ApproveListTests
{
	/// <summary>
	/// Company name that every pending list row and the result page must show.
	/// </summary>
	const string Company = "Zenith Alloys & Castings Ltd";

	/// <summary>
	/// Each grid's pending filing, its link as the page in ApproveList/ writes it,
	/// its approved filing (the rejected one follows it) and a text its review page shows.
	/// </summary>
	static readonly (string Grid, int Pending, string Link, int Approved, string Shows)[] Grids =
	{
		("dGridApproveList", 900300, "dummyFiling.aspx?Filingid=900300", 900310, "Zenith Alloys"),
		("dgcorpannouncement", 900320, "../checkerModule/CorporateAnnouncement.aspx?aid=900320&cName=Zenith+Alloys+%26+Castings+Ltd&cCode=900390", 900321, "Zenith Alloys"),
		("dgcompfactsheet", 900330, "CompanyFactsheet.aspx?Filingid=900330", 900331, "Zenith Alloys"),
		("dgComplReport", 900340, "../approveFilings/ComplianceReport.aspx?Compliance_ID=900340", 900341, "Zenith Alloys"),
		("dgShareholdingPattern", 900350, "../approveFilings/ShareholdingPattern.aspx?Filling_ID=900350", 900351, "Zenith Alloys"),
		("dgInsiderTrading", 900360, "../approveFilings/InsiderTrading.aspx?FILING_ID=900360", 900361, "Form A"),
		("dgSAST", 900370, null, 900371, null),
	};

	/// <summary>The first cells of a grid's rows on the page shown (header and pager left out).</summary>
	static List<string> Ids(Browser b, string grid) =>
		b.Document.QuerySelectorAll($"#{grid} tr").Skip(1).Select(r => r.QuerySelectorAll("td")).Where(c => c.Length > 1)
			.Select(c => c[0].TextContent.Trim()).ToList();

	/// <summary>
	/// Reads the approval flags, the comments and the XML file name of a filing row in one call.
	/// </summary>
	static (bool Approved, bool Rejected, string Comments, string File) Header(int id) => Site.Flags("ZALVITRO_FILING_MASTER", "FILING_ID", id);

	/// <summary>
	/// Clicks Approve while a folder stands where the site writes c:\XMLFiles\{prefix}ddMMyyHHmm.xml in
	/// the minutes about now, so that writing the file fails as in a folder without access.
	/// </summary>
	internal static Browser ApproveWithXmlFileBlocked(Browser b, string prefix)
	{
		// Offsets -1, 0 and 1 give the minute before, the current minute and the next one, so the
		// stamp the site uses still hits a folder if the clock turns over around the click. A
		// directory at the file's path makes writing the file fail.
		var blocked = Enumerable.Range(-1, 3).Select(m => Path.Combine(Site.Var, @"c:\XMLFiles\" + prefix + DateTime.Now.AddMinutes(m).ToString("ddMMyyHHmm") + ".xml")).ToList();
		blocked.ForEach(d => Directory.CreateDirectory(d));
		// The finally removes the folders even when the click throws; they are empty, so a
		// non-recursive delete works.
		try { return b.Click("cmdApprove", ("txtComment", "")); }
		finally { blocked.ForEach(d => Directory.Delete(d)); }
	}

	/// <summary>
	/// Loads the approved copy under the file name stored on the filing row.
	/// </summary>
	static XElement ApprovedXml(int id) => XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + Header(id).File)).Root;

	/// <summary>
	/// Both lists: each kind's pending filing in its grid with a link that opens its review page
	/// (SAST rows without a link), approved and rejected ones absent, and the result grid paged
	/// through all the rows its procedure returns.
	/// </summary>
	static void AssertList(string page, string folder, string resultsProcedure)
	{
		// This browser stays on the list for the paging below; listUrl is kept so that relative
		// hrefs can be resolved.
		var b = new Browser().LoginAdmin().Get(Site.Base + page);
		var listUrl = b.Url;
		foreach (var (grid, pending, link, approved, shows) in Grids)
		{
			var ids = Ids(b, grid);
			Assert.Contains(pending.ToString(), ids);
			// Neither the approved filing nor the rejected one, which is the next id, may be
			// listed.
			Assert.DoesNotContain(approved.ToString(), ids);
			Assert.DoesNotContain((approved + 1).ToString(), ids);
			// Picks the row whose first cell is the pending id; First throws if there is none,
			// which the check above already rules out.
			var row = b.Document.QuerySelectorAll($"#{grid} tr").First(r => r.QuerySelector("td")?.TextContent.Trim() == pending.ToString());
			Assert.Contains(Company, row.TextContent);
			var anchor = row.QuerySelector("a");
			// SAST rows must carry no link; nothing more is checked for them.
			if (link == null) { Assert.Null(anchor); continue; }
			// The expected href depends on the list page's folder. In ApproveList it is the link
			// as written. In approveFilings, a link into ../approveFilings/ loses that prefix, so
			// ../approveFilings/ComplianceReport.aspx?Compliance_ID=900340 becomes
			// ComplianceReport.aspx?Compliance_ID=900340. Other ../ links stay as they are, and a
			// bare page gains ../ApproveList/, as in
			// ../ApproveList/dummyFiling.aspx?Filingid=900300.
			string expected = folder == "ApproveList" ? link
				: link.StartsWith("../approveFilings/") ? link.Substring("../approveFilings/".Length)
				: link.StartsWith("../") ? link : "../ApproveList/" + link;
			Assert.Equal(expected, anchor.GetAttribute("href"));
			// Resolving the href against the list's URL gives the address a click would load; a
			// separate browser keeps b on the list.
			var review = new Browser().LoginAdmin().Get(new Uri(listUrl, expected).ToString());
			Assert.Equal(System.Net.HttpStatusCode.OK, review.Response.StatusCode);
			// A redirect to login or an error page can still end in a 200 response, so the URL and
			// the body are checked as well.
			Assert.DoesNotContain("login.aspx", review.Url.ToString());
			Assert.DoesNotContain("Server Error", review.Html);
			Assert.Contains(shows, review.Html);
		}

		// Results: page by page through every pending result, in the procedure's order.
		var all = Site.Query(resultsProcedure).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt64(r["FILING_ID"]).ToString()).ToList();
		// More than five rows guarantee at least a second page, so the paging is really exercised.
		Assert.True(all.Count > 5, "fewer pending results than a page holds");
		var seen = new List<string>();
		// Each page must show one to five rows; the loop ends when no pager link bears the next
		// page number.
		for (int p = 1; ; p++)
		{
			var ids = Ids(b, "dGridApproveList");
			Assert.InRange(ids.Count, 1, 5);
			seen.AddRange(ids);
			var next = b.Document.QuerySelectorAll("#dGridApproveList a").FirstOrDefault(a => a.TextContent.Trim() == (p + 1).ToString());
			if (next == null) break;
			// Both arguments of the __doPostBack call are passed on: the pager's control and its
			// page argument.
			var call = Regex.Match(next.GetAttribute("href"), @"__doPostBack\('([^']*)','([^']*)'\)");
			b.PostBack(call.Groups[1].Value, call.Groups[2].Value);
		}
		// The same ids in the same order: every page was visited once, and the grid keeps the
		// procedure's order.
		Assert.Equal(all, seen);
		Assert.Contains("900307", seen);
		Assert.DoesNotContain("900310", seen);
		Assert.DoesNotContain("900311", seen);
	}

	[Fact]
	public void ApproveListShowsPendingFilingsOfEachKind() =>
		AssertList("ApproveList/ApproveList.aspx", "ApproveList", "ApproveList_ShowCompanyFiling_sp");

	[Fact]
	public void ApproveListTestShowsPendingFilingsOfEachKind() =>
		AssertList("approveFilings/ApproveListTest.aspx", "approveFilings", "ApproveListTest_ShowCompanyFiling_sp");

	[Fact]
	public void ListNeedsALogin()
	{
		var b = new Browser().Get(Site.Base + "ApproveList/ApproveList.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.AbsolutePath);
	}

	[Fact]
	public void ResultShowsItsRecordsSegmentsAndNotes()
	{
		// Only viewing a pending result, which must change nothing: the flags are still checked
		// false at the end.
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/dummyFiling.aspx?Filingid=900300");
		Assert.Equal(Company, b.Text("errLabel"));
		// Every table row, headings included, joined with |; spacer rows become ||, and an empty
		// last part is a period with no figure.
		var rows = b.Document.QuerySelectorAll("#DataGrid1 tr").Select(r => string.Join("|", r.QuerySelectorAll("td").Select(td => td.TextContent.Trim()))).ToList();
		Assert.Equal(new[]
		{
			"|Period 1|Period 2",
			"Result Status|Unaudited|Unaudited",
			"Result Type|Standalone|Standalone",
			"Date From|01-Jul-2026|01-Apr-2026",
			"Date To|30-Sep-2026|30-Sep-2026",
			"Period|3|6",
			"Units|Rs. Lakhs|Rs. Lakhs",
			"Currency|INR|INR",
			"||",
			"Particulars||",
			"||",
			"Net Sales / Income from Operations|1250.46|2400",
			"Other Income|35.5|",
			"Net Profit / (Loss)|210.25|415.75",
			"||",
			"||",
			"Segment Breakup||",
			"Segment Revenue|980.5|",
			"Segment Results|160.2|",
		}, rows);
		// label cells are markup, not encoded text
		Assert.Contains("<b><i>Result Status</i></b>", b.Document.GetElementById("DataGrid1").InnerHtml);
		Assert.Equal("Figures of the previous period regrouped where necessary.", b.Document.GetElementById("notesRes").TextContent.Trim());
		Assert.Equal("The company has two reportable segments.", b.Document.GetElementById("notesSeg").TextContent.Trim());
		Assert.Equal(("14-Nov-2026", "Quarter ended 30-Sep-2026", "Pune", "Company Secretary"),
			(b.Text("filingDate"), b.Text("filingFor"), b.Text("filingPlace"), b.Text("designation")));
		Assert.Equal((false, false), (Header(900300).Approved, Header(900300).Rejected));
	}

	[Fact]
	public void ApprovedResultIsFlaggedAndItsXmlFileHoldsTheFiling()
	{
		// Result approvals are counted across all filings, since no id is given.
		int audits = Site.Audits(32);
		long mark = Site.MailMark();
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/dummyFiling.aspx?Filingid=900301");
		b.Click("cmdApprove", ("txtComment", "Figures verified"));
		// "Result has been approved successfully", then the file written
		Assert.Equal("Result Approved. File Created Successfully", b.Text("lblmsg"));
		// The button comes back disabled after the approval.
		Assert.NotNull(b.Document.GetElementById("cmdApprove").GetAttribute("disabled"));
		var h = Header(900301);
		Assert.Equal((true, false, "Figures verified"), (h.Approved, h.Rejected, h.Comments));
		// The file name uses the scrip code 987678, not the company id 900390.
		Assert.Matches(@"^Rst_987678_\d{10}\.xml$", h.File);
		Assert.Equal(audits + 1, Site.Audits(32));

		// the file written is the file moved: nothing left behind, and it holds the filing
		Assert.False(File.Exists(Path.Combine(Site.Var, @"c:\XMLFiles\" + h.File)));
		string path = Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + h.File);
		Assert.True(File.Exists(path), "no approved file " + h.File);
		var xml = XDocument.Parse(File.ReadAllText(path)).Root;
		var ids = xml.Element("Identifiers");
		// FilingType is compared with its quote marks included, exactly as the file holds it.
		Assert.Equal(("987678", "ZENALLOY", Company, "Unaudited", "110", "'Original'"),
			(ids.Element("ScripCode").Value.Trim(), ids.Element("NSESymbol").Value, ids.Element("CompanyName").Value.Trim(),
			ids.Element("Type").Value, ids.Element("QtrCode").Value, ids.Element("FilingType").Value));
		// Each standalone period joins result type, start, end, currency and measure: the 3-month
		// period first, then the 6-month one.
		var periods = xml.Element("Header").Element("PeriodStandalone").Elements("Period").ToList();
		Assert.Equal(new[] { "3|01-Jul-2026|30-Sep-2026|INR|Rs. Lakhs", "6|01-Apr-2026|30-Sep-2026|INR|Rs. Lakhs" },
			periods.Select(p => string.Join("|", new[] { "resultType", "startDate", "endDate", "currency", "measure" }.Select(e => p.Element(e).Value))));
		// No consolidated periods were filed, so that element is empty.
		Assert.Empty(xml.Element("Header").Element("PeriodConsolidated").Elements());
		// Each row gives the label, the trimmed entity id and both periods' figures; an empty
		// Period2 marks a missing figure.
		Assert.Equal(new[] { "Net Sales / Income from Operations|1|1250.46|2400", "Other Income|2|35.5|", "Net Profit / (Loss)|3|210.25|415.75" },
			xml.Element("StandaloneResult").Elements("Row").Select(r => string.Join("|", (string)r.Attribute("Label"), ((string)r.Attribute("Entity_id")).Trim(), (string)r.Attribute("Period1"), (string)r.Attribute("Period2"))));
		Assert.Equal(new[] { "Segment Revenue|980.5", "Segment Results|160.2" },
			xml.Element("standaloneSegmentResult").Elements("Row").Select(r => (string)r.Attribute("Label") + "|" + (string)r.Attribute("Period1")));
		Assert.Equal("Figures of the previous period regrouped where necessary.", xml.Element("Notes").Element("MainNotes").Value);
		Assert.Equal("The company has two reportable segments.", xml.Element("Notes").Element("SegmentNotes").Value);
		// The approval sends no mail to any of the company's addresses.
		Assert.DoesNotContain("zenith.example", Site.MailSince(mark));
	}

	/// <summary>Result 901800: a standalone and a consolidated record, its segment records the other way round.</summary>
	[Fact]
	public void SegmentXmlTakesTheFiguresOfItsOwnSegmentRecords()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/dummyFiling.aspx?Filingid=901800");
		// The page shows segment revenue 300 for the first column and 200 for the second.
		Assert.Contains("Segment Revenue|300|200", b.GridRows("DataGrid1"));
		b.Click("cmdApprove", ("txtComment", ""));
		Assert.Equal("Result Approved. File Created Successfully", b.Text("lblmsg"));
		// In the XML each segment section takes the figures of its own segment record: standalone
		// gets 200 and consolidated 300.
		var xml = ApprovedXml(901800);
		Assert.Equal(("200", "300"), ((string)xml.Element("standaloneSegmentResult").Element("Row").Attribute("Period1"),
			(string)xml.Element("consolidatedSegmentResult").Element("Row").Attribute("Period1")));
	}

	/// <summary>Result 901801: two years, the second filed without figures, no quarter and no segment records.</summary>
	[Fact]
	public void ResultWithoutSegmentsQuarterOrSecondYearFiguresIsShownAndApproved()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/dummyFiling.aspx?Filingid=901801");
		Assert.Equal("Kestrel Foundry Ltd", b.Text("errLabel"));
		var rows = b.GridRows("DataGrid1");
		// Both periods span twelve months.
		Assert.Contains("Period|12|12", rows);
		// After the first eleven rows (the headings and the period block) only the first period
		// carries figures, and the segment block stays empty.
		Assert.Equal(new[] { "Net Sales / Income from Operations|5000|", "Other Income|120|", "Net Profit / (Loss)|800|", "||", "||", "Segment Breakup||", "||" },
			rows.Skip(11));
		b.Click("cmdApprove", ("txtComment", ""));
		Assert.Equal("Result Approved. File Created Successfully", b.Text("lblmsg"));
		var xml = ApprovedXml(901801);
		// A result with no quarter carries QtrCode 0.
		Assert.Equal("0", xml.Element("Identifiers").Element("QtrCode").Value);
		Assert.Equal(new[] { "5000|", "120|", "800|" },
			xml.Element("StandaloneResult").Elements("Row").Select(r => (string)r.Attribute("Period1") + "|" + (string)r.Attribute("Period2")));
		// With no segment records, the segment section has no rows.
		Assert.Empty(xml.Element("standaloneSegmentResult").Elements());
	}

	[Fact]
	public void RejectedResultLeavesARefilingRowAndMailsTheAdminAndTheCompany()
	{
		int audits = Site.Audits(33);
		long mark = Site.MailMark();
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/dummyFiling.aspx?Filingid=900302");
		b.Click("cmdReject", ("txtComment", "Segment revenue does not add up"));
		Assert.Equal("Result has been rejected", b.Text("lblmsg"));
		var h = Header(900302);
		// A rejected filing keeps no XML file name.
		Assert.Equal((false, true, "Segment revenue does not add up", null), (h.Approved, h.Rejected, h.Comments, h.File));
		// A rejection adds a refiling row for the same filing with IS_REFILE set to 1.
		Assert.Equal(1, Site.Query("SELECT IS_REFILE FROM ZALVITRO_REFILING_MASTER WHERE FILING_ID = 900302 AND IS_REFILE = 1").Rows.Count);
		Assert.Equal(audits + 1, Site.Audits(33));
		string mail = Site.MailSince(mark);
		Assert.Contains("To: <admin@exchange.example>", mail);
		Assert.Contains("Subject: CorpFiling Admin - Your Result has been rejected.", mail);
		Assert.Contains("To: <zoya.maker@zenith.example>", mail);
		Assert.Contains("To: <zubin.checker@zenith.example>", mail);
		// One company user's address is left out of the rejection mail.
		Assert.DoesNotContain("zeno.gone@zenith.example", mail);
		Assert.Contains("Subject: CorpFiling Admin - Rejection of result", mail);
		Assert.Contains("Segment revenue does not add up", mail);
	}
}
