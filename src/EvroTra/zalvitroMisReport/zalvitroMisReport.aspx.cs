/*
 * Lists active users of type 1 together with their company's details in a paged grid and exports
 * it as an Excel attachment. Every request decodes the connection string, rebinds the grid, then
 * checks the session and the rotating salt cookie. The page index is kept in ViewState so
 * rebinding on later postbacks stays on the chosen page.
 */
#region NameSpaces

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.IO;
using System.Web.UI.HtmlControls;
using logUtility;

#endregion

namespace EvroTra.zalvitroMisReport
{
	/// <summary>
	/// FillCompany runs from Page_Load on every request, postbacks included, so event handlers see
	/// a grid that was already bound once.
	/// </summary>
	public class zalvitroMisReports : System.Web.UI.Page
	{
	
		#region

		protected System.Web.UI.WebControls.DataGrid dgCompany;
		protected System.Web.UI.WebControls.Label lbldisplay4;

		private System.Data.SqlClient.SqlConnection Conn;
		private string ConnectionString;
		private System.Data.SqlClient.SqlCommand cmd;
		private System.Data.SqlClient.SqlDataAdapter damp;

		public static decimal dlScriptID;
		#endregion

		#region decalaration of button		
		protected System.Web.UI.WebControls.Button btnExport;
		#endregion

		//the current page index of datagrid is kept per user in ViewState["intStatus"], not in this variable;
		public static int intStatus;

		#region cookie declaration
		protected System.Web.HttpCookie cookie;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{			
			#region DecryptedConnection string
			// The connection string is decoded first because FillCompany needs it.
			byte[] b = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(b);
			#endregion

			#region Filling company grid
			FillCompany();
			#endregion

			#region Cookie Manuplation
			if(System.Web.HttpContext.Current.Session["evroTraID"]==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				#region new cookie handling
				// Same rotating cookie check as the other pages: the cookie must equal the
				// upper-case MD5 hex of the session salt, after which a new salt and cookie
				// replace the old ones.
				string salt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 MD51=CryptoSysAPI.Md5.Instance();
				MD51.Init();
				MD51.AddData(salt);
				string saltHash=MD51.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string cookieValue = cookie.Value;

				if (!(saltHash.Equals(cookieValue)))
				{
					Session.Abandon();
					Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					GeneratingSaltlb.generatingsalt objsalt= new GeneratingSaltlb.generatingsalt();
					string newSalt=objsalt.returnrandomstring();
					Session["saltvalue"]= newSalt;
					CryptoSysAPI.Md5 MD52=CryptoSysAPI.Md5.Instance();
					MD52.Init();
					MD52.AddData(newSalt);
					string newSaltHash=MD52.HexDigest().ToUpper();
					cookie=new HttpCookie("testvalue");
					cookie.Value=newSaltHash;
					Response.Cookies.Add(cookie);

				}
				#endregion
			}
			
			#endregion
		}

		#region User Defined Fucntions
		
		/// <summary>
		/// Binds the Grid With The Company Break Up 
		/// </summary>
		public void FillCompany()
		{
			string Query="";
			
			// The address is built by joining the REG_ parts with '+'; under SQL Server's default
			// null handling one NULL part makes the whole ADDRESS NULL.
			Query="SELECT a.SCRIP_ID,b.SCRIP_NAME,b.ZALVITRO_SCRIP_CODE,b.NSE_SYMBOL,a.LOGIN_ID,a.NAME,a.EMAIL_ID,a.CELL_NO,a.ADDRESS,a.OFF_NO,a.RES_NO, b.REG_ADDR +' '+ b.REG_CITY +' '+ b.REG_STATE +' '+ b.REG_PIN  As ADDRESS, b.REG_PHNO , b.REG_FAX , b.COMPANY_URL  FROM ZALVITRO_USER_MASTER As a , ZALVITRO_COMPANY_MASTER As b WHERE a.USERTYPE=1 AND a.IS_ACTIVE=1 AND a.SCRIP_ID=b.SCRIP_ID ORDER BY SCRIP_NAME";
			Conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
			Conn.Open();
			cmd = new System.Data.SqlClient.SqlCommand(Query,Conn);
			try
			{
				 damp=new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				damp.Fill(ds);
				if(ds.Tables[0].Rows.Count>0)
				{
					dgCompany.DataSource=ds;
					dgCompany.DataBind(); 
					// Restores the page the user chose, or page 0 when ViewState holds nothing,
					// since Convert.ToInt32(null) is 0.
					dgCompany.CurrentPageIndex=Convert.ToInt32(ViewState["intStatus"]);
				}
				else
				{
					Message.MessageBox.Show("There is no records in Company Master.");
				}
			}
			catch(Exception ex)
			{
				lbldisplay4.Text=ex.Message;
			}
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		
		#endregion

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
			this.dgCompany.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCompany_PageIndexChanged);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgCompany_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgCompany.CurrentPageIndex =e.NewPageIndex;
			// Stored in ViewState so later postbacks, such as the export, stay on this page.
			ViewState["intStatus"]=e.NewPageIndex;
			FillCompany();
		}
		
		// The export renders the grid (with its pager links) outside the form.
		public override void VerifyRenderingInServerForm(Control control) { }

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			#region User Activity Log
			logUtility.IcerslogUtility _IcerslogUtility = new logUtility.IcerslogUtility();
			_IcerslogUtility.Activity(46L);
			#endregion

			// Clearing first drops any buffered page output, so the file holds only the grid HTML.
			Response.Clear();
			Response.AddHeader("content-disposition", "attachment;filename=UserMaster.xls");
			Response.Charset = "";
			Response.Cache.SetCacheability(HttpCacheability.NoCache);
			// The body is an HTML table sent under an .xls name, which Excel opens as a sheet.
			Response.ContentType = "application/vnd.xls";
	
			System.IO.StringWriter stringWrite = new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
			// Only the rows of the current grid page are rendered, since paging is on.
			dgCompany.RenderControl(htmlWrite);
			Response.Write(stringWrite.ToString());
			// End stops the rest of the page from rendering into the download.
			Response.End();
		}
	}
}
