/*
 * Tests the shareholding pattern review page as sh_admin. The page must show the statement and its
 * eight supporting grids with the data's figures; approval must write and move the XML file and
 * set the master flags; rejection must mail the admin and each active company user. Page builds
 * the review URL, Pattern reads the master row that the approve and reject buttons update, and
 * Attr reads trimmed XML attributes. One test adds master categories for its own run and removes
 * them in a finally block. Another approves through ApproveListTests.ApproveWithXmlFileBlocked and
 * expects no file name to be recorded.
 */
using System.Xml.Linq;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Shareholding pattern review on tests/data/13_shareholding.sql: company 900500
/// (Shareholding Test Industries Ltd), admin sh_admin, pending patterns 900501 and 900502; company
/// 902100 with patterns 902101 and 902102, copies of 900501 but for the names the tests name.
/// Figures in the data: statement rows rank * 100 + record rank, other rows category id * 10 + record rank.
/// </summary>
public class ShareholdingTests
{
	/// <summary>
	/// The id goes into the Filling_ID query parameter, and Pattern looks up the same id in
	/// FILLING_ID.
	/// </summary>
	static string Page(int id) => Site.Base + "approveFilings/ShareholdingPattern.aspx?Filling_ID=" + id;

	/// <summary>
	/// Logs in as sh_admin rather than the default admin, so the approval test can check this admin
	/// gets no mail.
	/// </summary>
	static Browser Login() => new Browser().LoginAdmin("sh_admin", "sh-pass1");

	/// <summary>
	/// Reads the master row fresh after each click; Rows[0] throws if the id has no row.
	/// </summary>
	static System.Data.DataRow Pattern(int id) =>
		Site.Query("SELECT * FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID = @id", "@id", id).Rows[0];

	/// <summary>
	/// Returns null for a missing attribute instead of throwing, so a failed assert shows null
	/// rather than an exception.
	/// </summary>
	static string Attr(XElement e, string name) => e.Attribute(name)?.Value.Trim();

