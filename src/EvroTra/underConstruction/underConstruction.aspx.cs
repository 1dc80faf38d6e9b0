using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GeneratingSaltlb;
using CryptoSysAPI;
using System.Security.Cryptography;

namespace EvroTra.underConstruction
{
	/// <summary>
	/// Page with no controls of its own; it only enforces the admin session and the rotating cookie
	/// token.
	/// </summary>
	public class underConstruction : System.Web.UI.Page
	{
		protected HttpCookie cookie;
		/// <summary>
		/// A request passes only if session key evroTraID exists and cookie testvalue equals the
		/// uppercase hex MD5 of the session salt.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//if Cookies are disable and session is created then session will be nu with time
			//then it will direct to the login page.
			if (System.Web.HttpContext.Current.Session["evroTraID"] ==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				String SaltValue = Session["saltvalue"].ToString();
				Md5 md5Util = Md5.Instance();
				md5Util.Init();
				md5Util.AddData(SaltValue );
				String messageDigest = md5Util.HexDigest().ToUpper();

				cookie= Request.Cookies["testvalue"];
				// A missing cookie gives null, which never equals the digest, so it counts as a
				// mismatch.
				String browserMD5 = cookie == null ? null : cookie.Value;
				if(!messageDigest.Equals(browserMD5))
				{
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// On success the salt is replaced and a matching cookie issued, so each token
					// value is accepted for one request only.
					generatingsalt rds = new generatingsalt();
					String NewSaltValue = rds.returnrandomstring();
					Session["saltvalue"]= NewSaltValue;
					Md5 md5New = Md5.Instance();
					md5New.Init();
					md5New.AddData(NewSaltValue);
					String NewmessageDigest = md5New.HexDigest().ToUpper();
					cookie= new HttpCookie("testvalue");
					cookie.Value=NewmessageDigest;
					Response.Cookies.Add(cookie);
				}
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
