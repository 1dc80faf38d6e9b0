/*
 * Drives integration tests against the running web site over HTTP and against its database over
 * SQL. Site keeps process-wide state: a lock-guarded flag makes the first caller start the site if
 * needed and load the seed scripts once. Its other helpers then query the database, read the mail
 * log and hash passwords. Browser calls EnsureStarted when it is constructed. Each Get or Post
 * goes through Send, which follows redirects itself, records the final URL and parses the page.
 * Post rebuilds the form from that parsed page, so a page must be loaded before Click, PostBack or
 * Post.
 */
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Text;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// The started program: starts it with start.sh unless it already answers, loads the test data
/// (tests/data/*.sql) through the SQL Server stand-in, and reads the database, mail log and files.
/// </summary>
public sealed class Site
{
	public const string Base = "http://127.0.0.1:8080/ExchangeAdmin/";
	public const string AdminLogin = "admin", AdminPassword = "admin123";
	/// <summary>
	/// Static initializers run in textual order, so Root must stay above Var, which is built from
	/// it.
	/// </summary>
	public static readonly string Root = FindRoot();
	public static readonly string Var = Path.Combine(Root, "var");
	const string Db = "Data Source=127.0.0.1,1433;Initial Catalog=ExchangeAdmin;User ID=sa;Password=standin;Encrypt=false;Pooling=false";
	/// <summary>
	/// Gate serializes EnsureStarted across test classes running in parallel, and ready is only
	/// read or written while holding it.
	/// </summary>
	static readonly object Gate = new();
	static bool ready;

	public static void EnsureStarted()
	{
		lock (Gate)
		{
			if (ready) return;
			// start.sh is run only when the login page does not return 200, so a site that is
			// already up is reused.
			if (!Answers()) Run("bash", "start.sh");
			Assert.True(Answers(), "the site does not answer at " + Base);
			// The scripts are sorted by path so they always load in the same name order.
			var files = Directory.GetFiles(Path.Combine(Root, "tests", "data"), "*.sql").OrderBy(f => f).ToArray();
			// The loader runs only when at least one script exists, and each path is quoted so
			// spaces survive in the argument string.
			if (files.Length > 0)
				Run("dotnet", "SqlServer.dll load " + string.Join(" ", files.Select(f => "\"" + f + "\"")), Path.Combine(Var, "standin"));
			// ready is set only after every step has passed; a failed Assert throws first, so the
			// next test tries again.
			ready = true;
		}
	}

	static bool Answers()
	{
		try
		{
			using var http = new HttpClient();
			// A refused connection or any other exception makes Answers return false, and so does
			// any status other than 200.
			return http.GetAsync(Base + "exchangeLogin/login.aspx").Result.StatusCode == HttpStatusCode.OK;
		}
		catch { return false; }
	}

	static void Run(string file, string args, string dir = null)
	{
		var p = Process.Start(new ProcessStartInfo(file, args) { WorkingDirectory = dir ?? Root, RedirectStandardOutput = true, RedirectStandardError = true });
		// stdout and stderr are joined into one string so a non-zero exit shows everything the
		// process printed.
		string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
		p.WaitForExit();
		Assert.True(p.ExitCode == 0, file + " " + args + " failed:\n" + output);
	}

