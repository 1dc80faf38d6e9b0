/*
 * Drives the company and master-data admin pages through a scripted browser and checks each save
 * against the database, plus mail for company changes. A few helpers read the served HTML: the
 * value a field would post, the postback target hidden in a link's href, and grid rows matched by
 * exact cell text. Paging helpers follow a grid's numeric pager row by row until a wanted row
 * shows. ClickInRow and GoToRow rely on a freshly opened grid sitting on page 1. Tests that add
 * companies first drop any company of the same name, with its per-company tables, so reruns start
 * clean.
 */
using System.Data;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Company and master-data pages on the rows of tests/data/05_masters.sql.
/// </summary>
public class MastersTests
{
	const string NewCompany = "T5 New Company Ltd";

	/// <summary>
	/// Every call logs in a fresh browser, so a page opened here starts on its first grid page with
	/// no edit in progress.
	/// </summary>
	static Browser Open(string page) => new Browser().LoginAdmin().Get(Site.Base + page);

	/// <summary>
	/// Single throws unless the query returns exactly one row, so a missing or duplicated record
	/// fails the test at once.
	/// </summary>
	static DataRow Row(string sql, params object[] args) => Site.Query(sql, args).Rows.Cast<DataRow>().Single();


	/// <summary>The value a field posts: a text box, text area, selected option or checked radio.</summary>
	static string Value(Browser b, string name) =>
		(b.Document.QuerySelector($"input[name='{name}']:checked") ?? b.Document.QuerySelector($"[name='{name}']")) switch
		{
			IHtmlSelectElement s => (s.Options.FirstOrDefault(o => o.IsSelected) ?? s.Options.FirstOrDefault())?.Value,
			IHtmlTextAreaElement a => a.Value,
			IHtmlInputElement i => i.Value,
			_ => null,
		};

	/// <summary>
	/// Pulls the control name from a __doPostBack link; a link without one gives an empty string,
	/// because an unmatched group's Value is empty.
	/// </summary>
	static string Target(IElement link) => Regex.Match(link.GetAttribute("href") ?? "", @"__doPostBack\('([^']*)'").Groups[1].Value;

	/// <summary>
	/// Gives an empty list rather than null when the grid is not on the page.
	/// </summary>
	static List<IHtmlTableRowElement> Rows(Browser b, string grid) =>
		b.Document.GetElementById(grid)?.QuerySelectorAll("tr").OfType<IHtmlTableRowElement>().ToList() ?? new();

	/// <summary>
	/// Matches a whole trimmed cell, so "A_9002" would not find a row holding "A_900201"; returns
	/// null when no row matches.
	/// </summary>
	static IHtmlTableRowElement FindRow(Browser b, string grid, string cellText) =>
		Rows(b, grid).FirstOrDefault(r => r.Cells.Any(c => c.TextContent.Trim() == cellText));

	/// <summary>Posts back the grid's link to page n (its numeric pager).</summary>
	static bool GoToPage(Browser b, string grid, int n)
	{
		// The pager sits in the grid's last row, and its links are labelled with page numbers.
		// When no link reads n, nothing is posted and false comes back.
		var link = Rows(b, grid).LastOrDefault()?.QuerySelectorAll("a").FirstOrDefault(a => a.TextContent.Trim() == n.ToString());
		if (link == null) return false;
		b.PostBack(Target(link));
		return true;
	}

	/// <summary>
	/// Walks the grid's pages to the row with a cell holding the text and follows the row's link;
	/// returns the page (from 1) the row was on.
	/// </summary>
	static int ClickInRow(Browser b, string grid, string cellText, string link)
	{
		// The loop has no end test: it either returns on a found row or stops when the assertion
		// fails because there is no next page. A row on page 3 is missed on pages 1 and 2, found
		// on the third pass, and 3 is returned.
		for (int page = 1; ; page++)
		{
			var row = FindRow(b, grid, cellText);
			if (row != null)
			{
				// Takes the first link in the row whose text is exactly the given label, such as
				// Edit or Delete.
				b.PostBack(Target(row.QuerySelectorAll("a").First(a => a.TextContent.Trim() == link)));
				return page;
			}
			Assert.True(GoToPage(b, grid, page + 1), $"no row '{cellText}' in {grid}");
		}
	}

