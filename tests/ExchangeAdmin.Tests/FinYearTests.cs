/*
 * Tests two admin pages through a scripted browser logged in as admin, checking both the rendered
 * page and the database rows or files each action leaves behind. The financial-year tests pick a
 * company from the dropdown by postback, then read labels and text boxes or submit four dates and
 * compare the stored RESULT_QUATER_MASTER rows. The distribution test first sets up files on disk,
 * then ticks every listed test row and checks which files moved and which upload flags changed.
 * Each test opens its own logged-in browser and relies only on the seeded rows.
 */
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>Financial years and failed distribution files; data in tests/data/16_finyear.sql.</summary>
public class FinYearTests
{
	const string Page = "UpdateFinancialYear/UpdateFinYear.aspx";

	/// <summary>
	/// Returns null when no element has the id; the value attribute read is the one in the served
	/// HTML.
	/// </summary>
	static string Value(Browser b, string id) => b.Document.GetElementById(id)?.GetAttribute("value");

	/// <summary>
	/// Counts the financial-year rows stored for one scrip, so a test can see whether a submit
	/// wrote anything.
	/// </summary>
	static int Rows(int scrip) => Convert.ToInt32(Site.Scalar("SELECT COUNT(*) FROM RESULT_QUATER_MASTER WHERE RST_SCRIP_ID = @s", "@s", scrip));