	static string FindRoot()
	{
		// Starts at the test binaries' folder and walks up to the first folder that holds
		// start.sh.
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "start.sh"))) dir = dir.Parent;
		return dir.FullName;
	}

	/// <summary>Runs a statement through the stand-in; parameters as name/value pairs.</summary>
	public static DataTable Query(string sql, params object[] args)
	{
		using var conn = new SqlConnection(Db);
		using var cmd = new SqlCommand(sql, conn);
		// The arguments alternate name and value. For example, ("@a", "x", "@v", 3) adds @a = "x"
		// and @v = 3, and a null value is sent as DBNull.
		for (int i = 0; i < args.Length; i += 2) cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
		var table = new DataTable();
		// Fill opens and closes the connection itself. A statement that returns no rows yields an
		// empty table, which is why Execute can reuse Query.
		new SqlDataAdapter(cmd).Fill(table);
		return table;
	}

	public static object Scalar(string sql, params object[] args)
	{
		var t = Query(sql, args);
		// Returns null when there are no rows, and Count turns that into 0 through
		// Convert.ToInt32.
		return t.Rows.Count == 0 ? null : t.Rows[0][0];
	}

	public static void Execute(string sql, params object[] args) => Query(sql, args);

	public static int Count(string sql, params object[] args) => Convert.ToInt32(Scalar(sql, args));

	/// <summary>Audit rows of an activity, of one administrator or of all.</summary>
	public static int Audits(int activity, string adminId = null) => adminId == null
		? Count("SELECT count(*) FROM ZALVITRO_ADMIN_AUDIT_LOGS WHERE ACTIVITY_ID = @v", "@v", activity)
		: Count("SELECT count(*) FROM ZALVITRO_ADMIN_AUDIT_LOGS WHERE ADMIN_ID = @a AND ACTIVITY_ID = @v", "@a", adminId, "@v", activity);

	/// <summary>A filing's review flags, comment and XML file name.</summary>
	public static (bool Approved, bool Rejected, string Comments, string File) Flags(string table, string key, int id)
	{
		// The table and key column are put into the SQL text because identifiers cannot be
		// parameters. Rows[0] throws if no row matches.
		var row = Query($"SELECT Approved_By_ZALVITRO, REJECTED_BY_ZALVITRO, ZALVITRO_COMMENTS, XML_FILE_NAME FROM {table} WHERE {key} = @id", "@id", id).Rows[0];
		// The two flags are cast straight to bool. `as string` turns a DBNull comment or file name
		// into null.
		return ((bool)row[0], (bool)row[1], row[2] as string, row[3] as string);
	}

	/// <summary>The SMTP sink's log (var/log/mail.log) from a given length on.</summary>
	public static string MailSince(long mark)
	{
		string path = Path.Combine(Var, "log", "mail.log");
		// Polls up to 20 times, 250 ms apart (about 5 seconds), for text past mark. Mark is a
		// character count from MailMark and is used as the Substring start.
		for (int i = 0; i < 20; i++)
		{
			string text = File.Exists(path) ? File.ReadAllText(path) : "";
			if (text.Length > mark) return text.Substring((int)mark);
			Thread.Sleep(250);
		}
		return "";
	}

	public static long MailMark()
	{
		string path = Path.Combine(Var, "log", "mail.log");
		// Measures characters rather than bytes, matching how MailSince indexes the text.
		return File.Exists(path) ? File.ReadAllText(path).Length : 0;
	}

	/// <summary>An MD5 as the site stores passwords: upper-case hex.</summary>
	public static string Md5(string text) =>
		Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text)));
}

/// <summary>A browser: keeps cookies, follows redirects, posts forms back with their fields.</summary>
public sealed class Browser
{
	readonly HttpClient http;
	public readonly CookieContainer Cookies = new();
	public IHtmlDocument Document { get; private set; }
	public string Html { get; private set; }
	public Uri Url { get; private set; }
	public HttpResponseMessage Response { get; private set; }

	public Browser()
	{
		Site.EnsureStarted();
		// Redirects are turned off so Send can follow them itself, keeping the cookies from each
		// hop and updating Url.
		http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
	}

