/*
 * Drives the admin review pages for company factsheets, quarterly compliance reports and insider
 * trading forms through a logged-in Browser. Each kind is checked for what its page shows, then
 * one filing is approved and another rejected. An approval is checked three ways: by the page's
 * alert or label, by the flags Site.Flags reads back, and by the XML file that ApprovedFile takes
 * from its final folder. A rejection first takes a mail mark, so that Site.MailSince returns only
 * that click's mails for AssertRejectionMails to inspect. The blocked-file tests approve through
 * ApproveListTests.ApproveWithXmlFileBlocked and then expect no file name to be recorded.
 */
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Reviews of a company factsheet, a compliance report and an insider trading filing:
/// the pending filings of company 900400 (scrip code 532400) in tests/data/12_reviews.sql,
/// one approved and one rejected of each kind.
/// </summary>
public class ReviewTests
{
	/// <summary>
	/// The company name as the review pages show it in errLabel and as the approved XML files carry
	/// it under Identifiers.
	/// </summary>
	const string Company = "Review Harbour & Sons Ltd";

	/// <summary>The approved file as the site leaves it: written as c:\XMLFiles\name in var/, then moved to
	/// c:\XMLFiles\ApprovedFiles\name.</summary>
	static string ApprovedFile(string name)
	{
		string path = Path.Combine(Site.Var, @"c:\XMLFiles\ApprovedFiles\" + name);
		// A missing approved file fails here, with the file name in the message, before any XML
		// parsing is tried.
		Assert.True(File.Exists(path), "no approved file " + name);
		// The same name must be gone from the folder it was written to, so a copy that leaves the
		// original behind fails even when the approved file is right.
		Assert.False(File.Exists(Path.Combine(Site.Var, @"c:\XMLFiles\" + name)), "the written file was left behind: " + name);
		// Returns raw text rather than a parsed document, so callers can either parse it or match
		// exact substrings such as CDATA sections.
		return File.ReadAllText(path);
	}

	/// <summary>
	/// Turns every tr of the grid into its trimmed td texts, header row included, so rows[0] is the
	/// header. A row without td cells becomes an empty array, and callers that index r[1] rely on
	/// every row having at least two cells.
	/// </summary>
	static List<string[]> Rows(Browser b, string grid) =>
		b.Document.GetElementById(grid).QuerySelectorAll("tr").Select(tr => tr.QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToArray()).ToList();

	/// <summary>The admin and every active user of the company are mailed, the inactive user is not.</summary>
	static void AssertRejectionMails(string mail, string toAdmin, string subject, string comment)
	{
		// The mail text is the whole log slice since the caller's mark, so these checks cover
		// every message one rejection sent, not one message at a time.
		Assert.Contains("To: <admin@exchange.example>", mail);
		Assert.Contains(toAdmin, mail);
		Assert.Contains("To: <rev_maker@harbour.example>", mail);
		Assert.Contains("To: <rev_checker@harbour.example>", mail);
		// Checked as a bare address rather than a To line, so the inactive user must not appear
		// anywhere in the slice.
		Assert.DoesNotContain("rev_gone@harbour.example", mail);
		Assert.Contains(subject, mail);
		Assert.Contains(comment, mail);
	}

	[Fact]
	public void FactsheetShowsItemsAndDirectorsThenIsApprovedAndRejected()
	{
		// Filing 900410 is the factsheet to approve; 900411 below is the one to reject.
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/CompanyFactsheet.aspx?Filingid=900410");
		// errLabel holds the company name here, not an error.
		Assert.Equal(Company, b.Text("errLabel"));
		var rows = Rows(b, "dgCompanyFactsheet");
		// The second heading is blank, so the item labels sit under an empty header cell.
		Assert.Equal(new[] { "Sr.No", "", "Details", "Other Information" }, rows[0]);
		Assert.Equal(new[] { "1", "Company Identification Number (CIN)", "L99999MH2001PLC900400", "" }, rows[1]);
		// ISIN is matched anywhere in the grid, so only CIN's place as item 1 is pinned by
		// position.
		Assert.Contains(rows, r => r[1] == "ISIN No." && r[2] == "INE900400011");
		// headings in bold (cells not encoded); the directors under the Name / Category / DIN row
		Assert.Contains("<b>Registered Address of the Company</b>", b.Document.GetElementById("dgCompanyFactsheet").InnerHtml);
		// FindIndex returns -1 if the directors heading is missing, which makes rows[head] throw
		// instead of failing an assert.
		int head = rows.FindIndex(r => r[1] == "Name of the Director");
		Assert.Equal(new[] { "", "Name of the Director", "Category", "DIN" }, rows[head]);
		// The directors follow directly under the heading row in filing order, each with a blank
		// first cell.
		Assert.Equal(new[] { "", "Meera Iyer", "Independent", "09004001" }, rows[head + 1]);
		Assert.Equal(new[] { "", "Karan Shah", "Promoter", "09004002" }, rows[head + 2]);

		// Click posts the form with txtComment filled; the same comment has to come back in the
		// flags read below.
		b.Click("cmdApprove", ("txtComment", "Factsheet complete"));
		Assert.Contains("Company Factsheet Added.File Created Successfully", b.Alerts);
		// Site.Flags reads the flags of the row whose FILING_ID is 900410 in the factsheet table;
		// File is the XML file name the approval recorded.
		var h = Site.Flags("ZALVITRO_COMPANY_FACTSHEET_TEST", "FILING_ID", 900410);
		Assert.Equal((true, false, "Factsheet complete"), (h.Approved, h.Rejected, h.Comments));
		// Cfs_, then company id 900400, then ten digits, anchored at both ends, so no folder or
		// other prefix may be stored with the name.
		Assert.Matches(@"^Cfs_900400_\d{10}\.xml$", h.File);
		var xml = XDocument.Parse(ApprovedFile(h.File)).Root;
		var ids = xml.Element("Identifiers");
		// The three identifiers are compared as one tuple, so a mismatch reports all three values
		// together.
		Assert.Equal(("532400", "REVHARB", Company), (ids.Element("ScripCode").Value, ids.Element("NSESymbol").Value, ids.Element("CompanyName").Value));
		Assert.Equal("L99999MH2001PLC900400", ids.Element("CompanyIdentificationNumber").Value);
		var items = xml.Element("Particulars");
		Assert.Equal("12 Quay Street", items.Element("RegistredAddressOfTheCompany").Element("AddressLine1").Value);
		Assert.Equal("Mumbai", items.Element("RegistredAddressOfTheCompany").Element("City").Value);
		Assert.Equal("Arjun Rao", items.Element("DetailsOfChairman").Element("ChairmanName").Value);
		Assert.Equal("INE900400011", items.Element("ISINNo").Value);
		Assert.Equal("investors@harbour.example", items.Element("DesignatedEMailAddressAsPerClause47C").Value);
		// Each Director's child values are joined with '|' in document order, so the children must
		// run name, category, DIN, and the directors must keep the page's order.
		Assert.Equal(new[] { "Meera Iyer|Independent|09004001", "Karan Shah|Promoter|09004002" },
			items.Element("DetailsOfDirectors").Elements("Director").Select(d => string.Join("|", d.Elements().Select(e => e.Value))));

		// The mark is taken after the approval, so MailSince returns the rejection's mails and
		// none sent before.
		long mark = Site.MailMark();
		b.Get(Site.Base + "ApproveList/CompanyFactsheet.aspx?Filingid=900411").Click("cmdReject", ("txtComment", "DIN of a director is wrong"));
		Assert.Contains("Company Factsheet Has Been Rejected", b.Alerts);
		h = Site.Flags("ZALVITRO_COMPANY_FACTSHEET_TEST", "FILING_ID", 900411);
		// A rejected filing records no file name; its comment is checked through the mails
		// instead.
		Assert.Equal((false, true, null), (h.Approved, h.Rejected, h.File));
		AssertRejectionMails(Site.MailSince(mark), "Following Company Factsheet has been rejected", "CorpFilinf Admin - Rejection of Company Factsheet", "DIN of a director is wrong");
	}

	/// <summary>Factsheet 901810 of a company listed by symbol only (R&amp;H), its values stored last item first,
	/// one of its two directors inactive.</summary>
	[Fact]
	public void FactsheetOfASymbolOnlyCompanyIsShownAndApprovedItemByItem()
	{
		// This company has no scrip code, so the checks below cover the empty ScripCode path.
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/CompanyFactsheet.aspx?Filingid=901810");
		var rows = Rows(b, "dgCompanyFactsheet");
		// Item 1 is still CIN even though the values are stored last item first, so the display
		// follows item order, not storage order.
		Assert.Equal(new[] { "1", "Company Identification Number (CIN)", "L17110MH1990PLC901801", "" }, rows[1]);
		int head = rows.FindIndex(r => r[1] == "Name of the Director");
		Assert.Equal(new[] { "", "Asha Kulkarni", "Independent", "09018001" }, rows[head + 1]);
		// The inactive director is left off the page.
		Assert.DoesNotContain(rows, r => r[1] == "Dev Retired");

		// An empty comment is accepted, and the approval still reports success.
		b.Click("cmdApprove", ("txtComment", ""));
		Assert.Contains("Company Factsheet Added.File Created Successfully", b.Alerts);
		var xml = XDocument.Parse(ApprovedFile(Site.Flags("ZALVITRO_COMPANY_FACTSHEET_TEST", "FILING_ID", 901810).File)).Root;
		var ids = xml.Element("Identifiers");
		// ScripCode is present but empty. The ampersand in the symbol survives XDocument.Parse,
		// which throws on a bare '&', so the file must escape it or carry it in CDATA.
		Assert.Equal(("", "R&H", "L17110MH1990PLC901801"), (ids.Element("ScripCode").Value, ids.Element("NSESymbol").Value, ids.Element("CompanyIdentificationNumber").Value));
		Assert.Equal("4 Mill Road", xml.Element("Particulars").Element("RegistredAddressOfTheCompany").Element("AddressLine1").Value);
		// Only the active director reaches the file, as on the page.
		Assert.Equal(new[] { "Asha Kulkarni|Independent|09018001" },
			xml.Element("Particulars").Element("DetailsOfDirectors").Elements("Director").Select(d => string.Join("|", d.Elements().Select(e => e.Value))));
	}

	[Fact]
	public void FactsheetWhoseFileCannotBeWrittenIsNotReportedAsCreated()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + "ApproveList/CompanyFactsheet.aspx?Filingid=901811");
		// After this call the alert must name the Cfs_901801_ prefix and must not claim success.
		ApproveListTests.ApproveWithXmlFileBlocked(b, "Cfs_901801_");
		Assert.DoesNotContain("Created Successfully", b.Alerts);
		Assert.Contains("Cfs_901801_", b.Alerts);
		// When the write fails, no file name is recorded for the filing.
		Assert.Null(Site.Flags("ZALVITRO_COMPANY_FACTSHEET_TEST", "FILING_ID", 901811).File);
	}

	[Fact]
	public void ComplianceReportShowsAnswersThenIsApprovedAndRejected()
	{
		// Compliance reports are addressed by Compliance_ID rather than Filingid.
		var b = new Browser().LoginAdmin().Get(Site.Base + "approveFilings/ComplianceReport.aspx?Compliance_ID=900420");
		Assert.Equal(Company, b.Text("errLabel"));
		var rows = Rows(b, "dgComplianceReport");
		// The header shows the grid's raw column names, the lower-case answer columns included.
		Assert.Equal(new[] { "ITEM_ID", "DESCRIPTION", "IS_HEADING", "MANDATORY", "CLAUSE", "compl_yes_no", "remarks" }, rows[0]);
		// Flag columns render as bool text: not a heading, mandatory, answered False, with its
		// remark.
		Assert.Contains(new[] { "3", "Non-executive Directors compensation and disclosures", "False", "True", "49 (IB)", "False", "Sitting fees only" }, rows);
		Assert.Contains(new[] { "2", "Composition of Board", "False", "True", "49 (IA)", "True", "" }, rows);
		// Items added since the data loaded (no XBRL tag) are answered, item 8 is not: the file leaves out
		// the items it cannot name and the one the report does not answer.
		Site.Execute("INSERT INTO ZALVITRO_900400_QTRLY_COMPL (compl_id, item_id, compl_yes_no, remarks) SELECT 900420, ITEM_ID, 'NA', '' " +
			"FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER WHERE IS_ACTIVE = 1 AND ITEM_ID NOT IN (SELECT item_id FROM ZALVITRO_900400_QTRLY_COMPL WHERE compl_id = 900420)");
		Site.Execute("DELETE FROM ZALVITRO_900400_QTRLY_COMPL WHERE compl_id = 900420 AND item_id = 8");

		b.Click("cmdApprove", ("txtComment", "Report in order"));
		Assert.Contains("Compliance Report Added.File Created Successfully.", b.Alerts);
		// lblmsg stays empty on success; on a failed write the file name appears there, as the
		// blocked-file test shows.
		Assert.Equal("", b.Text("lblmsg"));
		var h = Site.Flags("ZALVITRO_QTRLY_COMPLIANCE_MASTER", "COMPLIANCE_ID", 900420);
		Assert.Equal((true, false, "Report in order"), (h.Approved, h.Rejected, h.Comments));
		// The same shape as the factsheet file name, with a Cmr_ prefix.
		Assert.Matches(@"^Cmr_900400_\d{10}\.xml$", h.File);
		string xml = ApprovedFile(h.File);
		// Only the names of Particulars' children are taken, so presence and absence can be
		// checked without depending on element order.
		var items = XDocument.Parse(xml).Root.Element("Particulars").Elements().Select(e => e.Name.LocalName).ToList();
		Assert.Contains("CodeOfConduct", items);
		Assert.DoesNotContain("MeetingOfAuditCommittee", items);
		// Matched as raw text: the three identifiers must be adjacent with no whitespace between
		// them, and the name must sit in CDATA.
		Assert.Contains("<ScripCode>532400</ScripCode><NSESymbol>REVHARB</NSESymbol><CompanyName><![CDATA[" + Company + "]]></CompanyName>", xml);
		Assert.Contains("<QuarterEnd>09/30/2026 00:00:00</QuarterEnd>", xml);
		// Exact text, the leading space and the space before the closing tag included. Item 3's
		// False answer is written as No, and the True answer below as Yes.
		Assert.Contains(" <NonExecutiveDirectorsCompensation><Label><![CDATA[Non-executive Directors compensation and disclosures]]></Label>" +
			"<ClauseOfListingAgreement><![CDATA[49 (IB)]]></ClauseOfListingAgreement><ComplianceStatus><![CDATA[No]]></ComplianceStatus>" +
			"<Remarks><![CDATA[Sitting fees only]]></Remarks><ItemID><![CDATA[3]]></ItemID> </NonExecutiveDirectorsCompensation>", xml);
		Assert.Contains("<CompositionOfBoard><Label><![CDATA[Composition of Board]]></Label><ClauseOfListingAgreement><![CDATA[49 (IA)]]>" +
			"</ClauseOfListingAgreement><ComplianceStatus><![CDATA[Yes]]></ComplianceStatus>", xml);

		long mark = Site.MailMark();
		b.Get(Site.Base + "approveFilings/ComplianceReport.aspx?Compliance_ID=900421").Click("cmdReject", ("txtComment", "Clause 49 IB unexplained"));
		Assert.Contains("Compliance Report Has Been Rejected", b.Alerts);
		h = Site.Flags("ZALVITRO_QTRLY_COMPLIANCE_MASTER", "COMPLIANCE_ID", 900421);
		// The whole flags tuple is compared: not approved, rejected, the comment kept, and no file
		// name.
		Assert.Equal((false, true, "Clause 49 IB unexplained", null), h);
		AssertRejectionMails(Site.MailSince(mark), "Following Compliance Report has been rejected", "CorpFiling Admin - Rejection of Compliance Report", "Clause 49 IB unexplained");
	}

	[Fact]
	public void InsiderTradingShowsTheFormThenIsApprovedAndRejected()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + "approveFilings/InsiderTrading.aspx?FILING_ID=900430");
		// The form name and regulation come from labels, not from the grid.
		Assert.Equal(("Form A", "Regulation 13(1) and (6)"), (b.Text("lbl_formName"), b.Text("lbl_formRegulations")));
		var rows = Rows(b, "dgIT");
		Assert.Equal(new[] { "Name and address of the shareholder", "Shareholding prior to acquisition", "Number and % of shares acquired",
			"Date of receipt of allotment advice or acquisition of shares", "Date of intimation to company", "Mode of acquisition",
			"Shareholding subsequent to acquisition(in %)" }, rows[0]);
		// The second row numbers the seven columns, and the markup check below expects those
		// numbers in bold.
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, rows[1]);
		Assert.Contains("<b>7</b>", b.Document.GetElementById("dgIT").InnerHtml);
		// Shareholder rows keep filing order, with holdings as two-decimal text and acquisitions
		// as a count with its percentage.
		Assert.Equal(new[] { "Nila Traders, Pune", "4.10", "120000 (1.20%)", "01-Nov-2026", "03-Nov-2026", "Market purchase", "5.30" }, rows[2]);
		Assert.Equal(new[] { "Ravi Menon, Kochi", "4.90", "15000 (0.15%)", "02-Nov-2026", "04-Nov-2026", "Off market", "5.05" }, rows[3]);
		// Exactly the header, the numbering row and the two shareholders; there is no total row.
		Assert.Equal(4, rows.Count);