	[Fact]
	public void PatternIsShownInNineSectionsAndApprovedIntoItsXmlFile()
	{
		// Without a login the page redirects to the login page.
		Assert.EndsWith("exchangeLogin/login.aspx", new Browser().Get(Page(900501)).Url.ToString());

		var b = Login().Get(Page(900501));
		// An empty lblmsg means the page loaded without an error.
		Assert.Equal("", b.Text("lblmsg"));
		Assert.Equal("Shareholding Test Industries Ltd", b.Text("lblcompName"));
		Assert.Equal("900500", b.Text("lblscripCode"));
		Assert.Equal("30 Jun 2026", b.Text("lblquarterEnded"));
		Assert.Equal("(I)(a)", b.Text("lblheadlinecode"));
		Assert.Equal("Statement showing details of locked-in shares", b.Text("lblheadline3"));
		Assert.Equal("Any Other (specify): Public, Non-institutions", b.Text("lblheadline8"));

		// The statement: titles, the second title row, then the 36 categories; (A), (B), (C) in bold.
		var statement = b.GridRows("dgShareholding");
		// Two title rows plus the 36 categories.
		Assert.Equal(38, statement.Length);
		Assert.Equal("Category code|Category of shareholder|Number of shareholders|Total number of shares|Number of shares held in dematerialized form|"
			+ "Percentage of total shareholding|Total Shareholding as a Percentage of total number of shares", statement[0]);
		Assert.Equal("|||||As a percentage of (A+B)|As a percentage of (A+B+C)", statement[1]);
		// Category (A) has rank 1, so its shareholder count is 1*100+3 = 103 and its share count
		// 104; the grand total at rank 36 gives 3603 onward. Figure 106 has no column.
		Assert.Equal("(A)|Shareholding of Promoter and Promoter Group|103|104|105|107|108", statement[2]);
		Assert.Equal("|GRAND TOTAL (A)+(B)+(C)|3603|3604|3605|3607|3608", statement[37]);
		// Only the three main category codes and names are bold.
		Assert.Equal(new[] { "(A)", "Shareholding of Promoter and Promoter Group", "(B)", "Public shareholding", "(C)", "Shares held by Custodians and against which Depository Receipts have been issued" },
			b.Document.QuerySelectorAll("#dgShareholding b").Select(e => e.TextContent));

		// The lists number their persons, not the Total.
		string persons = "Sr No|Name of the shareholder|Number of shares|Shares as a percentage of total number of shares";
		// Person rows are numbered from 1, and the Total row has a blank number.
		Assert.Equal(new[] { persons, "1|Promoter Holdings Ltd|113|114", "2|Ravi Sample|123|124", "|Total|133|134" }, b.GridRows("dgShareholding1"));
		Assert.Equal(new[] { persons, "1|Alpha Mutual Fund|213|214", "|Total|223|224" }, b.GridRows("dgshareholding2"));
		Assert.Equal("1|Promoter Holdings Ltd|313|314", b.GridRows("dgshareholding3")[1]);
		// The outstanding DR grid shows only its Total row.
		Assert.Equal(new[] { "Sr No|Type of outstanding DR|Number of outstanding DRs|Number of shares underlying outstanding DRs|Shares underlying outstanding DRs as a percentage of total number of shares",
			"|Total|413|414|415" }, b.GridRows("dgshareholding4"));
		Assert.Equal("Sr No|Name of the DR holder|Type of outstanding DR|Number of shares underlying outstanding DRs|Shares underlying outstanding DRs as a percentage of total number of shares",
			b.GridRows("dgshareholding5")[0]);
		Assert.Equal("|Total|513|514|515", b.GridRows("dgshareholding5")[1]);
		// The Any Other breakdowns under the statement's titles.
		Assert.Equal(statement[0], b.GridRows("dgshareholding6")[0]);
		// A blank record row shows as seven empty cells between the filled row and the Total.
		Assert.Equal(new[] { "|Trusts|613|614|615|617|618", "||||||", "|Total|633|634|635|637|638" }, b.GridRows("dgshareholding6").Skip(2));
		Assert.Equal(new[] { "|Total|713|714|715|717|718" }, b.GridRows("dgshareholding7").Skip(2));
		Assert.Equal(new[] { "|Clearing Members|813|814|815|817|818", "|Total|823|824|825|827|828" }, b.GridRows("dgshareholding8").Skip(2));

		long mark = Site.MailMark();
		// The mail mark taken above lets the end of the test check that approval sent no mail.
		b.Click("cmdApprove", ("txtComment", "Figures checked"));
		Assert.Equal("ShareHolding Pattern Has Been Approved.File Created Successfully", b.Text("lblmsg"));
		// The approve button is rendered disabled once the pattern is approved.
		Assert.NotNull(b.Document.QuerySelector("#cmdApprove[disabled]"));
		var row = Pattern(900501);
		Assert.True((bool)row["Approved_By_ZALVITRO"]);
		Assert.False((bool)row["REJECTED_BY_ZALVITRO"]);
		Assert.Equal("Figures checked", row["ZALVITRO_COMMENTS"]);

		// Scrip 900500 is not below 500000: Sch_900500_<ddMMyyHHmm>.xml, moved (not an empty new
		// file) from where it was written into ApprovedFiles.
		string name = (string)row["XML_FILE_NAME"];
		Assert.Matches(@"^Sch_900500_\d{10}\.xml$", name);
		Assert.False(File.Exists(Path.Combine(Site.Var, @"c:\XMLFiles\" + name)));
		var xml = XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + name)).Root;
		var ids = xml.Element("Identifiers");
		// Identifier texts are trimmed before comparing, so padding in the file is allowed.
		Assert.Equal(new[] { "590500", "SHTEST", "Shareholding Test Industries Ltd", "01-Apr-2026", "30-Jun-2026", "109", "N" },
			new[] { "ScripCode", "NSESymbol", "CompanyName", "DateBegin", "DateEnd", "QtrCode", "FileStatus" }.Select(e => ids.Element(e).Value.Trim()));

		var statementXml = xml.Element("StatementShareholdingPattern");
		var indian = statementXml.Element("ShareholdingPromoterPromoterGroup").Element("Indian");
		// A_3's total shares trace to rank 3 times 100 plus record rank 4, giving 304.
		Assert.Equal("304", Attr(indian.Element("IndividualsHinduUndividedFamily"), "TotalNumberShares"));
		Assert.Equal("A_3", Attr(indian.Element("IndividualsHinduUndividedFamily"), "Category_ID"));
		// Headline 6 has more than one row: its filled rows become AnyOtherIndian1.., the blank one is left out.
		var anyOther = indian.Element("AnyOtherIndian").Elements().ToList();
		Assert.Equal(new[] { "AnyOtherIndian1|Trusts|614", "AnyOtherIndian2|Total|634" },
			anyOther.Select(e => e.Name + "|" + Attr(e, "Label") + "|" + Attr(e, "TotalNumberShares")));
		// The foreign Any Other group has no filled rows, so nothing is written under it.
		Assert.Empty(statementXml.Descendants("AnyOtherForeign").Elements());
		Assert.Equal(new[] { "AnyOtherNonInstitutions1|Clearing Members", "AnyOtherNonInstitutions2|Total" },
			statementXml.Descendants("AnyOtherNonInstitutions").Elements().Select(e => e.Name + "|" + Attr(e, "Label")));
		var grand = statementXml.Element("GrandTotalABC");
		// The grand total carries the same figures as the page's last statement row, as
		// attributes.
		Assert.Equal(new[] { "GRAND TOTAL (A)+(B)+(C)", "3603", "3604", "3607", "3608" },
			new[] { "Label", "NumberShareholders", "TotalNumberShares", "TotalShareholdingPercentageTotalNumberSharesPercentagAB", "TotalShareholdingPercentageTotalNumberSharesPercentagABC" }.Select(a => Attr(grand, a)));

		// The XML keeps the Total row with a blank SrNo, as the page does.
		Assert.Equal(new[] { "1|Promoter Holdings Ltd|113", "2|Ravi Sample|123", "|Total|133" },
			xml.Element("StatementShowingShareHoldingPersonsCategoryPromoterPromoterGroup").Elements("DetailsPersonPromoter")
				.Select(e => Attr(e, "SrNo") + "|" + Attr(e, "NameShareholder") + "|" + Attr(e, "NumberShares")));
		Assert.Equal("Alpha Mutual Fund", Attr(xml.Element("StatementShowingShareholdingPersonsPublicHoldingMoreOnePercent").Element("DetailsPersonPublic"), "NameShareholder"));
		// The depository receipts element has no children, even though the page shows a DR Total
		// row.
		Assert.Empty(xml.Element("StatementShowingDetailsDepositoryReciepts").Elements());

		// Approval mails neither the company's users nor the admin.
		string mail = Site.MailSince(mark);
		Assert.DoesNotContain("sh900500.example", mail);
		Assert.DoesNotContain("sh_admin@exchange.example", mail);
	}

	/// <summary>Pattern 902101 files its own names for A_7 and A_12; master categories named "-" take them in turn.</summary>
	[Fact]
	public void StatementShowsTheFilingsOwnCategoryNames()
	{
		// Two extra master categories named '-' under A_0, ranked 37 and 38, after the 36 existing
		// ones.
		Site.Execute("INSERT INTO SH_MAIN_CATEGORY_MASTER (Category_ID, Category_Name, Category_Under, Code, Rank, Headline_Id, Comments) VALUES " +
			"('A_90211', '-', 'A_0', '', 37, 1, ''), ('A_90212', '-', 'A_0', '', 38, 1, '')");
		// The finally removes them even when an assert fails, so other tests still see the
		// 36-category statement.
		try
		{
			var b = Login().Get(Page(902101));
			Assert.Equal("", b.Text("lblmsg"));
			var statement = b.GridRows("dgShareholding");
			// A_7, rank 7 with figures from 703, shows the filing's own name instead of the master
			// name.
			Assert.Contains("(e)|Family Trusts|703|704|705|707|708", statement);
			Assert.Contains("(c)|Overseas Holdings|1203|1204|1205|1207|1208", statement);
			// The two '-' categories come after the 38 rows and take the filed names in turn,
			// A_7's then A_12's, with no figures.
			Assert.Equal(new[] { "|Family Trusts|||||", "|Overseas Holdings|||||" }, statement.Skip(38));
		}
		finally { Site.Execute("DELETE FROM SH_MAIN_CATEGORY_MASTER WHERE Category_ID IN ('A_90211', 'A_90212')"); }
	}

	/// <summary>Pattern 902101 names a promoter D'Souza &amp; Sons.</summary>
	[Fact]
	public void NameWithAnApostropheAndAnAmpersandReachesTheXmlFileAsFiled()
	{
		var b = Login().Get(Page(902101));
		// The name is shown as filed, apostrophe and ampersand unencoded in the cell text.
		Assert.Equal("1|D'Souza & Sons|113|114", b.GridRows("dgShareholding1")[1]);
		b.Click("cmdApprove", ("txtComment", ""));
		Assert.Equal("ShareHolding Pattern Has Been Approved.File Created Successfully", b.Text("lblmsg"));
		var xml = XDocument.Load(Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + (string)Pattern(902101)["XML_FILE_NAME"])).Root;
		// Read back through XDocument, so the file must escape the ampersand, and the parsed value
		// must equal the filed text.
		Assert.Equal("D'Souza & Sons", Attr(xml.Element("StatementShowingShareHoldingPersonsCategoryPromoterPromoterGroup").Element("DetailsPersonPromoter"), "NameShareholder"));
	}