	/// <summary>Pages the grid forward until the row with the text shows.</summary>
	static void GoToRow(Browser b, string grid, string cellText)
	{
		// Starts at page 2 because a freshly opened grid already shows page 1.
		for (int page = 2; FindRow(b, grid, cellText) == null; page++)
			Assert.True(GoToPage(b, grid, page), $"no row '{cellText}' in {grid}");
	}

	/// <summary>
	/// Twelve per-company tables named from the scrip id; the add test counts them and DropCompany
	/// removes them.
	/// </summary>
	static string[] CompanyTables(long id) => new[]
	{
		$"ZALVITRO_{id}", $"ZALVITRO_{id}_CA", $"ZALVITRO_{id}_CA_V", $"ZALVITRO_{id}_SEGMENT", $"ZALVITRO_{id}_QTRLY_COMPL",
		$"ZALVITRO_{id}_QTRLY_COMPL_V", $"SH_{id}_CATEGORY", $"SH_{id}_CATEGORY_V", $"ZALVITRO_{id}_SH", $"ZALVITRO_{id}_SH_V",
		$"ZALVITRO_{id}_V", $"ZALVITRO_{id}_SEGMENT_V",
	};

	/// <summary>Removes a company an earlier run added through the page, with its tables.</summary>
	static void DropCompany(string name)
	{
		// Loops over every company of that name, so duplicates left by earlier runs are all
		// removed.
		foreach (DataRow r in Site.Query("SELECT SCRIP_ID FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_NAME = @n", "@n", name).Rows)
		{
			long id = Convert.ToInt64(r[0]);
			// IF EXISTS lets a half-created company be dropped too; the tables go before the
			// master row so its id is still known.
			foreach (var table in CompanyTables(id)) Site.Execute("DROP TABLE IF EXISTS " + table);
			Site.Execute("DELETE FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID = @id", "@id", id);
		}
	}

	/// <summary>
	/// Only the identifying fields, sector, industry and pin vary between cases; the rest stay
	/// fixed so each case changes one rule at a time.
	/// </summary>
	static (string, string)[] CompanyForm(string name, string code, string nse, string sector, string industry, string pin) => new[]
	{
		("txtCompanyName", name), ("txtCompanyCode", code), ("txtNseCode", nse), ("cboCompantType", sector), ("cboIndustry", industry),
		("txtIsinNo", "INE900209A01"), ("txtCompanyAddress", "9 New Road"), ("txtCity", "Nashik"), ("txtState", "Maharashtra"),
		("txtPin", pin), ("txtPhoneNumber", "0253-9999"), ("txtFax", "0253-9998"), ("txtCompanyUrl", "http://new.example"),
	};