		b.Click("cmdApprove", ("txtComment", "Disclosure in time"));
		// Insider trading reports its result in lblmessage, where the factsheet and compliance
		// pages use an alert.
		Assert.Equal("Insider Trading Form A Has Been Approved.File Created Successfully", b.Text("lblmessage"));
		var h = Site.Flags("ITF_FILING_MASTER", "FILING_ID", 900430);
		Assert.Equal((true, false, "Disclosure in time"), (h.Approved, h.Rejected, h.Comments));
		// The same name shape again, with an IT_ prefix.
		Assert.Matches(@"^IT_900400_\d{10}\.xml$", h.File);
		var xml = XDocument.Parse(ApprovedFile(h.File)).Root;
		// Only CompanyName is trimmed, so padding around it in the file is allowed; the other
		// identifiers must match exactly.
		Assert.Equal(("532400", "REVHARB", Company, "Form A"), (xml.Element("Identifiers").Element("ScripCode").Value,
			xml.Element("Identifiers").Element("NSESymbol").Value, xml.Element("Identifiers").Element("CompanyName").Value.Trim(),
			xml.Element("Identifiers").Element("FormName").Value));
		// One Particular per shareholder in grid order, so index 1 is the second shareholder row.
		var particulars = xml.Element("Particulars").Elements("Particular").ToList();
		Assert.Equal(2, particulars.Count);
		Assert.Equal("Ravi Menon, Kochi", particulars[1].Element("NameAndAddressOfTheShareholder").Value);
		Assert.Equal("15000 (0.15%)", particulars[1].Element("NumberAndPercentOfSharesAcquired").Value);
		Assert.Equal("5.05", particulars[1].Element("ShareholdingSubsequentToAcquisitioninpercentage").Value);

