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

namespace EvroTra.ZalvitroViewFilings
{
	/// <summary>
	/// Staff page that lists filings, announcements, governance, factsheet, shareholding, SAST and
	/// insider-trading results. The search mode is kept in ViewState["intStatus"]: 1 single date, 2
	/// date range, 3 company code, 4 rejections in a range, 5 company name. Every paging handler
	/// reruns the query that belongs to that mode.
	/// </summary>
	public class   zalvitroViewFilings : System.Web.UI.Page
	{
		//status for go,between two days, by company id 
		public static int intStatus;


		protected System.Web.UI.WebControls.Button btnAllFilings;
		protected System.Web.UI.WebControls.Label lblDisplay1;

		//date control
		protected EvroTra.menu.DateControl DateControl1;
		protected EvroTra.menu.DateControl DateControl2;
		protected EvroTra.menu.DateControl DateControl3;
		protected EvroTra.menu.DateControl DateControl4;
		protected EvroTra.menu.DateControl DateControl5;
	
		public static string strdate="";
		public static string strfrmdate="";
		public static string strtodate="";
		
		//declaring object
		private SqlConnection Conn;
		/// <summary>
		/// Conn, cmd and damp are shared by every query method, and each method overwrites them.
		/// The queries must run one after another, never one inside another.
		/// </summary>
		private SqlCommand cmd;
		private SqlDataAdapter damp;

		protected System.Web.UI.WebControls.Label lbldisplay2;
		protected System.Web.UI.WebControls.Label lbldisplay3;
		protected System.Web.UI.WebControls.Button btnFrmToDt;
		protected System.Web.UI.WebControls.Button btnRej;
		protected System.Web.UI.WebControls.TextBox txtCompanyCode;
		protected System.Web.UI.WebControls.Button btnCompanyFilings;
		protected System.Web.UI.WebControls.DataGrid dgFilings;
		protected System.Web.UI.WebControls.Label lbldisplay4;
		protected System.Web.UI.WebControls.Label lbldisplay5;
		protected System.Web.UI.WebControls.Label lbldisplay6;
		
		string ConnectionString;

		protected System.Web.UI.WebControls.DataGrid dgannouncement;
		protected System.Web.UI.WebControls.Label lbldisplay7;
		protected System.Web.UI.WebControls.DataGrid dgfactsheet;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgshareholding;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DataGrid dgcompliance;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DataGrid dgsast;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid dginsidertrading;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.Button btnCompanyName;
		protected System.Web.HttpCookie cookie;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This label is hidden on every load. Only a filings query that finds no rows, or the
			// company-code filings query when it fails, shows it again.
			lbldisplay4.Visible =false;

			//ADDED FOR VALIDATION TO CHECK COMPANY CODE
			btnCompanyFilings.Attributes.Add("OnClick","return ValidateForm3();");      

			if(System.Web.HttpContext.Current.Session["evroTraID"] ==null)
			{
				// Response.Redirect with only a URL ends the response, so nothing after it in this
				// request runs for a caller without a session.
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}

			else
			{
				// The cookie "testvalue" must hold the upper-case hex MD5 digest of the salt kept
				// in session. The check uses the salt issued on the previous request, so it has to
				// run before the salt is replaced below.
				string salt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 oMd51 = CryptoSysAPI.Md5.Instance();
				oMd51.Init();
				oMd51.AddData(salt);
				string hash_code = oMd51.HexDigest();
				// HexDigest output is upper-cased so the case-sensitive Equals below matches the
				// form written into the cookie, which is also upper case.
				hash_code = hash_code.ToUpper();
				cookie = Request.Cookies["testvalue"];
				string testvalue = cookie.Value;
				if (!(hash_code.Equals(testvalue)))
				{
					// On a mismatch the session is dropped before redirecting, so the old salt
					// cannot be checked again.
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					//////code for replacing salt value//////
					GeneratingSaltlb.generatingsalt obj = new GeneratingSaltlb.generatingsalt();
					string sessionvalue = obj.returnrandomstring();
					Session["saltvalue"]=sessionvalue;
					CryptoSysAPI.Md5 oMd52 = CryptoSysAPI.Md5.Instance();
					oMd52.Init();
					oMd52.AddData(sessionvalue);
					string secue_hash_code = oMd52.HexDigest();
					secue_hash_code = secue_hash_code.ToUpper();
					cookie = new HttpCookie("testvalue") ;
					cookie.Value = secue_hash_code;
					Response.Cookies.Add(cookie);
				}
			}
			// The connection string is stored base64-encoded in appSettings and decoded as ASCII,
			// so any byte above 127 would come out as '?'. This runs on every load, and postback
			// click and paging events fire after Load, so every query method sees ConnectionString
			// already set.
			byte[] connBytes = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(connBytes);
		}