	[Fact]
	public void AddCompanyStoresItCreatesItsTwelveTablesAndMailsTheAdmin()
	{
		// Clears a company left by an earlier run, because the page refuses a name that already
		// exists.
		DropCompany(NewCompany);
		var b = Open("addCompany/addCompany.aspx");
		// The save button must still call the client-side check, even though the click here posts
		// directly.
		Assert.Contains("return ValidateFormField();", b.Document.GetElementById("btnSave").GetAttribute("onclick"));
		// Taken before the click, so MailSince returns only the mail this save sends.
		long mark = Site.MailMark();
		b.Click("btnSave", CompanyForm(NewCompany, "900209", "T5NEW", "2", "3", "422001"));
		Assert.Equal("Company has been registered successfully", b.Alerts);
		var row = Row("SELECT * FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_NAME = @n", "@n", NewCompany);
		long id = Convert.ToInt64(row["SCRIP_ID"]);
		// The new company receives the largest SCRIP_ID in the table.
		Assert.Equal(id, Convert.ToInt64(Site.Scalar("SELECT max(SCRIP_ID) FROM ZALVITRO_COMPANY_MASTER")));
		Assert.Equal(("900209", "T5NEW", 2, 3m, 3m), ((string)row["ZALVITRO_SCRIP_CODE"], (string)row["NSE_SYMBOL"], (int)row["CompanyCatID"], (decimal)row["INDUSTRY_ID"], (decimal)row["TEMPLATE_ID"]));
		Assert.Equal(("INE900209A01", "9 New Road", "Nashik", "422001", "http://new.example"), ((string)row["ISIN_NO"], (string)row["REG_ADDR"], (string)row["REG_CITY"], (string)row["REG_PIN"], (string)row["company_url"]));
		// Each count would fail on a missing table, so this checks that all twelve exist and start
		// empty.
		foreach (var table in CompanyTables(id))
			Assert.Equal(0, Site.Count("SELECT count(*) FROM " + table));
		// After a successful save the form is cleared for the next company.
		Assert.Equal("", Value(b, "txtCompanyName"));
		string mail = Site.MailSince(mark);
		Assert.Contains("To: <admin@exchange.example>", mail);
		Assert.Contains("Subject: Company Registration Information", mail);
		Assert.Contains("Company Name : " + NewCompany, mail);
		Assert.Contains("Scrip Code : 900209", mail);
	}