		long mark = Site.MailMark();
		b.Get(Site.Base + "approveFilings/InsiderTrading.aspx?FILING_ID=900431").Click("cmdReject", ("txtComment", "Dates do not match"));
		// The rejection message also goes to lblmessage and is compared as exact text.
		Assert.Equal("Insider Trading  Form A Has Been Rejected.", b.Text("lblmessage"));
		h = Site.Flags("ITF_FILING_MASTER", "FILING_ID", 900431);
		Assert.Equal((false, true, "Dates do not match", null), h);
		AssertRejectionMails(Site.MailSince(mark), "Following Insider Trading Form A  has been rejected", "CorpFiling Admin - Rejection of Insider Trading Form A", "Dates do not match");
	}

	/// <summary>Compliance report 902120 and insider trading 902130 of company 902110, approved while their files cannot be written.</summary>
	[Fact]
	public void ApprovalWhoseFileCannotBeWrittenShowsTheError()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + "approveFilings/ComplianceReport.aspx?Compliance_ID=902120");
		ApproveListTests.ApproveWithXmlFileBlocked(b, "Cmr_902110_");
		Assert.DoesNotContain("File Created Successfully", b.Alerts);
		// The compliance page shows the failure in lblmsg, with the file name prefix.
		Assert.Contains("Cmr_902110_", b.Text("lblmsg"));
		Assert.Null(Site.Flags("ZALVITRO_QTRLY_COMPLIANCE_MASTER", "COMPLIANCE_ID", 902120).File);

		// The same browser and session go on to the insider trading form.
		b.Get(Site.Base + "approveFilings/InsiderTrading.aspx?FILING_ID=902130");
		ApproveListTests.ApproveWithXmlFileBlocked(b, "IT_902110_");
		Assert.DoesNotContain("File Created Successfully", b.Text("lblmessage"));
		Assert.Contains("IT_902110_", b.Text("lblmessage"));
		Assert.Null(Site.Flags("ITF_FILING_MASTER", "FILING_ID", 902130).File);
	}

	[Fact]
	public void ReviewPagesSendAVisitorWithoutSessionToTheLogin()
	{
		// Each page is requested by a fresh Browser with no login; the final URL after redirects
		// must be the login page.
		foreach (var page in new[] { "ApproveList/CompanyFactsheet.aspx?Filingid=900410", "approveFilings/ComplianceReport.aspx?Compliance_ID=900420",
			"approveFilings/InsiderTrading.aspx?FILING_ID=900430" })
			Assert.EndsWith("/exchangeLogin/login.aspx", new Browser().Get(Site.Base + page).Url.AbsolutePath);

		// A signed-in browser without the token cookie is sent to the login too.
		var b = new Browser().LoginAdmin();
		// Expiring the cookie in the browser's container stops it from being sent, while the
		// login's other cookies stay.
		b.Cookies.GetCookies(new Uri(Site.Base))["testvalue"].Expired = true;
		Assert.EndsWith("/exchangeLogin/login.aspx", b.Get(Site.Base + "approveFilings/InsiderTrading.aspx?FILING_ID=900430").Url.AbsolutePath);
	}
}