		/// <summary>
		/// Returns 0 when no search has run yet. No paging branch matches 0, so paging before any
		/// search does nothing. The value must stay a boxed int, because the cast throws
		/// InvalidCastException for any other type.
		/// </summary>
		private int StoredStatus()
		{
			object o = ViewState["intStatus"];
			return o == null ? 0 : (int)o;
		}

		/// <summary>
		/// Returns "" when the key was never stored. Callers pass the result to Convert.ToDateTime,
		/// which cannot parse "", so a date must have been stored by a search button before any
		/// query uses it.
		/// </summary>
		private string StoredDate(string key)
		{
			object o = ViewState[key];
			return o == null ? "" : (string)o;
		}
		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are wired before base.OnInit, so they are attached before Load and the postback
		/// events fire.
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
			this.btnAllFilings .Click += new System.EventHandler(this.btnAllFilings_Click);
			this.btnRej.Click += new System.EventHandler(this.btnRej_Click);
			this.btnFrmToDt.Click += new System.EventHandler(this.btnFrmToDt_Click);
			this.txtCompanyCode.TextChanged += new System.EventHandler(this.txtCompanyCode_TextChanged);
			this.btnCompanyFilings.Click += new System.EventHandler(this.btnCompanyFilings_Click);
			this.btnCompanyName.Click += new System.EventHandler(this.btnCompanyName_Click);
			this.dgFilings.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgFilings_PageIndexChanged);
			this.dgannouncement.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgannouncement_PageIndexChanged);
			this.dgfactsheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgfactsheet_PageIndexChanged);
			this.dgshareholding.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgshareholding_PageIndexChanged);
			this.dgcompliance.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgcompliance_PageIndexChanged);
			this.dgsast.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgsast_PageIndexChanged);
			this.dginsidertrading.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dginsidertrading_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//click to display data for a date
		private void btnAllFilings_Click(object sender, System.EventArgs e)
		{
			// The activity is logged before the date is checked, so a click with no date selected
			// is logged too.
			logUtility.IcerslogUtility obj = new logUtility.IcerslogUtility();
			obj.Activity(27);

			// Every grid goes back to its first page because a new search may return fewer pages.
			// DataBind throws when CurrentPageIndex is past the last page of the new data.
			dgFilings.CurrentPageIndex=0;
			dgannouncement.CurrentPageIndex=0;
			dgfactsheet.CurrentPageIndex=0;
			dgcompliance.CurrentPageIndex=0;
			dgshareholding.CurrentPageIndex=0;
			dgsast.CurrentPageIndex=0;
			dginsidertrading.CurrentPageIndex=0;
			string strdate=DateControl1.CalendarDate;
			if(strdate=="")
			{
				DateControl2.CalendarDate="";
				DateControl3.CalendarDate="";
				DateControl4.CalendarDate="";
				DateControl5.CalendarDate="";

				lblDisplay1.Text="Please select date.";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
			}
			else
			{		ViewState["intStatus"] = 1;
				// The date is stored only with its mode. Paging reruns read it from ViewState
				// instead of the date control, so later changes to the control do not affect paging.
				ViewState["strdate"]=strdate;
				ViewAllFiling();
				ViewAnnouncement();
				viewCompliance();
				// The other date controls and the company code are cleared so the page shows only
				// the criterion that produced the results.
				DateControl2.CalendarDate="";
				DateControl3.CalendarDate="";
				DateControl4.CalendarDate="";
				DateControl5.CalendarDate="";
				txtCompanyCode.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
				lblDisplay1.Text="";
			}
		}
		

		#region "Procedures for a date"
		/// <summary>
		/// Lists announcements for the date stored under "strdate". With no rows, the grid is
		/// hidden and lbldisplay7 explains why. A failure puts the exception message in
		/// lbldisplay7.
		/// </summary>
		public void  ViewAnnouncement()
		{		
			Conn=new SqlConnection(ConnectionString);
			cmd=new SqlCommand("SP_Exchange_VIEWANNOUNCEMENT_SPS",Conn);
			string strdate=StoredDate("strdate");

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the filing date
			SqlParameter parmFilingDate=null;

			//@ if for input parameters
			parmFilingDate=cmd.Parameters.Add("@FilingDate",System.Data.SqlDbType.DateTime,8);
			//direction of the param as input parameter
			parmFilingDate.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@FilingDate"].Value=Convert.ToDateTime(strdate);

			//open the connection to thr database
			Conn.Open();
			// Open sits before the try block, so a connection failure leaves this method with an
			// exception, and the finally block and the label updates are skipped.
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					lbldisplay7.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();

				}	
				else
				{
					dgannouncement.Visible=false;
					lbldisplay7.Visible=true;
					lbldisplay7.Text="There is no Announcement on this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				// The raw exception message is shown in the label. The grid keeps the visibility
				// it had before.
				lbldisplay7.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				// The connection is closed here on both success and failure inside the try block.
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
			
		}
		/// <summary>
		/// Same pattern as ViewAnnouncement, for the compliance grid. Results and errors go to
		/// Label4.
		/// </summary>
		public void viewCompliance()
			{
			
				Conn=new SqlConnection(ConnectionString);
				cmd=new SqlCommand("SP_Exchange_ViewComplianceReport_SPS",Conn);
				string strdate=StoredDate("strdate");
				//specify the type of command as stored procedure
				cmd.CommandType=System.Data.CommandType.StoredProcedure;

				//	create a input parameter to hold the filing date
				SqlParameter parmFilingDate=null;

				//@ if for input parameters
				parmFilingDate=cmd.Parameters.Add("@FilingDate",System.Data.SqlDbType.DateTime,8);
				//direction of the param as input parameter
				parmFilingDate.Direction=System.Data.ParameterDirection.Input;
				//assign the value to the param
				cmd.Parameters["@FilingDate"].Value=Convert.ToDateTime(strdate);

				//open the connection to thr database
				Conn.Open();
				try
				{
				//payload for the adapter(dataset),Associating a command with the adapter.
					damp =new SqlDataAdapter(cmd);
		
				//dataset object
					DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
					damp.Fill(ds);

				//used when records have to be displayed
					if(ds.Tables[0].Rows.Count>0)
					{
						dgcompliance.Visible=true;
						Label4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
						dgcompliance.DataSource=ds;
						dgcompliance.DataBind();

					}	
					else
					{
						dgcompliance.Visible=false;
						Label4.Visible=true;
						Label4.Text="There is no Corporate Governance Report on this date.";
					}

				}
			
				//if exception occurs
				catch (Exception errpre)
				{
					Label4.Text =errpre.Message;
				}
			
				//close the connection
				finally
				{
					Conn.Close();
					cmd.Dispose();
					damp.Dispose();
				}
			}
		#endregion
		
		/// <summary>
		/// Checks run in this order: from date empty, to date empty, to date earlier than from
		/// date. Equal dates pass. For example, from 01/03 and to 01/03 runs a one-day range. Both
		/// strings are parsed with the current thread culture.
		/// </summary>
		private void btnFrmToDt_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility obj = new logUtility.IcerslogUtility();
			obj.Activity(29);

			// The grids this search fills go back to their first page, as the new results may
			// have fewer pages.
			dgFilings.CurrentPageIndex=0;
			dgannouncement.CurrentPageIndex=0;
			dgcompliance.CurrentPageIndex=0;
			string strfrmdate=DateControl2.CalendarDate;
			string strtodate=DateControl3.CalendarDate;
			if(strfrmdate=="")
			{
				lblDisplay1.Text="";		
				DateControl1.CalendarDate="";
				DateControl4.CalendarDate="";
				DateControl5.CalendarDate="";
				lbldisplay2.Text="Please select From Date";
			}
			else if(strtodate=="")
			{
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				DateControl1.CalendarDate="";
				DateControl4.CalendarDate="";
				DateControl5.CalendarDate="";
				lbldisplay3.Text="Please select To Date";
			}
			else if (Convert.ToDateTime(strtodate)<Convert.ToDateTime(strfrmdate))
			{
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				DateControl1.CalendarDate="";
				DateControl4.CalendarDate="";
				DateControl5.CalendarDate="";
				lbldisplay3.Text="To date cannot be less than from date";	
			}
			else
			{
				// Status 2 and the dates are set only after all three checks pass, so a rejected
				// range leaves the previous search in place for paging. The date keys are shared
				// with the rejection search: whichever range search ran last decides them.
				ViewState["intStatus"] = 2;
				ViewState["strfrmdate"]=strfrmdate;
				ViewState["strtodate"]=strtodate;
				FilingBetweenToDate();
				AnnouncementBetweenToDate();
				ComplianceBetweenToDate();
				txtCompanyCode.Text="";
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
			}
		}
		
		#region "Procedures for a date range and company code"
		/// <summary>
		/// Range query for compliance, using the dates stored by whichever range button was pressed
		/// last.
		/// </summary>
		public void ComplianceBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_Compliance_Between_Twodates_SPS",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgcompliance.Visible=true;
					Label4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgcompliance.DataSource=ds;
					dgcompliance.DataBind();

				}	
				else
				{
					dgcompliance.Visible=false;
					Label4.Visible=true;
					Label4.Text="There is no Corporate Governance Report  Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label4.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}

		}
		/// <summary>
		/// Range query for announcements. Results and errors go to dgannouncement and lbldisplay7.
		/// </summary>
		public void AnnouncementBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_ANNOUNCE_BETWEEN_TWO_DATE_SPS",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					lbldisplay7.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();

				}	
				else
				{
					dgannouncement.Visible=false;
					lbldisplay7.Visible=true;
					lbldisplay7.Text="There is no Announcement Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lbldisplay7.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}

		}
		/// <summary>
		/// Single-date filings query. Errors go to lblDisplay1, not lbldisplay4, unlike the
		/// company-code version.
		/// </summary>
		public void  ViewAllFiling()
		{		//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("sp_Exchange_ViewAllFiling_SPS",Conn);
			string strdate=StoredDate("strdate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the filing date
			SqlParameter parmFilingDate=null;

			//@ if for input parameters
			parmFilingDate=cmd.Parameters.Add("@FilingDate",System.Data.SqlDbType.DateTime,8);
			//direction of the param as input parameter
			parmFilingDate.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param,for viewall filing proc
			cmd.Parameters["@FilingDate"].Value=Convert.ToDateTime(strdate);

			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					lbldisplay4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgFilings.DataSource=ds;
					dgFilings.DataBind();

				}	
				else
				{
					dgFilings.Visible=false;
					lbldisplay4.Visible=true;
					lbldisplay4.Text="There is no Filing on this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lblDisplay1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
			
		}
		/// <summary>
		/// Paging mode is read back from ViewState rather than from the static intStatus, so each
		/// user's page keeps its own mode across postbacks. The new page index has to be set before
		/// the query runs, because DataBind renders whichever page is current at that moment.
		/// </summary>
		private void dgFilings_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			//for all filing
			if(intStatus==1)
			{
				dgFilings.CurrentPageIndex =e.NewPageIndex;
				ViewAllFiling();
			}
				//for between two days
			else if(intStatus ==2)
			{
				dgFilings.CurrentPageIndex =e.NewPageIndex;
				FilingBetweenToDate();
			}
				//for company code
			else if(intStatus ==3)
			{
				dgFilings.CurrentPageIndex =e.NewPageIndex;
				FilingCheckedByCompany();
			}
				//for rejection tw odates
			else if(intStatus ==4)
			{
				dgFilings.CurrentPageIndex =e.NewPageIndex;
				RrejBetweenToDate();
			}
				//for company name
			else if(intStatus ==5)
			{
				dgFilings.CurrentPageIndex =e.NewPageIndex;
				FilingCheckedByCompany_Name();
			}

		}

		/// <summary>
		/// Rejected filings between the stored dates. The results share dgFilings and lbldisplay4
		/// with the other filing queries.
		/// </summary>
		public void RrejBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_REJ_BETWEEN_TWO_DATE_SPS",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					lbldisplay4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgFilings.DataSource=ds;
					dgFilings.DataBind();

				}	
				else
				{
					dgFilings.Visible=false;
					lbldisplay4.Visible=true;
					lbldisplay4.Text="There is no Filing Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lblDisplay1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}

		}
		/// <summary>
		/// Filings between the stored dates. This is the query paging reruns for status 2.
		/// </summary>
		public void FilingBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_FILING_BETWEEN_TWO_DATE_SPS",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					lbldisplay4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgFilings.DataSource=ds;
					dgFilings.DataBind();

				}	
				else
				{
					dgFilings.Visible=false;
					lbldisplay4.Visible=true;
					lbldisplay4.Text="There is no Filing Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lblDisplay1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
			
		}

		
		/// <summary>
		/// The posted code is read from the form by the field name txtCompanyCode, so the text box
		/// must render with that name.
		/// </summary>
		public void FilingCheckedByCompany()
		{	
			//to get the fileter 			
			Filterlb.filter obj=new Filterlb.filter();


			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_FILING_CHECKEDBY_COMPANY_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=obj.getfilter(Request.Form["txtCompanyCode"].ToString());
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					lbldisplay4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgFilings.DataSource=ds;
					dgFilings.DataBind();

				}	
				else
				{
					dgFilings.Visible=false;
					lbldisplay4.Visible=true;
					lbldisplay4.Text="There is no Filing on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				// This is the only query that makes its label visible on failure. The other
				// queries only set the text.
				lbldisplay4.Visible=true;
				lbldisplay4.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
			
		}
		#endregion

		//click for company filing single day 
		private void btnCompanyFilings_Click(object sender, System.EventArgs e)
		{
			// Status 3 is set before any query runs. This handler does no server-side check of the
			// code itself.
			ViewState["intStatus"]=3;
			logUtility.IcerslogUtility obj = new logUtility.IcerslogUtility();
			obj.Activity(30);

			// Every grid this search fills goes back to its first page for the new company.
			dgFilings.CurrentPageIndex=0;
			dgfactsheet.CurrentPageIndex=0;
			dgannouncement.CurrentPageIndex=0;
			dgcompliance.CurrentPageIndex=0;
			dgshareholding.CurrentPageIndex=0;
			dgsast.CurrentPageIndex=0;
			dginsidertrading.CurrentPageIndex=0;
			FilingCheckedByCompany();
			AnnouncementCheckedByCompany();
			FactsheetCheckedBYCompany();
			ComplianceCheckedByCompany();
			shareholdingCheckedByCompany();
			SASTCheckedByCompany();
			ITFCheckedByCompany();
			DateControl1.CalendarDate="";
			DateControl2.CalendarDate="";
			DateControl3.CalendarDate="";
			DateControl4.CalendarDate="";
			DateControl5.CalendarDate="";
			lblDisplay1.Text="";
			lbldisplay2.Text="";
			lbldisplay3.Text="";
		}

		/// <summary>
		/// Announcements for the posted company code. The value is sent without changes.
		/// </summary>
		public void AnnouncementCheckedByCompany()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_ANNOUNCE_BY_COMPANY_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					lbldisplay7.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();

				}	
				else
				{
					dgannouncement.Visible=false;
					lbldisplay7.Visible=true;
					lbldisplay7.Text="There is no Announcement on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lbldisplay7.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}

		/// <summary>
		/// Factsheet reports for the posted company code. This grid is filled only by the
		/// company-code and company-name searches.
		/// </summary>
		public void FactsheetCheckedBYCompany()
		{
				
				//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_Factsheet_Checked_By_Company_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;


			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgfactsheet.Visible=true;
					Label1.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgfactsheet.DataSource=ds;
					dgfactsheet.DataBind();

				}	
				else
				{
					dgfactsheet.Visible=false;
					Label1.Visible=true;
					Label1.Text="There is no Company Factsheet Report on this Company Code.";


				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// Insider-trading records for the posted company code. Only the company-code search fills
		/// this grid.
		/// </summary>
		public void ITFCheckedByCompany()
		{
				
				//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_ITF_Checked_By_Company_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dginsidertrading.Visible=true;
					Label5.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dginsidertrading.DataSource=ds;
					dginsidertrading.DataBind();

				}	
				else
				{
					dginsidertrading.Visible=false;
					Label5.Visible=true;
					Label5.Text="There is no Insider trading on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label5.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// SAST reports for the posted company code. Results and errors go to dgsast and Label2.
		/// </summary>
		public void SASTCheckedByCompany()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_SAST_Checked_By_Company_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgsast.Visible =true;
					Label2.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgsast.DataSource=ds;
					dgsast.DataBind();

				}	
				else
				{
					dgsast.Visible =false;
					Label2.Visible=true;
					Label2.Text="There is no SAST on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label2.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		

		/// <summary>
		/// Shareholding patterns for the posted company code. Results and errors go to
		/// dgshareholding and Label3.
		/// </summary>
		public void shareholdingCheckedByCompany()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_Shareholding_Checked_By_Company_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgshareholding.Visible=true;
					Label3.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgshareholding.DataSource=ds;
					dgshareholding.DataBind();

				}	
				else
				{
					dgshareholding.Visible=false;
					Label3.Visible=true;
					Label3.Text="There is no Shareholding Pattern on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label3.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// Governance reports for the posted company code. Results and errors share dgcompliance
		/// and Label4 with the date searches.
		/// </summary>
		public void ComplianceCheckedByCompany()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_Compliance_Checked_By_Company_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;


			//	create a input parameter to hold the company code
			SqlParameter parmCode=null;

			//specify the column name, type and col size
			parmCode=cmd.Parameters.Add("@Company_code",System.Data.SqlDbType.VarChar,200);

			//direction of the param as input parameter
			parmCode.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@Company_code"].Value=Request.Form["txtCompanyCode"];
			
			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgcompliance.Visible=true;
					Label4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgcompliance.DataSource=ds;
					dgcompliance.DataBind();

				}	
				else
				{
					dgcompliance.Visible=false;
					Label4.Visible=true;
					Label4.Text="There is no  Corporate Governance Report  on this Company Code.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label4.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		private void txtCompanyCode_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Same three checks as the filing range, but the messages go to lbldisplay5 and
		/// lbldisplay6, and date controls 1 to 3 are cleared instead of 4 and 5.
		/// </summary>
		private void btnRej_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility obj = new logUtility.IcerslogUtility();
			obj.Activity(28);

			dgFilings.CurrentPageIndex=0;
			dgannouncement.CurrentPageIndex=0;
			dgcompliance.CurrentPageIndex=0;
			string strfrmdate=DateControl4.CalendarDate;
			string strtodate=DateControl5.CalendarDate;

			if(strfrmdate=="")
			{
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
				DateControl1.CalendarDate="";
				DateControl2.CalendarDate="";
				DateControl3.CalendarDate="";
				lbldisplay5.Text="Please select From Date";
			}

			else if(strtodate=="")
			{
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
			
				DateControl1.CalendarDate="";
				DateControl2.CalendarDate="";
				DateControl3.CalendarDate="";
				lbldisplay6.Text="Please select To Date";
			}
			else if (Convert.ToDateTime(strtodate)<Convert.ToDateTime(strfrmdate))
			{
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
				lbldisplay5.Text="";
				
				DateControl1.CalendarDate="";
				DateControl2.CalendarDate="";
				DateControl3.CalendarDate="";
				lbldisplay6.Text="To date cannot be less than from date";
			}
			else
			{
				// Status 4 makes paging rerun the rejection procedures with the dates just stored.
				ViewState["intStatus"] = 4;
				ViewState["strfrmdate"]=strfrmdate;
				ViewState["strtodate"]=strtodate;
				RrejBetweenToDate();
				RejAnnounceBetweenToDate();
				RejComplianceBetweenToDate();

				txtCompanyCode.Text="";
				lblDisplay1.Text="";
				lbldisplay2.Text="";
				lbldisplay3.Text="";
				lbldisplay5.Text="";
				lbldisplay6.Text="";

			}
		}

		#region "Procedures for rejections"

		/// <summary>
		/// Rejected announcements between the stored dates. The results share dgannouncement with
		/// the other announcement queries.
		/// </summary>
		public void RejAnnounceBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_ANNOUNCE_REJ_TWO_DATE",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					lbldisplay7.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();

				}	
				else
				{
					dgannouncement.Visible=false;
					lbldisplay7.Visible=true;
					lbldisplay7.Text="There is no Announcement Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lbldisplay7.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}

		}
		/// <summary>
		/// Rejected governance reports between the stored dates. The results share dgcompliance
		/// with the other compliance queries.
		/// </summary>
		public void RejComplianceBetweenToDate()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_Compliance_Rej_Between_Twodates_SPS",Conn);
			string strfrmdate=StoredDate("strfrmdate");
			string strtodate=StoredDate("strtodate");
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the from date
			SqlParameter parmFrmdt=null;
			parmFrmdt=cmd.Parameters.Add("@FRMDATE",System.Data.SqlDbType.DateTime,8);

			//	create a input parameter to hold the to date
			SqlParameter parmTodt=null;
			parmTodt=cmd.Parameters.Add("@TODATE",System.Data.SqlDbType.DateTime,8);

			//direction of the param as input parameter
			parmTodt.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@FRMDATE"].Value=Convert.ToDateTime(strfrmdate);
			cmd.Parameters["@TODATE"].Value=Convert.ToDateTime(strtodate);

			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgcompliance.Visible=true;
					Label4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgcompliance.DataSource=ds;
					dgcompliance.DataBind();

				}	
				else
				{
					dgcompliance.Visible=false;
					Label4.Visible=true;
					Label4.Text="There is no Corporate Governance Report  Between this date.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label4.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}

		}
		#endregion

		//click for company name
		private void btnCompanyName_Click(object sender, System.EventArgs e)
		{
			// Status 5 is set first. The three grids hidden here are made visible again by their
			// queries when rows come back. The insider-trading query is not run for a name search,
			// so that grid keeps whatever it showed before.
			ViewState["intStatus"]=5;

			// Clearing the text box does not change Request.Form. The name queries below read the
			// posted txtCompanyName value, not the control.
			txtCompanyCode.Text="";
			dgFilings.Visible =false;
			dgannouncement.Visible =false;
			dgcompliance.Visible =false;
			dgFilings.CurrentPageIndex=0;
			dgannouncement.CurrentPageIndex=0;
			dgcompliance.CurrentPageIndex=0;
			dgfactsheet.CurrentPageIndex=0;
			dgshareholding.CurrentPageIndex=0;
			dgsast.CurrentPageIndex=0;
			FilingCheckedByCompany_Name();
			AnnouncementCheckedByCompany_Name();
			ComplianceCheckedByCompany_Name();
			FactsheetCheckedByCompany_Name();
			ShareholdingCheckedByCompany_Name();
			sastCheckedByCompany_Name();
			DateControl1.CalendarDate="";
			DateControl2.CalendarDate="";
			DateControl3.CalendarDate="";
			DateControl4.CalendarDate="";
			DateControl5.CalendarDate="";
			lblDisplay1.Text="";
			lbldisplay2.Text="";
			lbldisplay3.Text="";
		}
		#region "Procedures for company name"
		//for company name
		public void FilingCheckedByCompany_Name()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_FILING_CHECKEDBY_COMPANY_NAME_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;
			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);
			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgFilings.Visible=true;
					lbldisplay4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgFilings.DataSource=ds;
					dgFilings.DataBind();

				}	
				else
				{
					dgFilings.Visible=false;
					lbldisplay4.Visible=true;
					lbldisplay4.Text="There is no Filing on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lblDisplay1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// Announcements for the posted company name. Results and errors go to dgannouncement and
		/// lbldisplay7.
		/// </summary>
		public void AnnouncementCheckedByCompany_Name()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_EXCHANGE_ANNOUNCE_BY_COMPANY_NAME_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;

			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);

			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;

			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();
			
			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgannouncement.Visible=true;
					lbldisplay7.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgannouncement.DataSource=ds;
					dgannouncement.DataBind();

				}	
				else
				{
					dgannouncement.Visible=false;
					lbldisplay7.Visible=true;
					lbldisplay7.Text="There is no Announcement on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				lbldisplay7.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		
		/// <summary>
		/// SAST reports for the posted company name. Results and errors go to dgsast and Label2.
		/// </summary>
		public void sastCheckedByCompany_Name()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_SAST_Checked_By_Company_Name_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;
			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);
			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();;
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgsast.Visible =true;
					Label2.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgsast.DataSource=ds;
					dgsast.DataBind();

				}	
				else
				{
					dgsast.Visible =false;
					Label2.Visible=true;
					Label2.Text="There is no SAST on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label2.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		
		/// <summary>
		/// Shareholding patterns for the posted company name. Results and errors go to
		/// dgshareholding and Label3.
		/// </summary>
		public void ShareholdingCheckedByCompany_Name()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_Shareholding_Checked_By_Company_Name_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;


			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;
			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);
			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();
			
			//open the connection to thr database
			Conn.Open();
			try
			{
				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgshareholding.Visible=true;
					Label3.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgshareholding.DataSource=ds;
					dgshareholding.DataBind();

				}	
				else
				{
					dgshareholding.Visible=false;
					Label3.Visible=true;
					Label3.Text="There is no Shareholding Pattern on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label3.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// Factsheet reports for the posted company name. Results and errors go to dgfactsheet and
		/// Label1.
		/// </summary>
		public void FactsheetCheckedByCompany_Name()
		{	
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_Factsheet_Checked_By_Company_Name_SPS",Conn);

			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;

			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;
			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);
			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();
			
			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgfactsheet.Visible=true;
					Label1.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgfactsheet.DataSource=ds;
					dgfactsheet.DataBind();

				}	
				else
				{
					dgfactsheet.Visible=false;
					Label1.Visible=true;
					Label1.Text="There is no Company factsheet on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label1.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}
		/// <summary>
		/// Governance reports for the posted company name. Results and errors go to dgcompliance
		/// and Label4.
		/// </summary>
		public void ComplianceCheckedByCompany_Name()
		{
			//create the connection
			Conn=new SqlConnection(ConnectionString);
			//create a new command object 
			cmd=new SqlCommand("SP_Exchange_Compliance_Checked_By_Company_Name_SPS",Conn);
			//specify the type of command as stored procedure
			cmd.CommandType=System.Data.CommandType.StoredProcedure;


			//	create a input parameter to hold the company name
			SqlParameter parmScripname=null;
			//specify the column name, type and col size
			parmScripname=cmd.Parameters.Add("@SCRIP_NAME",System.Data.SqlDbType.VarChar,255);
			//direction of the param as input parameter
			parmScripname.Direction=System.Data.ParameterDirection.Input;
			//assign the value to the param
			cmd.Parameters["@SCRIP_NAME"].Value=Request.Form["txtCompanyName"].ToString();
			
			//open the connection to thr database
			Conn.Open();
			try
			{

				//payload for the adapter(dataset),Associating a command with the adapter.
				damp =new SqlDataAdapter(cmd);
		
				//dataset object
				DataSet ds=new DataSet (); 

				//Dataadaptes used to fill the data into Dataset,Executes the command and featches the result from the database and populates in to the dataset
				damp.Fill(ds);

				//used when records have to be displayed
				if(ds.Tables[0].Rows.Count>0)
				{
					dgcompliance.Visible=true;
					Label4.Visible=false;
					//bind the data grid ,This will fecth the columns from dataset whose name matches with com datagrid
					dgcompliance.DataSource=ds;
					dgcompliance.DataBind();

				}	
				else
				{
					dgcompliance.Visible=false;
					Label4.Visible=true;
					Label4.Text="There is no Corporate Governance Report on this Company Name.";
				}

			}
			
			//if exception occurs
			catch (Exception errpre)
			{
				Label4.Text =errpre.Message;
			}
			
			//close the connection
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}

		#endregion
		/// <summary>
		/// Each mode reruns the announcement query that matches it, so the new page comes from the
		/// same criteria.
		/// </summary>
		private void dgannouncement_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			//for all filing
			if(intStatus==1)
			{
				dgannouncement.CurrentPageIndex =e.NewPageIndex;
				ViewAnnouncement();
			}
				//for between two days
			else if(intStatus==2)
			{
				dgannouncement.CurrentPageIndex =e.NewPageIndex;
				AnnouncementBetweenToDate();
			}
				//for company code
			else if(intStatus==3)
			{
				dgannouncement.CurrentPageIndex =e.NewPageIndex;
				AnnouncementCheckedByCompany();
			}
				//for rejection between two days
			else if(intStatus==4)
			{
				dgannouncement.CurrentPageIndex =e.NewPageIndex;
				RejAnnounceBetweenToDate();
			}
				//for company name
			else if(intStatus==5)
			{
				dgannouncement.CurrentPageIndex =e.NewPageIndex;
				AnnouncementCheckedByCompany_Name();
			}
		}

		/// <summary>
		/// Each mode reruns the compliance query that matches it, so the new page comes from the
		/// same criteria.
		/// </summary>
		private void dgcompliance_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			//for all filing
			if(intStatus==1)
			{
				dgcompliance.CurrentPageIndex =e.NewPageIndex;
				viewCompliance();
			}
				//for between two days
			else if(intStatus==2)
			{
				dgcompliance.CurrentPageIndex =e.NewPageIndex;
				ComplianceBetweenToDate();
			}
				//for company code
			else if(intStatus==3)
			{
				dgcompliance.CurrentPageIndex =e.NewPageIndex;
				ComplianceCheckedByCompany();
			}
				//for rejection
			else if(intStatus==4)
			{
				dgcompliance.CurrentPageIndex =e.NewPageIndex;
				RejComplianceBetweenToDate();
			}
				//for company name
			else if(intStatus==5)
			{
				dgcompliance.CurrentPageIndex =e.NewPageIndex;
				ComplianceCheckedByCompany_Name();
			}
		}

		/// <summary>
		/// The factsheet grid is filled only by modes 3 and 5, the company-code and company-name
		/// searches.
		/// </summary>
		private void dgfactsheet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			if(intStatus==1)
			{
				dgfactsheet.CurrentPageIndex =e.NewPageIndex;
				ViewAllFiling();
			}
				//for between two days
			else if(intStatus==2)
			{
				dgfactsheet.CurrentPageIndex =e.NewPageIndex;
				FilingBetweenToDate();
			}
				//for company code
			else if(intStatus==3)
			{
				dgfactsheet.CurrentPageIndex =e.NewPageIndex;
				FactsheetCheckedBYCompany();
			}
				//for rejection tw odates
			else if(intStatus==4)
			{
				dgfactsheet.CurrentPageIndex =e.NewPageIndex;
				RrejBetweenToDate();
			}
				//for company name
			else if(intStatus==5)
			{
				dgfactsheet.CurrentPageIndex =e.NewPageIndex;
				FactsheetCheckedByCompany_Name();
			}
			
		}

		/// <summary>
		/// The shareholding grid is filled only by modes 3 and 5, the company searches.
		/// </summary>
		private void dgshareholding_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			if(intStatus==1)
			{
				dgshareholding.CurrentPageIndex =e.NewPageIndex;
				ViewAllFiling();
			}
				//for between two days
			else if(intStatus ==2)
			{
				dgshareholding.CurrentPageIndex =e.NewPageIndex;
				FilingBetweenToDate();
			}
				//for company code
			else if(intStatus ==3)
			{
				dgshareholding.CurrentPageIndex =e.NewPageIndex;
				shareholdingCheckedByCompany();
			}
				//for rejection tw odates
			else if(intStatus ==4)
			{
				dgshareholding.CurrentPageIndex =e.NewPageIndex;
				RrejBetweenToDate();
			}
				//for company name
			else if(intStatus ==5)
			{
				dgshareholding.CurrentPageIndex =e.NewPageIndex;
				ShareholdingCheckedByCompany_Name();
			}



		}

		/// <summary>
		/// The insider-trading grid is filled only by mode 3, the company-code search.
		/// </summary>
		private void dginsidertrading_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			if(intStatus==1)
			{
				dginsidertrading.CurrentPageIndex =e.NewPageIndex;
				ViewAllFiling();
			}
				//for between two days
			else if(intStatus ==2)
			{
				dginsidertrading.CurrentPageIndex =e.NewPageIndex;
				FilingBetweenToDate();
			}
				//for company code
			else if(intStatus ==3)
			{
				dginsidertrading.CurrentPageIndex =e.NewPageIndex;
				ITFCheckedByCompany();
			}
				//for rejection tw odates
			else if(intStatus ==4)
			{
				dginsidertrading.CurrentPageIndex =e.NewPageIndex;
				RrejBetweenToDate();
			}
				//for company name
			else if(intStatus ==5)
			{
				dginsidertrading.CurrentPageIndex =e.NewPageIndex;
				FilingCheckedByCompany_Name();
			}
		}

		/// <summary>
		/// The SAST grid is filled only by modes 3 and 5, the company searches.
		/// </summary>
		private void dgsast_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int intStatus=StoredStatus();
			if(intStatus==1)
			{
				dgsast.CurrentPageIndex =e.NewPageIndex;
				ViewAllFiling();
			}
				//for between two days
			else if(intStatus ==2)
			{
				dgsast.CurrentPageIndex =e.NewPageIndex;
				FilingBetweenToDate();
			}
				//for company code
			else if(intStatus ==3)
			{
				dgsast.CurrentPageIndex =e.NewPageIndex;
				SASTCheckedByCompany();
			}
				//for rejection tw odates
			else if(intStatus ==4)
			{
				dgsast.CurrentPageIndex =e.NewPageIndex;
				RrejBetweenToDate();
			}
				//for company name
			else if(intStatus ==5)
			{
				dgsast.CurrentPageIndex =e.NewPageIndex;
				sastCheckedByCompany_Name();
			}



		}
	}
}
