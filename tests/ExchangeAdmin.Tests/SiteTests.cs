/*
 * Runs end-to-end checks against the site at Site.Base. Each test fetches a page with a new
 * Browser, then inspects the parsed document, the raw HTML, the response status or the result of a
 * posted form. The tests share no state apart from the base address.
 */
using Xunit;

namespace ExchangeAdmin.Tests;

public class SiteTests
{
	[Fact]
	public void LoginPageShowsItsForm()
	{
		var b = new Browser().Get(Site.Base + "exchangeLogin/login.aspx");
		Assert.NotNull(b.Document.GetElementById("txtLoginID"));
		Assert.NotNull(b.Document.GetElementById("txtPassword"));
		Assert.Contains("ValidateLogin", b.Html);
	}

	[Fact]
	public void Md5ToolHashesTheTrimmedText()
	{
		var b = new Browser().Get(Site.Base + "crypto/index.aspx");
		// The spaces around the input mean the expected label text also depends on how the page
		// handles surrounding whitespace.
		b.Click("Button1", ("txtTextToBeEncrypted", " abc "));
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", b.Text("lblEncrypted"));
	}

	[Fact]
	public void MenuLinksToEveryPage()
	{
		var b = new Browser().Get(Site.Base + "home/index.aspx");
		var links = b.Document.QuerySelectorAll("a").Select(a => a.GetAttribute("href")).ToList();
		Assert.Contains("../ApproveList/ApproveList.aspx", links);
		Assert.Contains("../crypto/index.aspx", links);
		// Each href is resolved against the home page's own address, so "../" links point outside
		// home/. Every link is then requested with a fresh Browser and must return 200.
		foreach (var link in links)
			Assert.Equal(System.Net.HttpStatusCode.OK, new Browser().Get(new Uri(new Uri(Site.Base + "home/index.aspx"), link).ToString()).Response.StatusCode);
	}

	[Fact]
	public void PlaceholderPageOpens()
	{
		var b = new Browser().Get(Site.Base + "WebForm1.aspx");
		Assert.Equal(System.Net.HttpStatusCode.OK, b.Response.StatusCode);
		Assert.NotNull(b.Document.GetElementById("Form1"));
	}
}
