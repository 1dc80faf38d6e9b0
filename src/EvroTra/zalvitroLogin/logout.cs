/*
 * Logs the user out on load: it abandons the session, removes the cached "strConCat" entry, calls
 * Log.Activity with 47 and sends the browser to the exchange login page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EvroTra.zalvitroLogin
{
	/// <summary>
	/// Summary description for logout.
	/// </summary>
	public class logout : System.Web.UI.Page
	{
		
		#region Web Form Designer generated code
		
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
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			Session.Abandon();
            // HttpContext.Cache is shared by the whole application, so this removes the entry for
            // every user, not just this session.
            System.Web.HttpContext.Current.Cache.Remove("strConCat");
			logUtility.IcerslogUtility Log = new logUtility.IcerslogUtility();
			Log.Activity(47);
			Response.Redirect("../exchangeLogin/login.aspx");
		}
	}
}
