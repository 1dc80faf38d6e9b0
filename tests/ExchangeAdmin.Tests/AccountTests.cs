/*
 * Drives the admin and company-user sign-in pages through a Browser and checks each outcome three
 * ways: where the browser lands, what the page says, and what the database, the audit log and the
 * outgoing mail recorded. Most tests sign in with LoginAdmin or UserLogin and then request a gated
 * page. Whether that page opens or sends the browser back to the login page depends on the session
 * together with the token cookie that Cookie reads. Counts are taken before an action (audit rows,
 * the mail mark) and compared after it, so rows left by earlier runs do not change the outcome.
 */
using Xunit;

namespace ExchangeAdmin.Tests;

/// <summary>
/// Admin login, entry page, logout, change password, company-user login, unlock, under construction,
/// on the rows of tests/data/02_accounts.sql (password acct-pass1).
/// </summary>
public class AccountTests
{
	/// <summary>
	/// Shared password of every account these tests sign in with; only the change-password test
	/// replaces it, and only on its own account.
	/// </summary>
	const string Password = "acct-pass1";

	/// <summary>
	/// Reads the token cookie the site sets at login, or null when the jar holds none for the base
	/// address; tests compare its value across requests to see whether it changed.
	/// </summary>
	static string Cookie(Browser b) => b.Cookies.GetCookies(new Uri(Site.Base))["testvalue"]?.Value;

	static Browser UserLogin(Browser b, string login, string password)
	{
		// Opens the user login page first so that the click submits the form that page rendered,
		// then posts the name and password through the submit button.
		b.Get(Site.Base + "LoginZalvitroUser/LoginZalvitroUser.aspx");
		return b.Click("cmdsubmit", ("txtUserName", login), ("txtPassword", password));
	}

	[Fact]
	public void AdminLoginOpensTheSessionAndLogsIt()
	{
		// Audit rows for this admin are counted before login, so exactly one new row is expected
		// whatever earlier runs left.
		int audits = Site.Audits(11, "900101");
		var b = new Browser().LoginAdmin("acct_admin", Password);
		// A successful admin login lands on the home page with keyvalue=login, while a company
		// user lands on keyvalue=loginbseuser.
		Assert.Equal(Site.Base + "home/index.aspx?keyvalue=login", b.Url.ToString());
		Assert.NotNull(Cookie(b));
		Assert.Equal(audits + 1, Site.Audits(11, "900101"));
		// The session and the token cookie let a gated page open.
		b.Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.EndsWith("underConstruction/underConstruction.aspx", b.Url.ToString());
	}

	[Fact]
	public void AdminLoginLocksTheThirdWrongPassword()
	{
		var b = new Browser();
		// Counting for acct_lock: this is wrong attempt 1. The next wrong try for the same id is
		// attempt 2 and still leaves the row unlocked. The third both sets the lock and already
		// answers with the lock message.
		Assert.Equal("You entered wrong password", b.LoginAdmin("acct_lock", "wrong").Text("lblMessage"));
		// An unknown id has its own message and does not count; another id's wrong passwords count
		// for that id alone.
		Assert.Equal("You entered wrong login id or password", b.LoginAdmin("acct_nobody", "wrong").Text("lblMessage"));
		// Each acct_drain try uses a fresh Browser, so the two failures share no session and reach
		// only that id's counter; two stay below the lock, as the check on its row confirms.
		for (int i = 0; i < 2; i++)
			Assert.Equal("You entered wrong password", new Browser().LoginAdmin("acct_drain", "wrong").Text("lblMessage"));
		Assert.Equal("You entered wrong password", b.LoginAdmin("acct_lock", "wrong").Text("lblMessage"));
		// Checked between attempts two and three: two wrong passwords alone do not set the lock.
		Assert.Equal(0, Site.Count("SELECT count(*) FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900102 AND ISLOCKED = 1"));
		Assert.Equal("Your Account has been locked please contact to your system admin", b.LoginAdmin("acct_lock", "wrong").Text("lblMessage"));
		Assert.Equal(0, Site.Count("SELECT count(*) FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900103 AND ISLOCKED = 1"));
		// The stored counter ends at 3 and the lock flag reads back as a boolean true.
		var row = Site.Query("SELECT WRONG_PASSWORD_ATTEMPTS, ISLOCKED FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900102").Rows[0];
		Assert.Equal(3, row[0]);
		Assert.Equal(true, row[1]);
		// The right password no longer opens a session.
		Assert.Equal("Your login and password has been blocked.", b.LoginAdmin("acct_lock", Password).Text("lblMessage"));
		// The blocked login opened no session, so the gated page still redirects to login.
		b.Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
	}

