/*
 * Tests the filings search page the way a user drives it: PickDate chooses dates through the
 * calendar's postbacks, buttons run the day, range, rejection, company code and company name
 * searches, and Expect compares the ids each result grid shows. Ids keeps only rows whose first
 * cell starts with this data's id prefixes, so other filings in the database do not disturb the
 * comparisons. PageTwo follows a grid's pager link. Several tests chain searches in one browser to
 * check which search and which page each grid shows afterwards, and Open always starts from a new
 * login.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>Search filings; data in tests/data/15_search.sql: Alpha files on 05/10/2026, Beta on 07/10/2026, Alpha's six rejected announcements on 20/08/2026.</summary>
public class SearchTests
{
	const string Page = "ZalvitroViewFilings/ZalvitroViewFilings.aspx";
	/// <summary>
	/// Busy has more announcements than one grid page holds, which the paging tests rely on.
	/// </summary>
	static readonly DateTime Alpha = new(2026, 10, 5), Beta = new(2026, 10, 7), Busy = new(2026, 8, 20);

	/// <summary>
	/// Every call starts a new browser and login, so no earlier search or page carries over.
	/// </summary>
	static Browser Open() => new Browser().LoginAdmin().Get(Site.Base + Page);

	/// <summary>Picks a day as a user does: opens the control's calendar, steps to the month, clicks the day.</summary>
	static void PickDate(Browser b, string control, DateTime day)
	{
		string target = control + "$ITPCalendar1$ctl02";
		// Opens the calendar before any of its day or month links exist in the page.
		b.Click(control + "$ITPCalendar1$ctl01");
		// The calendar posts a day as its count of days since the base day used here, and a month
		// as 'V' plus such a count; a day 40 days after the base posts as '40'.
		string wanted = (day - new DateTime(2000, 1, 1)).Days.ToString();
		// At most 120 month steps, about ten years either way, before the test fails.
		for (int i = 0; i < 120; i++)
		{
			// Collects the argument of every postback link of this calendar: plain numbers for
			// days, V-prefixed numbers for months.
			var args = Regex.Matches(b.Html, Regex.Escape("__doPostBack('" + target + "','") + "(V?\\d+)'").Select(m => m.Groups[1].Value).ToList();
			// As soon as the day's link is on screen it is posted and the pick is done; days of
			// neighbouring months shown in the grid count too.
			if (args.Contains(wanted)) { b.PostBack(target, wanted); return; }
			var months = args.Where(a => a[0] == 'V').ToList();
			// The first V link is the previous month, so its day plus one month is the first day
			// of the month shown. A day before that means stepping back; anything else steps
			// forward with the last V link. months[0] throws if no month links are found.
			bool back = day < new DateTime(2000, 1, 1).AddDays(int.Parse(months[0][1..])).AddMonths(1);
			b.PostBack(target, back ? months[0] : months[^1]);
		}
		Assert.Fail("no day " + day.ToShortDateString() + " in the calendar of " + control);
	}

	/// <summary>The ids (first cell) of a grid's rows of this test's filings.</summary>
	static string[] Ids(Browser b, string grid) =>
		b.Document.QuerySelectorAll("#" + grid + " tr").Select(r => r.QuerySelector("td")?.TextContent.Trim() ?? "")
			.Where(t => t.StartsWith("9007") || t.StartsWith("9020")).ToArray();

	/// <summary>
	/// Compares in order, so each grid's sort order is part of the expectation.
	/// </summary>
	static void Expect(Browser b, string grid, params int[] ids) => Assert.Equal(ids.Select(i => i.ToString()), Ids(b, grid));

	/// <summary>Follows the grid's pager link to its second page.</summary>
	static void PageTwo(Browser b, string grid)
	{
		// First throws if the grid has no link reading 2, so a single-page grid ends the test with
		// an exception.
		var page2 = b.Document.QuerySelectorAll("#" + grid + " a").First(a => a.TextContent.Trim() == "2");
		// Takes the target and argument from the link's href and posts them directly, since the
		// browser follows no script.
		var call = Regex.Match(page2.GetAttribute("href"), "__doPostBack\\('([^']*)','([^']*)'\\)");
		b.PostBack(call.Groups[1].Value, call.Groups[2].Value);
	}

	[Fact]
	public void FilingsOfADayAreListedAndPaged()
	{
		var b = Open();
		PickDate(b, "DateControl1", Alpha);
		b.Click("btnAllFilings");
		// The first page of the day's filings holds five; the sixth appears only after paging.
		Expect(b, "dgFilings", 900701, 900702, 900703, 900704, 900705);
		Expect(b, "dgannouncement", 900711);
		Expect(b, "dgcompliance", 900721);
		var row = b.Document.QuerySelectorAll("#dgFilings tr").First(r => r.TextContent.Contains("900702"));
		Assert.Contains("Search Alpha Ltd", row.TextContent);
		Assert.Contains("Rejected", row.TextContent);

		PageTwo(b, "dgFilings");
		Expect(b, "dgFilings", 900706);
		// Paging the filings grid leaves the announcement grid on the same results.
		Expect(b, "dgannouncement", 900711);

		// A day without filings, then no day at all.
		b = Open();
		PickDate(b, "DateControl1", Alpha.AddDays(1));
		b.Click("btnAllFilings");
		Assert.Equal("There is no Filing on this date.", b.Text("lbldisplay4"));
		Assert.Equal("There is no Announcement on this date.", b.Text("lbldisplay7"));
		// With no filings the grid is not rendered at all.
		Assert.Null(b.Document.GetElementById("dgFilings"));
		// Searching with no day picked shows a prompt instead of results.
		b = Open().Click("btnAllFilings");
		Assert.Equal("Please select date.", b.Text("lblDisplay1"));
	}

	[Fact]
	public void FilingsBetweenTwoDaysTakeBothWholeDays()
	{
		var b = Open();
		// The range starts the day after Alpha, so only Beta's filings match, which shows the
		// to-day is taken whole.
		PickDate(b, "DateControl2", Alpha.AddDays(1));
		PickDate(b, "DateControl3", Beta);
		b.Click("btnFrmToDt");
		Expect(b, "dgFilings", 900707, 900708);
		Expect(b, "dgannouncement", 900712);
		Expect(b, "dgcompliance", 900722);

		b = Open();
		PickDate(b, "DateControl2", Beta);
		PickDate(b, "DateControl3", Alpha);
		// A reversed range shows the order error and lists nothing.
		b.Click("btnFrmToDt");
		Assert.Equal("To date cannot be less than from date", b.Text("lbldisplay3"));
		Assert.Empty(Ids(b, "dgFilings"));
		b = Open();
		PickDate(b, "DateControl3", Beta);
		b.Click("btnFrmToDt");
		// With only a to-date set, the from-date prompt appears.
		Assert.Equal("Please select From Date", b.Text("lbldisplay2"));
	}

	[Fact]
	public void ARangeOrRejectionSearchShowsTheFirstPageOfItsAnnouncements()
	{
		// From the second page of a day's announcements to searches with one page.
		var b = Open();
		PickDate(b, "DateControl1", Busy);
		b.Click("btnAllFilings");
		// Busy's second announcement page holds only 902006.
		PageTwo(b, "dgannouncement");
		Expect(b, "dgannouncement", 902006);
		PickDate(b, "DateControl2", Alpha);
		PickDate(b, "DateControl3", Beta);
		// A range search after paging shows its own announcements from page one, not page two of
		// the day search.
		b.Click("btnFrmToDt");
		Expect(b, "dgannouncement", 900711, 900712);

		PickDate(b, "DateControl1", Busy);
		b.Click("btnAllFilings");
		PageTwo(b, "dgannouncement");
		PickDate(b, "DateControl4", Alpha);
		PickDate(b, "DateControl5", Beta);
		// The rejection search likewise starts at page one and lists only the rejected
		// announcement in the range.
		b.Click("btnRej");
		Expect(b, "dgannouncement", 900712);
	}

	[Fact]
	public void PagingAfterASearchWithoutItsDateStaysOnTheLastSearch()
	{
		// A day, then the day button with no day (the range button cleared it).
		var b = Open();
		PickDate(b, "DateControl1", Alpha);
		b.Click("btnAllFilings");
		b.Click("btnFrmToDt");
		b.Click("btnAllFilings");
		Assert.Equal("Please select date.", b.Text("lblDisplay1"));
		// Paging after the failed search still pages the last successful day search, so Alpha's
		// sixth filing shows.
		PageTwo(b, "dgFilings");
		Expect(b, "dgFilings", 900706);

		// A range, then both range buttons with no dates.
		b = Open();
		PickDate(b, "DateControl2", Alpha);
		PickDate(b, "DateControl3", Alpha);
		b.Click("btnFrmToDt");
		b.Click("btnRej");
		// The rejection button without dates fails with its own label.
		Assert.Equal("Please select From Date", b.Text("lbldisplay5"));
		b.Click("btnFrmToDt");
		Assert.Equal("Please select From Date", b.Text("lbldisplay2"));
		// Paging again follows the last range that succeeded.
		PageTwo(b, "dgFilings");
		Expect(b, "dgFilings", 900706);
	}

	[Fact]
	public void RejectionsBetweenTwoDaysLeaveOutTheRest()
	{
		var b = Open();
		PickDate(b, "DateControl4", new DateTime(2026, 10, 1));
		PickDate(b, "DateControl5", new DateTime(2026, 10, 31));
		b.Click("btnRej");
		// Only rejected items in the month appear, from both companies.
		Expect(b, "dgFilings", 900702, 900707);
		Expect(b, "dgannouncement", 900712);
		Expect(b, "dgcompliance", 900721);

		b = Open();
		PickDate(b, "DateControl4", Beta);
		b.Click("btnRej");
		// With only the from-date set, the rejection search asks for the to-date.
		Assert.Equal("Please select To Date", b.Text("lbldisplay6"));
		PickDate(b, "DateControl5", Alpha);
		b.Click("btnRej");
		// Once both dates are set but reversed, the same label shows the order error.
		Assert.Equal("To date cannot be less than from date", b.Text("lbldisplay6"));
	}

	[Fact]
	public void CompanyCodeFindsEveryKindBySymbolOrScripCode()
	{
		var b = Open();
		// Only the button's client-side validation hook is checked here; it is not run.
		Assert.Equal("return ValidateForm3();", b.Document.GetElementById("btnCompanyFilings").GetAttribute("onclick"));
		// A symbol finds every kind of the company's filing, one grid per kind.
		b.Click("btnCompanyFilings", ("txtCompanyCode", "sbeta"));
		Expect(b, "dgFilings", 900707, 900708, 900709);
		Expect(b, "dgannouncement", 900712, 900713);
		Expect(b, "dgcompliance", 900722);
		Expect(b, "dgfactsheet", 900731);
		Expect(b, "dgshareholding", 900741);
		Expect(b, "dgsast", 900751);
		Expect(b, "dginsidertrading", 900761);

		// A scrip code finds Alpha's filings the same way.
		b.Click("btnCompanyFilings", ("txtCompanyCode", "900701"));
		Expect(b, "dgFilings", 900701, 900702, 900703, 900704, 900705);
		Expect(b, "dgfactsheet", 900732);
		Expect(b, "dginsidertrading", 900762);
		// A second page of SAST filings, then a company with one.
		PageTwo(b, "dgsast");
		// Alpha's sixth SAST filing sits on page two.
		Expect(b, "dgsast", 900757);
		b.Click("btnCompanyFilings", ("txtCompanyCode", "sbeta"));
		// A new company search shows the SAST grid from page one again.
		Expect(b, "dgsast", 900751);

		b.Click("btnCompanyFilings", ("txtCompanyCode", "NOSUCH"));
		Assert.Equal("There is no Filing on this Company Code.", b.Text("lbldisplay4"));
		// Each empty grid shows its own no-results label.
		Assert.Equal("There is no Insider trading on this Company Code.", b.Text("Label5"));
	}

	[Fact]
	public void CompanyNameFindsTheCompanysFilings()
	{
		var b = Open().Click("btnCompanyName", ("txtCompanyName", "Search Beta"));
		Expect(b, "dgFilings", 900707, 900708, 900709);
		Expect(b, "dgannouncement", 900712, 900713);
		Expect(b, "dgcompliance", 900722);
		Expect(b, "dgfactsheet", 900731);
		Expect(b, "dgshareholding", 900741);
		Expect(b, "dgsast", 900751);

		// The SAST grid pages through the name search's SAST filings.
		b.Click("btnCompanyName", ("txtCompanyName", "Search Alpha"));
		// A name search pages its SAST grid the same way: five on page one, the sixth on page two.
		Expect(b, "dgsast", 900752, 900753, 900754, 900755, 900756);
		PageTwo(b, "dgsast");
		Expect(b, "dgsast", 900757);
		b.Click("btnCompanyName", ("txtCompanyName", "Search Beta"));
		Expect(b, "dgsast", 900751);

		b.Click("btnCompanyName", ("txtCompanyName", "No Such Company"));
		Assert.Equal("There is no Filing on this Company Name.", b.Text("lbldisplay4"));
		// An unknown name leaves every grid empty with its label.
		Assert.Equal("There is no SAST on this Company Name.", b.Text("Label2"));
	}
}