	/// <summary>
	/// A relative url resolves against the current page, or against Base before any page has
	/// loaded.
	/// </summary>
	public Browser Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Site.Base), url)));

	Browser Send(HttpRequestMessage request)
	{
		// At most 10 requests are sent; if all 10 are redirects, the last 3xx response is kept.
		for (int i = 0; i < 10; i++)
		{
			Response = http.SendAsync(request).Result;
			Url = request.RequestUri;
			if ((int)Response.StatusCode / 100 != 3) break;
			// Backslashes become slashes before resolving against the current Url. Each follow-up
			// is a GET, so a POST answered by a redirect continues as a GET.
			string location = Response.Headers.Location.OriginalString.Replace('\\', '/');
			request = new HttpRequestMessage(HttpMethod.Get, new Uri(Url, location));
		}
		Html = Response.Content.ReadAsStringAsync().Result;
		Document = new HtmlParser().ParseDocument(Html);
		return this;
	}

	/// <summary>Posts the page's form back as a browser does, clicking the named button.</summary>
	public Browser Click(string button, params (string Name, string Value)[] fields) =>
		Post(fields.Append((button, Document.QuerySelector($"[name='{button}']")?.GetAttribute("value") ?? "")).ToArray());

	/// <summary>A __doPostBack(target, argument) from a link, a pager or an AutoPostBack list.</summary>
	public Browser PostBack(string target, string argument = "", params (string Name, string Value)[] fields) =>
		Post(fields.Append(("__EVENTTARGET", target)).Append(("__EVENTARGUMENT", argument)).ToArray());

	public Browser Post(params (string Name, string Value)[] fields)
	{
		var form = Document.Forms[0];
		var values = new List<KeyValuePair<string, string>>();
		// A field passed in replaces the page's value for that name and is appended after the
		// page's fields.
		var overridden = new HashSet<string>(fields.Select(f => f.Name));
		foreach (var element in form.Elements)
		{
			string name = element.GetAttribute("name");
			if (name == null || overridden.Contains(name)) continue;
			switch (element)
			{
				// Buttons are left out; the button that was clicked is added only through Click.
				case IHtmlInputElement input when input.Type is "submit" or "button" or "image":
					break;
				case IHtmlInputElement input when input.Type is "checkbox" or "radio":
					if (input.IsChecked) values.Add(new(name, input.Value));
					break;
				case IHtmlInputElement input:
					values.Add(new(name, input.Value ?? ""));
					break;
				case IHtmlSelectElement select:
					// Like a browser, a list with no selected option sends its first option.
					var option = select.Options.FirstOrDefault(o => o.IsSelected) ?? select.Options.FirstOrDefault();
					if (option != null) values.Add(new(name, option.Value));
					break;
				case IHtmlTextAreaElement area:
					values.Add(new(name, area.Value));
					break;
			}
		}
		values.AddRange(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));
		string action = form.GetAttribute("action");
		// An empty or missing action posts back to the current Url.
		var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, string.IsNullOrEmpty(action) ? Url.ToString() : action))
		{ Content = new FormUrlEncodedContent(values) };
		return Send(request);
	}

	/// <summary>The texts of the alerts that Message.MessageBox put on the page.</summary>
	public string Alerts => string.Join("\n", System.Text.RegularExpressions.Regex.Matches(Html, "alert\\(\"(.*?)\"\\);").Select(m => m.Groups[1].Value));

	/// <summary>
	/// Returns null when no element has that id.
	/// </summary>
	public string Text(string id) => Document.GetElementById(id)?.TextContent;

	/// <summary>A grid's rows, header included, each as its trimmed cell texts joined by "|".</summary>
	public string[] GridRows(string grid) =>
		Document.QuerySelectorAll($"#{grid} tr").Select(r => string.Join("|", r.QuerySelectorAll("td").Select(td => td.TextContent.Trim()))).ToArray();

	/// <summary>Logs in as the seeded administrator and lands on the menu.</summary>
	public Browser LoginAdmin(string login = Site.AdminLogin, string password = Site.AdminPassword)
	{
		Get(Site.Base + "exchangeLogin/login.aspx");
		// The login is submitted by clicking cmdSubmit with the two text fields filled in.
		return Click("cmdSubmit", ("txtLoginID", login), ("txtPassword", password));
	}
}