	[Fact]
	public void AddCompanyRefusesMissingChoicesBadPinsAndTakenNamesCodesAndSymbols()
	{
		DropCompany("T5 Other Ltd");
		var b = Open("addCompany/addCompany.aspx");
		// Each click is a separate postback in the same browser; a sector or industry of "0" is
		// refused as not chosen.
		Assert.Equal("Please Select the Sector.", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900208", "T5OTHER", "0", "1", "")).Alerts);
		Assert.Equal("Please Select the Industry .", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900208", "T5OTHER", "1", "0", "")).Alerts);
		// Both a five-digit pin and one containing a letter are refused.
		Assert.Equal("Please enter 6 digit Pin Code.", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900208", "T5OTHER", "1", "1", "40001")).Alerts);
		Assert.Equal("Please enter 6 digit Pin Code.", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900208", "T5OTHER", "1", "1", "40A001")).Alerts);
		// A taken name is refused, and so is a taken scrip code, a taken symbol, or both together.
		Assert.Equal("This Company Name Already Exists!!", b.Click("btnSave", CompanyForm("T5 Dup Ltd", "900208", "T5OTHER", "1", "1", "400001")).Alerts);
		Assert.Equal("This Scrip Code or Symbol Already Exists!!", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900202", "", "1", "1", "400001")).Alerts);
		Assert.Equal("This Scrip Code or Symbol Already Exists!!", b.Click("btnSave", CompanyForm("T5 Other Ltd", "", "T5DUP", "1", "1", "400001")).Alerts);
		Assert.Equal("This Scrip Code or Symbol Already Exists!!", b.Click("btnSave", CompanyForm("T5 Other Ltd", "900208", "T5DUP", "1", "1", "400001")).Alerts);
		// Leaving out both the code and the symbol is refused.
		Assert.Equal("Please enter Either ZALVITRO SCRIP CODE or NSE SYMBOL", b.Click("btnSave", CompanyForm("T5 Other Ltd", "", "", "1", "1", "400001")).Alerts);
		// No refused attempt stored a row, and the existing duplicate is left untouched.
		Assert.Equal(0, Site.Count("SELECT count(*) FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_NAME = 'T5 Other Ltd'"));
		Assert.Equal(1, Site.Count("SELECT count(*) FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_NAME = 'T5 Dup Ltd'"));
	}

	[Fact]
	public void EditCompanyFindsTheCompanyByScripCodeOrNseSymbol()
	{
		var b = Open("zalvitroEditCompany/zalvitroEditCompany.aspx");
		// Looking up by scrip code fills the label, text boxes and both dropdowns from the stored
		// row.
		b.Click("cmdLookup", ("txtCompanyCode", "900201"));
		Assert.Equal("T5 Edit Ltd", b.Text("lblCompanyname"));
		Assert.Equal(("T5EDIT", "Pune", "411001", "http://edit.example"), (Value(b, "txtNseCode"), Value(b, "txtCity"), Value(b, "txtPin"), Value(b, "txtCompUrl")));
		Assert.Equal(("3", "4"), (Value(b, "cboCompantType"), Value(b, "industriId")));

		b.Click("cmdLookup", ("txtCompanyCode", "900299"));
		// An unknown code puts the message in the name label and clears the address fields.
		Assert.Equal("The Company ID that you entered does not exist.", b.Text("lblCompanyname"));
		Assert.Equal(("", ""), (Value(b, "txtCity"), Value(b, "txtAddress")));

		// The code box is posted empty, so the lookup goes by symbol and fills the code back in.
		b.Click("cmdNseCode", ("txtCompanyCode", ""), ("txtNseCode", "T5EDIT"));
		Assert.Equal("T5 Edit Ltd", b.Text("lblCompanyname"));
		Assert.Equal(("900201", "1 Edit Road", "3", "4"), (Value(b, "txtCompanyCode"), Value(b, "txtAddress"), Value(b, "cboCompantType"), Value(b, "industriId")));
	}

	[Fact]
	public void EditCompanySubmitSavesTheChangesAndMailsTheAdmin()
	{
		var b = Open("zalvitroEditCompany/zalvitroEditCompany.aspx");
		Assert.Equal("return CharCheck();", b.Document.GetElementById("btnSubmit").GetAttribute("onclick"));
		// Submitting with neither a code nor a symbol is refused before any save.
		Assert.Equal("Please enter Either ZALVITRO SCRIP CODE or NSE SYMBOL", b.Click("btnSubmit", ("txtCompanyCode", ""), ("txtNseCode", "")).Alerts);
		b.Click("cmdLookup", ("txtCompanyCode", "900205"));
		long mark = Site.MailMark();
		// Only the changed fields are named here. The name and address checked below come back
		// unchanged.
		b.Click("btnSubmit", ("txtCity", "Nagpur"), ("txtPin", "440001"), ("cboCompantType", "5"), ("industriId", "2"));
		Assert.Equal("The company details updated successfully", b.Alerts);
		var row = Row("SELECT * FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID = 900205");
		Assert.Equal(("T5 Save Ltd", "Nagpur", "440001", "5 Save Road", 5, 2m), ((string)row["SCRIP_NAME"], (string)row["REG_CITY"], (string)row["REG_PIN"], (string)row["REG_ADDR"], (int)row["CompanyCatID"], (decimal)row["INDUSTRY_ID"]));
		// Only one company gets the new city, so the update touched just the company that was
		// looked up.
		Assert.Equal(1, Site.Count("SELECT count(*) FROM ZALVITRO_COMPANY_MASTER WHERE REG_CITY = 'Nagpur'"));
		string mail = Site.MailSince(mark);
		Assert.Contains("Subject: Exchange Admin - Company details update", mail);
		Assert.Contains("Company Name : T5 Save Ltd", mail);
		Assert.Contains("Comapny Code : 900205", mail);

		// A company without an NSE symbol: only it is saved, not the other one without a symbol.
		b.Click("cmdLookup", ("txtCompanyCode", "902201"));
		Assert.Equal(("T22 Code Only Ltd", ""), (b.Text("lblCompanyname"), Value(b, "txtNseCode")));
		b.Click("btnSubmit", ("txtCity", "Vadodara"));
		var saved = Site.Query("SELECT ZALVITRO_SCRIP_CODE, REG_CITY FROM ZALVITRO_COMPANY_MASTER WHERE SCRIP_ID IN (902201, 902202) ORDER BY SCRIP_ID").Rows;
		Assert.Equal(new[] { "902201 Vadodara", "902202 Rajkot" }, saved.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
	}

	[Fact]
	public void SectorsArePagedAddedRenamedAndNotDuplicated()
	{
		var b = Open("zalvitroAddCompany/editsector.aspx");
		Assert.NotNull(FindRow(b, "dgSectorGrid", "Banking and Finance"));
		Assert.Null(FindRow(b, "dgSectorGrid", "T5 Sector E"));
		Assert.True(GoToPage(b, "dgSectorGrid", 2));
		Assert.NotNull(FindRow(b, "dgSectorGrid", "T5 Sector E"));

		// Taken before the add so the new id and the row count can be checked against them.
		int count = Site.Count("SELECT count(*) FROM ZALVITRO_COMPANY_CATEGORY");
		int max = Site.Count("SELECT max(CompanyCatID) FROM ZALVITRO_COMPANY_CATEGORY");
		Assert.Equal("Record Added Successfully", b.Click("btnAddNew", ("txt_SectorName", "T5 Sector New")).Alerts);
		// The new sector's id is one past the previous maximum.
		Assert.Equal(max + 1, Site.Count("SELECT CompanyCatID FROM ZALVITRO_COMPANY_CATEGORY WHERE CompanyCatName = 'T5 Sector New'"));

		Assert.Equal("The Sector Name entered already exist, Please enter other.", b.Click("btnAddNew", ("txt_SectorName", "Banking and Finance")).Alerts);
		// The duplicate name was refused: the table grew only by the one accepted add.
		Assert.Equal(count + 1, Site.Count("SELECT count(*) FROM ZALVITRO_COMPANY_CATEGORY"));

		b = Open("zalvitroAddCompany/editsector.aspx");
		ClickInRow(b, "dgSectorGrid", "T5 Sector Edit", "Edit");
		// Editing loads the id into txt_Srno and relabels the add button Save; after the update it
		// reads Add New again.
		Assert.Equal(("900201", "T5 Sector Edit", "Save"), (Value(b, "txt_Srno"), Value(b, "txt_SectorName"), Value(b, "btnAddNew")));
		Assert.Equal("Record Updated Successfully", b.Click("btnAddNew", ("txt_SectorName", "T5 Sector Renamed")).Alerts);
		Assert.Equal("T5 Sector Renamed", Site.Scalar("SELECT CompanyCatName FROM ZALVITRO_COMPANY_CATEGORY WHERE CompanyCatID = 900201"));
		Assert.Equal("Add New", Value(b, "btnAddNew"));
	}

	[Fact]
	public void EntitiesArePagedAddedAndEdited()
	{
		var b = Open("zalvitroEntityMaster/zalvitroEntityMaster.aspx");
		// Read before the add, since the new entity should take the next id.
		long next = Convert.ToInt64(Site.Scalar("SELECT max(ENTITY_ID) FROM ZALVITRO_ENTITY_MASTER")) + 1;
		b.Click("btnAddNew", ("txtName", "T5 Entity New"), ("txtXBRL", "T5NewTag"), ("drpEntityunder", "1"), ("drpIndustry", "2"),
			("txtRank", "12"), ("txtComments", "new one"), ("rSupr", "1"), ("rHead", "0"), ("rbActive", "1"), ("rMandatory", "1"));
		Assert.Equal("Record Added Successfully", b.Alerts);
		var row = Row("SELECT * FROM ZALVITRO_ENTITY_MASTER WHERE ENTITY_NAME = 'T5 Entity New'");
		Assert.Equal((next, "T5NewTag", 1m, 2m, 12m, "new one"), (Convert.ToInt64(row["ENTITY_ID"]), (string)row["XBRL_TAG"], (decimal)row["ENTITY_UNDER"], (decimal)row["INDUSTRY_ID"], (decimal)row["ENTITY_RANK"], (string)row["COMMENTS"]));
		// Radio values "1" and "0" are stored as true and false.
		Assert.Equal((true, false, true, true), ((bool)row["SUPPRESS"], (bool)row["IS_HEADING"], (bool)row["IS_ACTIVE"], (bool)row["MANDATORY"]));

		// The new entity has the largest id: the list reaches it past its first page.
		Assert.True(ClickInRow(b, "dgHeadLine", "T5 Entity New", "Edit") > 1);
		Assert.Equal(("T5 Entity New", "Save"), (Value(b, "txtName"), Value(b, "btnAddNew")));

		// Reopened so the search for the seeded entity starts again from page 1.
		b = Open("zalvitroEntityMaster/zalvitroEntityMaster.aspx");
		ClickInRow(b, "dgHeadLine", "T5 Entity Edit", "Edit");
		Assert.Equal(("900201", "T5 Entity Edit", "T5EditTag", "7", "edit me"), (Value(b, "txtHeadLineCode"), Value(b, "txtName"), Value(b, "txtXBRL"), Value(b, "txtRank"), Value(b, "txtComments")));
		Assert.Equal(("3", "3", "1", "0", "1", "1"), (Value(b, "drpEntityunder"), Value(b, "drpIndustry"), Value(b, "rSupr"), Value(b, "rHead"), Value(b, "rbActive"), Value(b, "rMandatory")));
		// A rank that is no number fails the update: the page stays in edit mode for the corrected one.
		b.Click("btnAddNew", ("txtName", "T5 Entity Edited"), ("txtRank", "eight"), ("rbActive", "0"));
		Assert.Equal("Save", Value(b, "btnAddNew"));
		b.Click("btnAddNew", ("txtName", "T5 Entity Edited"), ("txtRank", "8"), ("rbActive", "0"));
		Assert.Equal("Record Updated Successfully", b.Alerts);
		row = Row("SELECT * FROM ZALVITRO_ENTITY_MASTER WHERE ENTITY_ID = 900201");
		// Fields left out of the post, such as the tag and the parent, keep their stored values.
		Assert.Equal(("T5 Entity Edited", "T5EditTag", 8m, 3m, 3m), ((string)row["ENTITY_NAME"], (string)row["XBRL_TAG"], (decimal)row["ENTITY_RANK"], (decimal)row["ENTITY_UNDER"], (decimal)row["INDUSTRY_ID"]));
		Assert.Equal((true, false, false, true), ((bool)row["SUPPRESS"], (bool)row["IS_HEADING"], (bool)row["IS_ACTIVE"], (bool)row["MANDATORY"]));
		Assert.Equal("Add New", Value(b, "btnAddNew"));
	}

	[Fact]
	public void ComplianceItemsAreAddedEditedAndDeleted()
	{
		var b = Open("zalvitroManageComplianceItems/zalvitroManageComplianceItems.aspx");
		b.Click("btnAddNew", ("txtItem", "T5 Item New"), ("txtDescription", "New item"), ("txtClause", "49(III)"), ("txtRank", "9"),
			("rbHeading", "0"), ("rbMandatory", "1"), ("rbActive", "1"));
		Assert.Equal("Record Added Successfully", b.Alerts);
		var row = Row("SELECT * FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER WHERE ITEM_NAME = 'T5 Item New'");
		Assert.Equal(("New item", "49(III)", 9L, false, true, true), ((string)row["DESCRIPTION"], (string)row["CLAUSE"], (long)row["ITEM_RANK"], (bool)row["IS_HEADING"], (bool)row["MANDATORY"], (bool)row["IS_ACTIVE"]));

		// The same browser still shows the grid after the add, so the search starts from its
		// current page.
		ClickInRow(b, "dgCompliance", "T5 Item Edit", "Edit");
		Assert.Equal(("T5 Item Edit", "Item to edit", "49(I)", "5"), (Value(b, "txtItem"), Value(b, "txtDescription"), Value(b, "txtClause"), Value(b, "txtRank")));
		Assert.Equal(("0", "1", "1", "Save"), (Value(b, "rbHeading"), Value(b, "rbMandatory"), Value(b, "rbActive"), Value(b, "btnAddNew")));
		// Another admin opens another item meanwhile: this save still goes to the item opened here.
		ClickInRow(Open("zalvitroManageComplianceItems/zalvitroManageComplianceItems.aspx"), "dgCompliance", "T5 Item Delete", "Edit");
		b.Click("btnAddNew", ("txtItem", "T5 Item Edited"), ("txtRank", "15"), ("rbActive", "0"));
		Assert.Equal("Record Updated Successfully", b.Alerts);
		row = Row("SELECT * FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER WHERE ITEM_ID = 900201");
		// The description and the mandatory flag were not posted and keep their stored values,
		// while active turns off.
		Assert.Equal(("T5 Item Edited", "Item to edit", 15L, true, false), ((string)row["ITEM_NAME"], (string)row["DESCRIPTION"], (long)row["ITEM_RANK"], (bool)row["MANDATORY"], (bool)row["IS_ACTIVE"]));

		b = Open("zalvitroManageComplianceItems/zalvitroManageComplianceItems.aspx");
		GoToRow(b, "dgCompliance", "T5 Item Delete");
		// The Delete cell carries a confirm prompt; the scripted browser posts the link without
		// showing it.
		var cell = FindRow(b, "dgCompliance", "T5 Item Delete").Cells[9];
		Assert.Equal("Delete", cell.TextContent.Trim());
		Assert.Contains("confirm(", cell.GetAttribute("onclick"));
		ClickInRow(b, "dgCompliance", "T5 Item Delete", "Delete");
		Assert.Equal(0, Site.Count("SELECT count(*) FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER WHERE ITEM_ID = 900202"));
		// The grid re-rendered after the delete no longer shows the row.
		Assert.Null(FindRow(b, "dgCompliance", "T5 Item Delete"));
	}

	[Fact]
	public void ShareholdingCategoriesAreAddedWithTheNextIdEditedAndDeleted()
	{
		var b = Open("bseshareHoldingCategoryMaster/bseshareHoldingCategoryMaster.aspx");
		// Strips the "A_" prefix, takes the largest number and adds one: if the highest id were
		// A_41, the next would be A_42.
		string next = "A_" + (Convert.ToInt32(Site.Scalar("SELECT MAX(CAST(SUBSTRING(Category_ID, 3, 10) AS int)) FROM SH_MAIN_CATEGORY_MASTER")) + 1);
		// The parent is chosen by its visible text; the option's value is what gets posted.
		string parent = b.Document.QuerySelectorAll("#drpParentCat option").First(o => o.TextContent == "T5 Category Edit").GetAttribute("value");
		b.Click("btnAddNew", ("txtCategory", "T5 Category New"), ("drpParentCat", parent), ("txtCode", "T5N"), ("txtHeadline", "900200"),
			("txtRank", "3"), ("rbMandatory", "1"), ("rbHeading", "0"), ("check", "on"), ("txtComments", "new one"));
		Assert.Equal("Record Added Successfully", b.Alerts);
		var row = Row("SELECT * FROM SH_MAIN_CATEGORY_MASTER WHERE Category_Name = 'T5 Category New'");
		// The parent is stored with the "A_" prefix added to the posted value.
		Assert.Equal((next, "A_" + parent, "T5N", 900200L, 3L, "new one"), ((string)row["Category_ID"], (string)row["Category_Under"], (string)row["Code"], (long)row["Headline_Id"], (long)row["Rank"], (string)row["Comments"]));
		Assert.Equal((true, false, true), ((bool)row["IsMandatory"], (bool)row["IsHeading"], (bool)row["isVariable"]));
		// The parent's whole id, six digits, is offered, stored and preselected on edit.
		Assert.Equal("900201", parent);
		var edit = Open("bseshareHoldingCategoryMaster/bseshareHoldingCategoryMaster.aspx");
		ClickInRow(edit, "dgShareHolding", "T5 Category New", "Edit");
		Assert.Equal("900201", Value(edit, "drpParentCat"));

		// The row is found by its id cell rather than by its name.
		ClickInRow(b, "dgShareHolding", "A_900201", "Edit");
		Assert.Equal(("T5 Category Edit", "T5E", "900200", "1", "to edit"), (Value(b, "txtCategory"), Value(b, "txtCode"), Value(b, "txtHeadline"), Value(b, "txtRank"), Value(b, "txtComments")));
		Assert.Equal(("1", "0", "Save"), (Value(b, "rbMandatory"), Value(b, "rbHeading"), Value(b, "btnAddNew")));
		b.Click("btnAddNew", ("txtCategory", "T5 Category Edited"), ("txtRank", "4"), ("rbHeading", "1"));
		Assert.Equal("Record Updated Successfully", b.Alerts);
		row = Row("SELECT * FROM SH_MAIN_CATEGORY_MASTER WHERE Category_ID = 'A_900201'");
		Assert.Equal(("T5 Category Edited", "T5E", 4L, true, true), ((string)row["Category_Name"], (string)row["Code"], (long)row["Rank"], (bool)row["IsMandatory"], (bool)row["IsHeading"]));

		b = Open("bseshareHoldingCategoryMaster/bseshareHoldingCategoryMaster.aspx");
		GoToRow(b, "dgShareHolding", "A_900202");
		// The delete cell sits at index 10 here, one column later than in the compliance grid.
		var cell = FindRow(b, "dgShareHolding", "A_900202").Cells[10];
		Assert.Equal("Delete", cell.TextContent.Trim());
		Assert.Contains("confirm(", cell.GetAttribute("onclick"));
		ClickInRow(b, "dgShareHolding", "A_900202", "Delete");
		Assert.Equal("Record Deleted Successfully", b.Alerts);
		Assert.Equal(0, Site.Count("SELECT count(*) FROM SH_MAIN_CATEGORY_MASTER WHERE Category_ID = 'A_900202'"));
	}

	/// <summary>
	/// Login names sit in the fifth cell; shorter rows such as the header and pager give "" and are
	/// dropped by the prefix filter.
	/// </summary>
	static List<string> Logins(Browser b) => Rows(b, "dgCompany").Select(r => r.Cells.Length > 4 ? r.Cells[4].TextContent.Trim() : "").Where(l => l.StartsWith("t5_mis")).ToList();

	[Fact]
	public void MisReportListsActiveCompanyUsersPagedAndExportsThem()
	{
		var b = Open("zalvitroMisReport/zalvitroMisReport.aspx");
		// The two report companies sort first: the first page holds ten of their eleven active users.
		var first = Logins(b);
		// The first page holds ten test logins, all of which must lie among the eleven test users.
		Assert.Equal(10, first.Count);
		var row = FindRow(b, "dgCompany", "t5_mis_10");
		Assert.Equal(new[] { "900203", "AAA T5 Mis One Ltd", "900203", "T5MIS1", "t5_mis_10", "Mis User 10", "t5_mis_10@company.example", "9800000010", "Home 10", "044-10", "044-110", "3 Mis Road Chennai Tamil Nadu 600001", "044-3333", "044-3334", "http://misone.example" },
			row.Cells.Select(c => c.TextContent.Trim()).ToArray());

		Assert.True(GoToPage(b, "dgCompany", 2));
		var all = first.Concat(Logins(b)).ToList();
		// Range(10, 11) yields t5_mis_10 through t5_mis_20; the two pages together hold each
		// exactly once, compared without regard to order.
		Assert.Equal(Enumerable.Range(10, 11).Select(i => "t5_mis_" + i).OrderBy(x => x), all.OrderBy(x => x));
		// A postback from the second page stays there: the export holds that page.
		Assert.Equal(all.Except(first), Logins(b.Click("btnExport")));

		// A fresh page exports its first page as a downloadable file, so the header name and type
		// are checked.
		b = Open("zalvitroMisReport/zalvitroMisReport.aspx").Click("btnExport");
		Assert.Equal("UserMaster.xls", b.Response.Content.Headers.ContentDisposition?.FileName);
		Assert.Equal("application/vnd.xls", b.Response.Content.Headers.ContentType?.MediaType);
		// The export holds the same test logins as the first grid page.
		Assert.Equal(first.OrderBy(x => x), Logins(b).OrderBy(x => x));
		Assert.Contains("3 Mis Road Chennai Tamil Nadu 600001", b.Html);
	}
}
