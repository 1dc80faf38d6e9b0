/*
 * Renders an approval list page with seven DataGrids, each filled from its own stored procedure.
 * Every request first needs a session "evroTraID" and a "testvalue" cookie equal to the uppercase
 * MD5 hex of the session's "saltvalue". After a match, Page_Load stores a fresh salt and sends its
 * digest back as the new cookie, so each request must carry the cookie set by the one before.
 * Page_Load then builds Conn, which every fill method shares. Grids are filled only on first load,
 * and each paging handler sets its grid's page index and refills only that grid.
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

namespace EvroTra.ApproveList
{
	public class ApproveList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgcorpannouncement;
		protected System.Web.UI.WebControls.DataGrid dGridApproveList;
		/// <summary>
		/// Created anew in every Page_Load, postbacks included; the paging handlers run after Load
		/// and rely on it being set by then.
		/// </summary>
		private SqlConnection Conn;
		protected System.Web.UI.WebControls.DataGrid dgcompfactsheet;
		protected System.Web.UI.WebControls.DataGrid dgComplReport;
		protected System.Web.UI.WebControls.DataGrid dgShareholdingPattern;
		protected System.Web.UI.WebControls.DataGrid dgSAST;
		protected string ConnectionString="";
		protected System.Web.UI.WebControls.DataGrid dgInsiderTrading;
		/// <summary>
		/// Holds the incoming "testvalue" cookie during the check, then is replaced by the outgoing
		/// cookie carrying the new digest.
		/// </summary>
		protected System.Web.HttpCookie cookie;
		private void Page_Load(object sender, System.EventArgs e)
		{
			//added to avoid checking authentication for logged out users
			if(  HttpContext.Current.Session["evroTraID"]==null)
			{
				// Redirect ends the response by default, so a session without evroTraID never
				// reaches the queries.
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				


				// Requires Session["saltvalue"] whenever evroTraID is set; if it is missing,
				// ToString is called on null and throws NullReferenceException.
				String password_salt=Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 saltMd5 = CryptoSysAPI.Md5.Instance();
				saltMd5.Init();
				saltMd5.AddData(password_salt);
				// string.Equals below is ordinal and case-sensitive, so only a cookie holding this
				// exact uppercase hex passes.
				String genrate_value=saltMd5.HexDigest().ToUpper();
			
				cookie = Request.Cookies["testvalue"];
				// A missing cookie gives null, and Equals(null) is false, so such a request is
				// redirected like one with a wrong value.
				String cookie_value=cookie==null ? null : cookie.Value;
				if (!genrate_value.Equals(cookie_value)){
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else{ 

					// Rotation happens only after a match, so a later request that sends the old
					// cookie again fails the comparison.
					GeneratingSaltlb.generatingsalt saltGenerator = new GeneratingSaltlb.generatingsalt();
					String new_Salt= saltGenerator.returnrandomstring();

					Session["saltvalue"]=new_Salt;

					CryptoSysAPI.Md5 newSaltMd5 = CryptoSysAPI.Md5.Instance();
					newSaltMd5.Init();
					newSaltMd5.AddData(new_Salt);
					String newSalt_Value=newSaltMd5.HexDigest().ToUpper();


					// No expiry is set, so this is a browser-session cookie; the next request must
					// send this value to pass the check.
					cookie= new HttpCookie("testvalue");
					cookie.Value =newSalt_Value;
					Response.Cookies.Add(cookie);}
			}
				
				// Runs on every request that passes the check, including postbacks, because the
				// handlers need Conn. The setting is Base64-decoded and read as ASCII; invalid
				// Base64 throws FormatException.
				byte[] connectionStringBytes=Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString=System.Text.Encoding.ASCII.GetString(connectionStringBytes);
				Conn=new SqlConnection(ConnectionString);
		
			   // On postbacks the grids render from view state until a paging handler refills one.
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
		/// InitializeComponent runs before base.OnInit so Page_Load and the grid handlers are
		/// attached before Load and the postback events fire.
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
			this.dGridApproveList.SelectedIndexChanged += new System.EventHandler(this.dGridApproveList_SelectedIndexChanged);
			this.dgcorpannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcorpannouncement_PageIndexChanged);
			this.dgcorpannouncement.SelectedIndexChanged += new System.EventHandler(this.dgcorpannouncement_SelectedIndexChanged);
			this.dgcompfactsheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompfactsheet_PageIndexChanged);
			this.dgComplReport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgComplReport_PageIndexChanged);
			this.dgShareholdingPattern.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgShareholdingPattern_PageIndexChanged);
			this.dgSAST.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSAST_PageIndexChanged);
			this.dgSAST.SelectedIndexChanged += new System.EventHandler(this.dgSAST_SelectedIndexChanged);
			this.dgInsiderTrading.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgInsiderTrading_PageIndexChanged);
			this.dgInsiderTrading.SelectedIndexChanged += new System.EventHandler(this.dgInsiderTrading_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
				
		public void showDataGridApproveList()
		{   
			

			// The name is sent as command text with the default CommandType.Text and runs the
			// procedure without parameters. Fill opens Conn if it is closed and closes it again,
			// so the shared connection is closed between fills.
			SqlDataAdapter myCommand=new SqlDataAdapter("ApproveList_ShowCompanyFiling_sp",Conn);
			DataSet myDataSet = new DataSet();                  
			myCommand.Fill(myDataSet);
			// With no DataMember the grid shows the DataSet's first table, and CurrentPageIndex
			// picks which page of its rows renders.
			dGridApproveList.DataSource=myDataSet;
			dGridApproveList.DataBind();
	

		}
		public void showDataGridAnnouncemet() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewAnnouncementApproveList_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgcorpannouncement.DataSource = myDataSet;
			dgcorpannouncement.DataBind();
		}


		public void showDataGridFactsheet() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewCompanyFactsheetApproveList_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			// Tables[0] needs at least one result set from the procedure, or the indexer throws
			// IndexOutOfRangeException.
			numberOfRecords = myDataSet.Tables[0].Rows.Count;			
			dgcompfactsheet.DataSource=myDataSet;
			dgcompfactsheet.DataBind();
	
		}
		
		public void showDataGridComplianceReport()
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewComplianceReportApproveList_sp",Conn);
			DataSet myDataSet=new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			numberOfRecords=myDataSet.Tables[0].Rows.Count;
			dgComplReport.DataSource=myDataSet;
			dgComplReport.DataBind();
		}

		public void showDataGridShareholingPattern() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewShareholdingPatternApproveList_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			int numberOfRecords=0;
			numberOfRecords = myDataSet.Tables[0].Rows.Count;			
			dgShareholdingPattern.DataSource=myDataSet;
			dgShareholdingPattern.DataBind();

		}

		public void showDataGridSAST() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewSAST_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgSAST.DataSource=myDataSet;
			dgSAST.DataBind();
		}

		public void showDataGridInsiderTrading() 
		{
			SqlDataAdapter myCommand=new SqlDataAdapter("ViewInsiderTrading_sp",Conn);
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			dgInsiderTrading.DataSource=myDataSet;
			dgInsiderTrading.DataBind();
		}



		/// <summary>
		/// Runs on postback after Page_Load, which did not refill the grid. The index is set before
		/// rebinding so the fresh query renders the requested page; clicking page 3 gives
		/// NewPageIndex 2.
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


        private void dgInsiderTrading_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgInsiderTrading.CurrentPageIndex=e.NewPageIndex;			
			showDataGridInsiderTrading();
		}

		private void dgSAST_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgSAST.CurrentPageIndex=e.NewPageIndex;			
			showDataGridSAST();
		}


    
		private void dgcorpannouncement_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void dGridApproveList_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void dgSAST_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void dgInsiderTrading_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}




	}
}
