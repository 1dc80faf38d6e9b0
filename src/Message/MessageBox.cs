using System;
using System.Web;
using System.Web.UI;

namespace Message
{
	/// <summary>
	/// Shows a text to the user of the page being served, as a browser alert when the page loads.
	/// </summary>
	public class MessageBox
	{
		public static void Show(string text)
		{
			Page page = HttpContext.Current.Handler as Page;
			string script = "alert(\"" + HttpUtility.JavaScriptStringEncode(text) + "\");";
			if (page != null)
				page.ClientScript.RegisterStartupScript(typeof(MessageBox), Guid.NewGuid().ToString(), script, true);
			else
				HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
		}
	}
}