	[Fact]
	public void FinancialYearsAreShownProposedAndSaved()
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + Page);
		// The seeded company must be offered in the dropdown before it can be chosen by postback.
		Assert.NotNull(b.Document.QuerySelector("#companyDet_ddl option[value='900801']"));

		// A company with saved years: the latest save shown, the next years proposed.
		b.PostBack("companyDet_ddl", "", ("companyDet_ddl", "900801"));
		// The labels show the saved years, while the boxes below propose each year one year later:
		// 2022–23 and 2023–24 in the labels become 2023–24 and 2024–25 in the boxes.
		Assert.Equal("01/04/2022 To 31/03/2023", b.Text("preFinYear_lbl"));
		Assert.Equal("01/04/2023 To 31/03/2024", b.Text("currFinYear_lbl"));
		Assert.Equal("01/04/2023", Value(b, "preFinStartDt_txt"));
		Assert.Equal("31/03/2024", Value(b, "preFinEndDt_txt"));
		// The proposed current start is expected without leading zeros, unlike the other three
		// boxes, and the assertion pins that exact text.
		Assert.Equal("1/4/2024", Value(b, "currFinStartDt_txt"));
		Assert.Equal("31/03/2025", Value(b, "currFinEndDt_txt"));
		Assert.Null(b.Document.GetElementById("NA_pnl"));

		// A company without: its panel; then its years saved.
		b.PostBack("companyDet_ddl", "", ("companyDet_ddl", "900802"));
		Assert.NotNull(b.Document.GetElementById("NA_pnl"));
		Assert.Null(b.Document.GetElementById("finPanel_pnl"));
		// The box may be missing or have no value attribute, so null is folded to an empty string
		// before comparing.
		Assert.Equal("", Value(b, "preFinStartDt_txt") ?? "");
		b.Click("submit_btn", ("preFinStartDt_txt", "01/04/2023"), ("preFinEndDt_txt", "31/03/2024"),
			("currFinStartDt_txt", "01/04/2024"), ("currFinEndDt_txt", "31/03/2025"));
		// The alert text holds an apostrophe; Regex.Unescape turns backslash escapes back into
		// plain characters so the message compares literally.
		Assert.Equal("Company's Previous And Current Financial Year Added Successfully", System.Text.RegularExpressions.Regex.Unescape(b.Alerts));
		Assert.Equal("01/04/2023 To 31/03/2024", b.Text("preFinYear_lbl"));
		Assert.Equal("01/04/2024 To 31/03/2025", b.Text("currFinYear_lbl"));
		Assert.Null(b.Document.GetElementById("input_pnl"));
		var rows = Site.Query("SELECT RST_QUATER_SYMBOL, RST_FROM_DT, RST_TO_DT, RST_CREATED_BY, RST_CREATED_DT FROM RESULT_QUATER_MASTER WHERE RST_SCRIP_ID = 900802 ORDER BY RST_FROM_DT").Rows;
		Assert.Equal(2, rows.Count);
		// The first saved year is tagged FYNEW and its creator stored as "1".
		Assert.Equal(("FYNEW", new DateTime(2023, 4, 1), new DateTime(2024, 3, 31), "1"), ((string)rows[0][0], (DateTime)rows[0][1], (DateTime)rows[0][2], (string)rows[0][3]));
		Assert.Equal((new DateTime(2024, 4, 1), new DateTime(2025, 3, 31)), ((DateTime)rows[1][1], (DateTime)rows[1][2]));
		// Both rows carry the same creation time, showing they were written by one save.
		Assert.Equal(rows[0][4], rows[1][4]);

		// Reset leaves for the entry page, which goes on to the menu.
		b.Get(Site.Base + Page).Click("reset_btn");
		Assert.EndsWith("/home/index.aspx", b.Url.AbsolutePath);
	}

	/// <summary>
	/// Each case blanks or misorders one date and expects the alert for that rule.
	/// </summary>
	[Theory]
	[InlineData("", "31/03/2024", "01/04/2024", "31/03/2025", "Start Date of Previous Financial Year cannot be blank")]
	[InlineData("01/04/2023", "31/03/2024", "01/04/2024", "", "End Date of Current Financial Year cannot be blank")]
	[InlineData("01/04/2023", "31/03/2023", "01/04/2024", "31/03/2025", "End Date of Previous Financial Year should not be less than Start Date of Previous Financial Year")]
	[InlineData("01/04/2023", "31/03/2024", "01/04/2024", "01/04/2024", "Start Date of Current Financial Year And End Date of Current Financial Year cannot be same")]
	[InlineData("01/04/2023", "31/03/2024", "31/03/2024", "31/03/2025", "Start Date of Current Financial Year should be greater than End Date of Previous Financial Year")]
	public void BadYearsAreRefused(string ps, string pe, string cs, string ce, string message)
	{
		var b = new Browser().LoginAdmin().Get(Site.Base + Page);
		b.PostBack("companyDet_ddl", "", ("companyDet_ddl", "900801"));
		b.Click("submit_btn", ("preFinStartDt_txt", ps), ("preFinEndDt_txt", pe), ("currFinStartDt_txt", cs), ("currFinEndDt_txt", ce));
		Assert.Equal(message, b.Alerts);
		// The refused submit adds nothing: the company keeps its four seeded rows.
		Assert.Equal(4, Rows(900801));
	}

	[Fact]
	public void FailedFilesAreMovedBackForDistribution()
	{
		// Var builds every path the page touches from Site.Var, so the test never uses the real
		// drive letters.
		string Var(string name) => Path.Combine(Site.Var, name);
		foreach (var (file, dest) in new[] { ("Rst_900811_resend.xml", "zalvitro"), ("Ann_900812_resend.xml", "nse") })
		{
			// Each listed file is placed among the problem files and removed from its destination,
			// so only the save can make it appear there.
			File.WriteAllText(Var(@"E:\problemfiles\" + file), "<filing/>");
			File.Delete(Var(@"E:\Filestodistribute\xmlfiles\" + dest + @"\" + file));
		}
		// This file is listed in the database but kept absent from disk, to show what the save
		// does when a file cannot be moved.
		File.Delete(Var(@"E:\problemfiles\Cmr_900813_missing.xml"));

		var b = new Browser().LoginAdmin().Get(Site.Base + "sendfiles/sendfailurefiles.aspx");
		// Only rows naming this test's filings are kept, leaving out the header and any other
		// listed rows.
		var rows = b.Document.QuerySelectorAll("#dgfailfiles tr").Where(r => r.TextContent.Contains("_9008")).ToList();
		Assert.Equal(3, rows.Count);
		Assert.DoesNotContain("Rst_900814_done.xml", b.Html);
		var cells = rows.Single(r => r.TextContent.Contains("Rst_900811")).QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
		Assert.Equal(new[] { "Resend Files Ltd", "Rst_900811_resend.xml", "Financial Result", "06-May-2024 14:05:09" }, cells.Take(4));

		// Posts "on" for the checkbox of every kept row, including the one whose file is missing.
		b.Click("btnSave", rows.Select(r => (r.QuerySelector("input[type=checkbox]").GetAttribute("name"), "on")).ToArray());
		Assert.True(File.Exists(Var(@"E:\Filestodistribute\xmlfiles\zalvitro\Rst_900811_resend.xml")));
		Assert.True(File.Exists(Var(@"E:\Filestodistribute\xmlfiles\nse\Ann_900812_resend.xml")));
		Assert.False(File.Exists(Var(@"E:\problemfiles\Rst_900811_resend.xml")));
		var uploaded = Site.Query("SELECT filing_id, uploaded FROM corpfilingdistribution..file_to_upload_detail WHERE filing_id BETWEEN 900811 AND 900813 ORDER BY filing_id").Rows;
		// The two moved files end with uploaded 0, while the missing file's row reads 2.
		Assert.Equal(new[] { 0, 0, 2 }, uploaded.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[1])));
		Assert.DoesNotContain("Rst_900811_resend.xml", b.Html);
		Assert.Contains("Cmr_900813_missing.xml", b.Html);
		Assert.Equal("", b.Text("lblDisplay"));

		// With the last test row set to 0 as well, reloading finds nothing to list, so the page
		// alerts and renders no grid.
		Site.Execute("UPDATE corpfilingdistribution..file_to_upload_detail SET uploaded = 0 WHERE filing_id = 900813");
		b.Get(Site.Base + "sendfiles/sendfailurefiles.aspx");
		Assert.Equal("There is no record.", b.Alerts);
		Assert.Null(b.Document.GetElementById("dgfailfiles"));
	}
}