	/// <summary>Pattern 902102, approved while its file cannot be written.</summary>
	[Fact]
	public void PatternWhoseFileCannotBeWrittenShowsTheErrorAndRecordsNoFile()
	{
		var b = Login().Get(Page(902102));
		ApproveListTests.ApproveWithXmlFileBlocked(b, "Sch_902100_");
		// The page shows the failure in lblmsg with the file name prefix.
		Assert.Contains("Sch_902100_", b.Text("lblmsg"));
		// No file name is stored when the write fails; the column stays DBNull.
		Assert.True(Pattern(902102)["XML_FILE_NAME"] is DBNull);
	}

	[Fact]
	public void RejectionMailsTheAdminAndTheRejectionToEachActiveUser()
	{
		var b = Login().Get(Page(900502));
		long mark = Site.MailMark();
		b.Click("cmdReject", ("txtComment", "Totals do not add up"));
		Assert.Equal("ShareHolding Pattern Has Been Rejected", b.Text("lblmsg"));
		// The reject button is rendered disabled once the pattern is rejected.
		Assert.NotNull(b.Document.QuerySelector("#cmdReject[disabled]"));
		var row = Pattern(900502);
		Assert.False((bool)row["Approved_By_ZALVITRO"]);
		Assert.True((bool)row["REJECTED_BY_ZALVITRO"]);
		Assert.Equal("Totals do not add up", row["ZALVITRO_COMMENTS"]);
		// A rejection stores no file name.
		Assert.True(row["XML_FILE_NAME"] is DBNull);

		// The mail log is split on the separator between messages, so each piece is one mail.
		var mails = Site.MailSince(mark).Split("MESSAGE FOLLOWS");
		// Exactly one mail goes to the admin, under the approve-filing subject even for a
		// rejection.
		string admin = Assert.Single(mails, m => m.Contains("To: <sh_admin@exchange.example>"));
		Assert.Contains("Subject: CorpFiling Admin - Approve Filing.", admin);
		Assert.Contains("Following Shareholding Pattern has been rejected", admin);
		Assert.Contains("Company Name : Shareholding Test Industries Ltd", admin);
		foreach (string user in new[] { "Maya Maker", "Carl Checker" })
		{
			// Each user's address is the lower-cased first name at the company's mail domain, and
			// exactly one mail must reach each user.
			string mail = Assert.Single(mails, m => m.Contains("To: <" + user.Split(' ')[0].ToLowerInvariant() + "@sh900500.example>"));
			Assert.Contains("Subject: CorpFiling Admin - Rejection of Shareholding Pattern", mail);
			Assert.Contains("Dear " + user, mail);
			Assert.Contains("has been rejected by Exchange Administrator", mail);
			Assert.Contains("Reason for rejection :Totals do not add up", mail);
		}
		// The inactive user gets no mail, and a rejection sends no verification mail.
		Assert.DoesNotContain(mails, m => m.Contains("fred@sh900500.example") || m.Contains("Verification of Shareholding Pattern"));
	}
}