	[Fact]
	public void EntryPageRotatesTheTokenOrSendsToLogin()
	{
		// With no session at all, the entry page redirects to login.
		var b = new Browser().Get(Site.Base + "index.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
		b.LoginAdmin("acct_admin", Password);
		string before = Cookie(b);
		// Once logged in, the entry page lands on the home page without the keyvalue query and
		// sets a new token value, compared against the one from login.
		b.Get(Site.Base + "index.aspx");
		Assert.Equal(Site.Base + "home/index.aspx", b.Url.ToString());
		Assert.NotEqual(before, Cookie(b));
		// The rotated cookie still opens the gated page.
		b.Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.EndsWith("underConstruction/underConstruction.aspx", b.Url.ToString());
		// A session without the token cookie (expired or blocked) leads to login too.
		b.Cookies.GetCookies(new Uri(Site.Base))["testvalue"].Expired = true;
		b.Get(Site.Base + "index.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
	}

	[Fact]
	public void LogoutEndsTheSession()
	{
		int audits = Site.Audits(47, "900101");
		var b = new Browser().LoginAdmin("acct_admin", Password);
		// Logout lands on the login page and writes one audit row under its own code.
		b.Get(Site.Base + "zalvitroLogin/logout.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
		Assert.Equal(audits + 1, Site.Audits(47, "900101"));
		// The browser still sends the last token cookie; without the session it leads to login.
		Assert.NotNull(Cookie(b));
		b.Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
	}

	[Fact]
	public void UnderConstructionOpensOnlyAfterLogin()
	{
		// Requested without a session the page redirects; the same browser then signs in and the
		// page renders its text.
		var b = new Browser().Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.EndsWith("exchangeLogin/login.aspx", b.Url.ToString());
		b.LoginAdmin("acct_admin", Password).Get(Site.Base + "underConstruction/underConstruction.aspx");
		Assert.Contains("Under construction", b.Html);
	}

	[Fact]
	public void ChangePasswordStoresTheNewHashAndMailsTheAdmin()
	{
		// A dedicated account is used because this test really changes the password, which would
		// break the tests that sign in as acct_admin with the shared one.
		var b = new Browser().LoginAdmin("acct_chpw", Password).Get(Site.Base + "passwordchange/zalvitroChangePassword.aspx");
		// Only mail sent after this mark is returned by MailSince, so just the message from this
		// change is searched.
		long mark = Site.MailMark();
		b.Click("cmdChangePassword", ("txtOldPassword", Password), ("txtNewPassword", "acct-newpass"), ("txtNewPasswordRetype", "acct-newpass"));
		Assert.Equal("Your password has been changed", b.Alerts);
		// The column holds the hash of the new password, computed here with Site.Md5, not the text
		// itself.
		Assert.Equal(Site.Md5("acct-newpass"), Site.Scalar("SELECT PASSWORD FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900104"));
		string mail = Site.MailSince(mark);
		Assert.Contains("To: <acct_chpw@exchange.example>", mail);
		Assert.Contains("Subject: CorpFiling Admin - Your password has been updated.", mail);
		Assert.Contains("You have changed your password", mail);
		// A fresh browser signs in with the new password to show it works at login and not only in
		// the stored hash.
		var next = new Browser().LoginAdmin("acct_chpw", "acct-newpass");
		Assert.Equal(Site.Base + "home/index.aspx?keyvalue=login", next.Url.ToString());
	}

	[Fact]
	public void ChangePasswordNeedsTheOldPasswordAndTheSameNewOneTwice()
	{
		var b = new Browser().LoginAdmin("acct_admin", Password).Get(Site.Base + "passwordchange/zalvitroChangePassword.aspx");
		// A wrong old password is refused with an alert even though both new fields match.
		b.Click("cmdChangePassword", ("txtOldPassword", "wrong"), ("txtNewPassword", "acct-other"), ("txtNewPasswordRetype", "acct-other"));
		Assert.Equal("You have entered wrong password in the old password field", b.Alerts);
		// A retype that differs fails the validators: nothing is changed.
		b.Click("cmdChangePassword", ("txtOldPassword", Password), ("txtNewPassword", "acct-other"), ("txtNewPasswordRetype", "acct-typo"));
		// No alert is raised at all for the mismatched retype.
		Assert.Equal("", b.Alerts);
		// After both attempts the stored hash is still that of the shared password.
		Assert.Equal(Site.Md5(Password), Site.Scalar("SELECT PASSWORD FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE ADMIN_ID = 900101"));
	}

	[Fact]
	public void CompanyUserLoginGoesToTheMenu()
	{
		var b = UserLogin(new Browser(), "acct_user", Password);
		Assert.Equal(Site.Base + "home/index.aspx?keyvalue=loginbseuser", b.Url.ToString());
	}

	[Fact]
	public void CompanyUserLoginLocksTheThirdWrongPassword()
	{
		var b = new Browser();
		// Same counting as on the admin page, but on the user table's _1 columns and shown in
		// lblmsg: attempts one and two warn, and the third locks and answers with the lock
		// message.
		Assert.Equal("You entered wrong password", UserLogin(b, "acct_ulock", "wrong").Text("lblmsg"));
		Assert.Equal("You entered wrong login id or password", UserLogin(b, "acct_nobody", "wrong").Text("lblmsg"));
		for (int i = 0; i < 2; i++)
			Assert.Equal("You entered wrong password", UserLogin(new Browser(), "acct_udrain", "wrong").Text("lblmsg"));
		Assert.Equal("You entered wrong password", UserLogin(b, "acct_ulock", "wrong").Text("lblmsg"));
		Assert.Equal("Your Account has been locked please contact to your system admin", UserLogin(b, "acct_ulock", "wrong").Text("lblmsg"));
		// The two failures of acct_udrain leave its row unlocked.
		Assert.Equal(0, Site.Count("SELECT count(*) FROM ZALVITRO_USER_MASTER WHERE USER_ID = 900113 AND ISLOCKED_1 = 1"));
		var row = Site.Query("SELECT WRONG_PASSWORD_ATTEMPTS_1, ISLOCKED_1 FROM ZALVITRO_USER_MASTER WHERE USER_ID = 900112").Rows[0];
		Assert.Equal(3, row[0]);
		Assert.Equal(true, row[1]);
		Assert.Equal("Your login and password has been blocked.", UserLogin(b, "acct_ulock", Password).Text("lblmsg"));
		// A blocked user stays on the user login page.
		Assert.EndsWith("LoginZalvitroUser/LoginZalvitroUser.aspx", b.Url.ToString());
	}

	[Fact]
	public void UnlockListsTheLockedUsersAndUnlocksOne()
	{
		var b = new Browser().LoginAdmin("acct_admin", Password).Get(Site.Base + "unlockAccounts/Unlock_Account.aspx");
		// Reads the drop-down options again on each call, so every check sees the list the latest
		// response rendered, with the SelectUser placeholder first.
		List<string> Users() => b.Document.QuerySelectorAll("#userNameDblist option").Select(o => o.TextContent).ToList();

		// A code that matches no company with locked users leaves only the placeholder and raises
		// the alert.
		b.Click("submitButton", ("txtScripCode", "900102"));
		Assert.Equal("The Company with this  code does not exist or no users with locked accounts for this company", b.Alerts);
		Assert.Equal(new[] { "SelectUser" }, Users());

		// By scrip code and by NSE symbol: the locked users only, not the company's open one.
		b.Click("submitButton", ("txtScripCode", "900101"));
		// Sorted with an ordinal comparer so that only which users are listed is checked, not the
		// order the page gives them in.
		Assert.Equal(new[] { "SelectUser", "acct_locked1", "acct_locked2" }, Users().Order(StringComparer.Ordinal));
		b.Click("submitButton", ("txtScripCode", "ACCTLOCK"));
		Assert.Equal(new[] { "SelectUser", "acct_locked1", "acct_locked2" }, Users().Order(StringComparer.Ordinal));

		// Choosing user 900121 posts the drop-down back with that value, which fills the name and
		// mail labels.
		b.PostBack("userNameDblist", "", ("userNameDblist", "900121"));
		Assert.Equal("Lena Locked", b.Text("UserNamelbl"));
		Assert.Equal("lena@company.example", b.Text("UserEmaillbl"));

		long mark = Site.MailMark();
		// Unlocking clears both attempt counters and both lock flags of the row and mails the
		// user.
		b.Click("unlockUserButton");
		Assert.Equal("Account is unlocked successfully", b.Alerts);
		var row = Site.Query("SELECT WRONG_PASSWORD_ATTEMPTS_1, WRONG_PASSWORD_ATTEMPTS_2, ISLOCKED_1, ISLOCKED_2 FROM ZALVITRO_USER_MASTER WHERE USER_ID = 900121").Rows[0];
		Assert.Equal(new object[] { 0, 0, false, false }, row.ItemArray);
		string mail = Site.MailSince(mark);
		Assert.Contains("To: <lena@company.example>", mail);
		Assert.Contains("Subject: CorpFilingAdmin Admin - Your account has been unlocked", mail);
		Assert.Contains("Dear Lena Locked ,", mail);
		// The unlocked user drops out of the list; with one name left no sorting is needed.
		Assert.Equal(new[] { "SelectUser", "acct_locked2" }, Users());
		// The mail label is left holding a single space.
		Assert.Equal(" ", b.Text("LblMail"));
	}
}
