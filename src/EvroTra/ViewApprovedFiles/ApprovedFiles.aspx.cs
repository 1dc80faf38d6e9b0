/*
 * Shows three read-only grids, each filled by running one View_Approved_... stored procedure and
 * binding the result to a DataGrid. Page_Load builds the shared connection on every request and
 * binds all three grids only on the first one. On a postback, only the grid whose pager was
 * clicked is queried again and rebound at its new page.
 */
namespace EvroTra.ViewApprovedFiles {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Mail;
	using System.Configuration;
	using System.ComponentModel;
	using System.Web.UI.HtmlControls;
	using System.Web.SessionState;
	using System.Web.UI.WebControls;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;

	public class ApprovedFiles : System.Web.UI.Page {
		protected string ConnectionString = "";
		protected System.Web.UI.WebControls.DataGrid dGridApproveList;
		protected System.Web.UI.WebControls.DataGrid dgcorpannouncement;
		protected System.Web.UI.WebControls.DataGrid dgComplReport;
		
		private System.Data.SqlClient.SqlConnection Conn;
		protected System.Web.HttpCookie cookie;

		private void Page_Load(object sender, System.EventArgs e) {
			// Only evroTraID is checked here. Redirect ends the response, so nothing below runs
			// for a missing login.
			if (System.Web.HttpContext.Current.Session["evroTraID"] == null) {
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}

            // The app setting holds the connection string Base64-encoded, and its bytes are read
            // back as ASCII. Conn is created unopened on postbacks too, because the paging
            // handlers run after Load and query through it.
            byte[] key = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(key);
            Conn = new SqlConnection(ConnectionString);
			if(!IsPostBack) {	
				showDataGridApproveList();
				showDataGridAnnouncemet();
				showDataGridComplianceReport();
				
			}

		}

		public void showDataGridApproveList()
		{
			// A command text that is only a procedure name runs that procedure on SQL Server.
			SqlDataAdapter da = new SqlDataAdapter("View_Approved_Filing_sp", Conn);

			DataSet ds  = new DataSet();
			// Fill opens and closes Conn itself, and a DataGrid given a DataSet with no DataMember
			// binds its first table.
			da.Fill(ds);
			dGridApproveList.DataSource  = ds ;
			dGridApproveList.DataBind() ;
		
		}

		public void showDataGridAnnouncemet()
		{
			SqlDataAdapter da = new SqlDataAdapter("View_Approved_Announcement_Sp", Conn);

			DataSet ds  = new DataSet();
			da.Fill(ds);
			dgcorpannouncement.DataSource  = ds ;
			dgcorpannouncement.DataBind() ;
		}
		public void showDataGridComplianceReport()
		{
			SqlDataAdapter da = new SqlDataAdapter("View_Approved_ComplianceReport_Sp", Conn);

			DataSet ds  = new DataSet();
			da.Fill(ds);
			int rowCount = 0;
			rowCount = ds.Tables[0].Rows.Count;
			dgComplReport.DataSource = ds ;
			dgComplReport.DataBind() ;
		}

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dGridApproveList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dGridApproveList_PageIndexChanged);
			this.dgcorpannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcorpannouncement_PageIndexChanged);
			this.dgComplReport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgComplReport_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dGridApproveList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// The new index must be set before rebinding. The query is run again because the
			// grid's rows are not kept between requests.
			dGridApproveList.CurrentPageIndex = e.NewPageIndex;  
			showDataGridApproveList();
		}

		private void dgcorpannouncement_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// Same pattern as the other pager handlers, for the announcement grid.
			dgcorpannouncement.CurrentPageIndex = e.NewPageIndex;  
			showDataGridAnnouncemet();
		}

		private void dgComplReport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// Same pattern again, for the compliance report grid.
			dgComplReport.CurrentPageIndex = e.NewPageIndex;  
			showDataGridComplianceReport();
		}
	}
}
