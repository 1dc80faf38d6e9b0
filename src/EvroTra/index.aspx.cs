/*
 * Guards the entry page with a token that changes on every request: the session holds a random
 * salt, and the "testvalue" cookie must hold the uppercased hex digest that CryptoSysAPI.Md5
 * computes over that salt. A missing session id or a cookie that does not match sends the user to
 * the login page. On a match, a new salt replaces the session value and its digest is sent as the
 * new cookie, so each cookie value passes only once; the request then moves on to home/index.aspx.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace EvroTra
{
	public class index : System.Web.UI.Page
	{
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(HttpContext.Current.Session["evroTraID"]==null)
			
				HttpContext.Current.Response.Redirect("exchangeLogin/login.aspx");
	
			else
			{				
				
					
                // Session["saltvalue"] must already be set when the session id is present; a
                // missing value throws on ToString.
                string strsalt = Session["saltvalue"].ToString();
                CryptoSysAPI.Md5 objSaltMd5 = CryptoSysAPI.Md5.Instance();
                objSaltMd5.Init();
                objSaltMd5.AddData(strsalt);
                string strSaltHash = objSaltMd5.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                string strcookie = cookie == null ? null : cookie.Value;
                // A null cookie value never equals the digest, so an absent cookie also redirects.
                if (!strSaltHash.Equals(strcookie))
                {                  
                    HttpContext.Current.Response.Redirect("exchangeLogin/login.aspx");
                }

                else
                {
                    
                   GeneratingSaltlb.generatingsalt objSalt = new GeneratingSaltlb.generatingsalt();
                    string newsalt = objSalt.returnrandomstring();
                    Session["saltvalue"] = newsalt;
                    CryptoSysAPI.Md5 objMd5 = CryptoSysAPI.Md5.Instance();
                    objMd5.Init();
                    objMd5.AddData(newsalt);
                    string newhash = objMd5.HexDigest().ToUpper();
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = newhash;
                    Response.Cookies.Add(cookie);
                }

				
				// Response.Redirect ends the response, so a login redirect above never gets this
				// far.
				HttpContext.Current.Response.Redirect("home/index.aspx");
			}
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Forms Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

			this.Load += new System.EventHandler(this.Page_Load);

		}
        protected HttpCookie cookie;
#endregion
	}
}
