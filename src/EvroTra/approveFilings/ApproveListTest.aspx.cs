/*
 * Runs the same login check, cookie check and salt rotation as ApproveList over the same seven
 * grids. Here every grid is filled from a _Test procedure or ApproveListTest_ShowCompanyFiling_sp.
 * The "testvalue" cookie must equal the uppercase MD5 hex of the session salt, and a match stores
 * a new salt and sends its digest back, so consecutive requests must carry the latest cookie. Conn
 * is built on every request and shared by all fill methods, and each paging handler refills only
 * its own grid. No SelectedIndexChanged handlers are attached here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using EvroTra.approveList;

namespace EvroTra.approveFilings
{
	public class ApproveListTest : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dGridApproveList;
		protected System.Web.UI.WebControls.DataGrid dgcorpannouncement;
		protected System.Web.UI.WebControls.DataGrid dgcompfactsheet;
		protected System.Web.UI.WebControls.DataGrid dgComplReport;
		protected System.Web.UI.WebControls.DataGrid dgShareholdingPattern;
		protected System.Web.UI.WebControls.DataGrid dgSAST;
		protected System.Web.UI.WebControls.DataGrid dgInsiderTrading;
		protected string ConnectionString="";        
		private SqlConnection Conn;
		protected System.Web.HttpCookie cookie;
		private void Page_Load(object sender, System.EventArgs e)
		{
			//added to avoid checking authentication for logged out users
			if(  HttpContext.Current.Session["evroTraID"]==null)
			{
				// Redirect ends the response by default, so a request without evroTraID reaches
				// neither the cookie check nor the queries.
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{


				// Requires Session["saltvalue"] to be set; if it is missing, ToString on null
				// throws NullReferenceException.
				String password_salt=Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 md5 = CryptoSysAPI.Md5.Instance();
				md5.Init();
				md5.AddData(password_salt);
				String genrate_value=md5.HexDigest().ToUpper();
			
				cookie = Request.Cookies["testvalue"];
				// A missing cookie gives null, and the ordinal Equals returns false for null, so
				// such a request is redirected.
				String server_value=cookie==null ? null : cookie.Value;
				if (!genrate_value.Equals(server_value)){
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else{ 

					GeneratingSaltlb.generatingsalt genrate = new GeneratingSaltlb.generatingsalt();
					String new_Salt= genrate.returnrandomstring();

					// The session salt is replaced before the cookie is written, so the session
					// and the cookie sent back describe the same salt.
					Session["saltvalue"]=new_Salt;

					CryptoSysAPI.Md5 newMd5 = CryptoSysAPI.Md5.Instance();
					newMd5.Init();
					newMd5.AddData(new_Salt);
					String new_Value=newMd5.HexDigest().ToUpper();


					cookie= new HttpCookie("testvalue");
					cookie.Value =new_Value;
					Response.Cookies.Add(cookie);}
			}
				
				// Runs on postbacks too, because the paging handlers fire after Load and use Conn.
				// The setting is Base64-decoded and read as ASCII; invalid Base64 throws
				// FormatException.
				byte[] textasbytes=Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString=System.Text.Encoding.ASCII.GetString(textasbytes);
				Conn=new SqlConnection(ConnectionString);
		
			   // Grids fill only on the first GET; on postbacks they render from view state unless
			   // a paging handler refills one.
			   if(!IsPostBack)
			   {
                showDataGridApproveList();
				showDataGridAnnouncemet() ;
				showDataGridFactsheet();
				showDataGridComplianceReport();
				showDataGridShareholingPattern();
				showDataGridSAST();
				showDataGridInsiderTrading();
			   }

			

		}

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers, Page_Load among them, are attached before base.OnInit so they are in place
		/// before Load fires.
		/// </summary>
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
			this.dGridApproveList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dGridApproveList_PageIndexChanged);
			this.dgcorpannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcorpannouncement_PageIndexChanged);
			this.dgcompfactsheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompfactsheet_PageIndexChanged);
			this.dgComplReport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgComplReport_PageIndexChanged);
			this.dgShareholdingPattern.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgShareholdingPattern_PageIndexChanged);
			this.dgSAST.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSAST_PageIndexChanged);
			this.dgInsiderTrading.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgInsiderTrading_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
				
		public void showDataGridApproveList()
		{   
			

			// The name runs as command text with the default CommandType.Text and no parameters;
			// Fill opens Conn if closed and closes it again afterwards.
			SqlDataAdapter myCommand=new SqlDataAdapter("ApproveListTest_ShowCompanyFiling_sp",Conn);
			DataSet myDataSet = new DataSet();                  
			myCommand.Fill(myDataSet);
			dGridApproveList.DataSource=myDataSet;
			dGridApproveList.DataBind();
	

		}
		public void showDataGridAnnouncemet() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewAnnouncementApproveList_Test_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgcorpannouncement.DataSource = myDataSet;
			dgcorpannouncement.DataBind();
		}


		public void showDataGridFactsheet() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewCompanyFactsheetApproveList_Test_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			// Tables[0] needs the procedure to return at least one result set, or the indexer
			// throws IndexOutOfRangeException.
			numberOfRecords = myDataSet.Tables[0].Rows.Count;			
			dgcompfactsheet.DataSource=myDataSet;
			dgcompfactsheet.DataBind();
	
		}
		
		public void showDataGridComplianceReport()
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewComplianceReportApproveList_Test_sp",Conn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			numberOfRecords=myDataSet.Tables[0].Rows.Count;
			dgComplReport.DataSource=myDataSet;
			dgComplReport.DataBind();
		}

		public void showDataGridShareholingPattern() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewShareholdingPatternApproveList_Test_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			numberOfRecords = myDataSet.Tables[0].Rows.Count;			
			dgShareholdingPattern.DataSource=myDataSet;
			dgShareholdingPattern.DataBind();

		}

		public void showDataGridSAST() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewSAST_Test_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgSAST.DataSource=myDataSet;
			dgSAST.DataBind();
		}

		public void showDataGridInsiderTrading() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewInsiderTrading_Test_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgInsiderTrading.DataSource=myDataSet;
			dgInsiderTrading.DataBind();
		}



		/// <summary>
		/// Setting CurrentPageIndex before re-querying makes the rebind render the requested page;
		/// page 3 arrives as NewPageIndex 2.
		/// </summary>
		private void dGridApproveList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dGridApproveList.CurrentPageIndex=e.NewPageIndex;			
			showDataGridApproveList();
		}

		private void dgcorpannouncement_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcorpannouncement.CurrentPageIndex=e.NewPageIndex;			
			showDataGridAnnouncemet();
		}

		private void dgcompfactsheet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgcompfactsheet.CurrentPageIndex=e.NewPageIndex;			
			showDataGridFactsheet();
		}

		private void dgComplReport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgComplReport.CurrentPageIndex=e.NewPageIndex;			
			showDataGridComplianceReport();
		}

		private void dgShareholdingPattern_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgShareholdingPattern.CurrentPageIndex=e.NewPageIndex;			
			showDataGridShareholingPattern();
		}


        private void dgSAST_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgSAST.CurrentPageIndex=e.NewPageIndex;			
			showDataGridSAST();
		}

		/// <summary>
		/// Refills only the insider trading grid; the other grids keep their view-state rows on
		/// this postback.
		/// </summary>
		private void dgInsiderTrading_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgInsiderTrading.CurrentPageIndex=e.NewPageIndex;			
			showDataGridInsiderTrading();
		}



    
	}
}
