/*
 * Shows one verified corporate announcement. The query-string values aid, cName and cCode pick the
 * announcement and company. showDataDeatails binds the agenda items from the company's own table,
 * and showMeetingDis fills the type and announcement-date labels, adding meeting type and date for
 * type IDs 2 and 3. Both share the Conn field, which has to be closed between steps because each
 * step opens it or lets Fill open it. A last query on a separate connection fills the upload-date
 * label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using System.Text;
using System.Configuration ;
using EvroTra;
using System.Xml.Serialization ;

using System.Resources;


namespace EvroTra.ViewApprovedFiles
{
	public class CorporateAnnouncement : System.Web.UI.Page
	{
		#region controls
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblcompname;
		protected System.Web.UI.WebControls.Label lblannouncemettype;
		protected System.Web.UI.WebControls.Label lbldateofannouncement;
		protected System.Web.UI.WebControls.Label lblmeetingtype;
		protected System.Web.UI.WebControls.Label lbldateofmeeting;
		protected System.Web.UI.WebControls.DataGrid dgriddetailsdis;

        
		#endregion			
		#region variables
		
		private SqlConnection Conn;		
		private int iAnnouncementID  ;
		private int iCompanyCode	 ;	
		/// <summary>
		/// Static, so one value is shared by every request in the application domain and holds the
		/// announcement ID from the last request that set it; icompcode below works the same way
		/// for the company code.
		/// </summary>
		public static int idForAppRej ;
		public static int icompcode ;
		public string dtFileDate;
		public string strFileName ; 
        
        

		public SqlDataReader sdr1;
		protected string ConnectionString = "";	
		public static string strType="";		
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.Label lbldispaly;
		protected System.Web.UI.WebControls.Label lblmsg2;
		protected System.Web.UI.WebControls.Label lbluploaded;
		private string strCompanyName = "" ;

		#endregion

		#region Page_Load
		/// <summary>
		/// Missing query-string values leave the IDs at 0 and the queries run with 0; non-numeric
		/// aid or cCode makes Convert.ToInt32 throw.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//Check if user has the previleges to login.
			if(HttpContext.Current.Session["evroTraID"] == null)
				//Redirect to login page. To avoid Brute force Attack.
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");

			// The connection setting is Base64 text decoded as ASCII; the SqlConnection is created
			// here but not opened.
			String byConnString = ConfigurationSettings.AppSettings["ConnectionString"];
			byte[] decryteddata = System.Convert.FromBase64String(byConnString);

			ConnectionString = System.Text.Encoding.ASCII.GetString(decryteddata);

			Conn = new SqlConnection(ConnectionString);
		

			if (!IsPostBack)
			{
				if(Request.QueryString["aid"] != null)
				{
					iAnnouncementID = Convert.ToInt32(Request.QueryString["aid"]);	
					idForAppRej = iAnnouncementID ;
				}
				if(Request.QueryString["cName"] != null)
				{
					strCompanyName = Request.QueryString["cName"].ToString();				
					// The company name comes straight from the query string, so it is HTML-encoded
					// before display.
					lblcompname.Text = HttpUtility.HtmlEncode(strCompanyName);											
				}
				if(Request.QueryString["cCode"] != null)
				{
					iCompanyCode = Convert.ToInt32(Request.QueryString["cCode"]);				
					icompcode = iCompanyCode;
				}
				
				// Agenda binding runs first. Fill opens and closes Conn by itself, which leaves
				// Conn closed for showMeetingDis to open.
				showDataDeatails(iAnnouncementID,iCompanyCode);
				showMeetingDis(iAnnouncementID);

				// Uses its own connection, since showMeetingDis disposes Conn on its normal path.
				// Errors here are written HTML-encoded to the response and do not stop the page.
				string myQuery =  "select Date_Added from ZALVITRO_CORP_ANNOUNCEMENTS " +
					"where Announcement_ID = '" + iAnnouncementID + "'"  ; 
                
				SqlCommand myComm ;
				SqlConnection myConn = new SqlConnection(ConnectionString); 

				try
				{
					myConn.Open();
					myComm = new SqlCommand(myQuery,myConn);
					SqlDataReader myReader;                            
					myReader=myComm.ExecuteReader();
					while(myReader.Read())
					{
						// Keeps the first ten characters of Date_Added's string form as the date;
						// the last row read sets the label.
						lbluploaded.Text = myReader["Date_Added"].ToString().Substring(0,10) ; 						
					}
					myReader.Close();
				}
				catch(Exception ex)
				{
					Response.Write(HttpUtility.HtmlEncode(ex.Message));
				}
				myConn.Close() ;
				
			}//End of if(!IsPostBack)
		}//End of Page_Load
		#endregion


		#region showMeetingDis()

		/// <summary>
		/// Style 107 in CONVERT returns the announcement date as text with month abbreviation, day
		/// and year. Only rows with Is_Verified=1 are found, so an unverified announcement leaves
		/// the labels unchanged.
		/// </summary>
		public void showMeetingDis(int iAnnouncementID)
		{
			string strQuery = "SELECT a.Announcement_ID , a.Announcement_Type_ID , "+
				"CONVERT(varchar , a.Date_Of_Announcements , 107) As  Date_Of_Announcements , "+
				"a.Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description  "+
				"FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_ANNOUNCEMENT_TYPE_MASTER As b "+
				"WHERE Is_Verified=1 AND a.Announcement_Type_ID=b.Announcement_Type_ID "+
				"AND Announcement_ID=" + iAnnouncementID.ToString();
			Conn.Open() ;
			SqlDataReader dr, dr1 ;
			SqlCommand MyCommand = new SqlCommand(strQuery, Conn) ;
			dr = MyCommand.ExecuteReader() ;
			if (dr.Read())
			{
				if(dr["Description"].ToString() != null)
					lblannouncemettype.Text = dr["Description"].ToString() ;
				else
					lblannouncemettype.Text = "";
					if(dr["Date_Of_Announcements"].ToString() != null)
						lbldateofannouncement.Text = dr["Date_Of_Announcements"].ToString();
					else
						lbldateofannouncement.Text = "";
			}
			
			try 
			{
				// Type IDs 2 and 3 lead to the board-meeting lookup. If no row was read above,
				// this column access throws and the catch below handles it.
				if(dr["Announcement_Type_ID"].ToString()=="2" || dr["Announcement_Type_ID"].ToString()=="3") 
				{
				dr.Close() ;
				MyCommand.Dispose() ;

				// Joins on Board_Meeting_Type_ID instead of the announcement type, so Description
				// here is the meeting type's name.
				string strMeetingQuery = "SELECT a.Announcement_ID , a.Announcement_Type_ID , " + 
					"CONVERT( varchar , a.Date_Of_Announcements , 107) As  Date_Of_Announcements ,  " +
					"CONVERT( varchar , a.Date_Of_Meeting , 107) As Date_Of_Meeting , " + 
					"a.Board_Meeting_Type_ID , b.Description  FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , " +
					"ZALVITRO_BOARDMEETING_MASTER As b  " +
					"WHERE Is_Verified=1 AND a.Board_Meeting_Type_ID=b.Board_Meeting_Type_ID " + 
					"AND Announcement_ID=" + iAnnouncementID.ToString() ;

				SqlCommand MyCommand1 = new SqlCommand(strMeetingQuery,Conn) ;
				dr1 = MyCommand1.ExecuteReader() ;
				if (dr1.Read())
				{
					if(dr1["Description"].ToString() != null)
						lblmeetingtype.Text = dr1["Description"].ToString() ; 
					else
						lblmeetingtype.Text = "";
						if(dr1["Date_Of_Meeting"].ToString() != null)
							lbldateofmeeting.Text = dr1["Date_Of_Meeting"].ToString();
						else
							lbldateofmeeting.Text = "";
				}
				dr1.Close() ;
				MyCommand1.Dispose() ;
				}

				else 
				{
					dr.Close();
					MyCommand.Dispose();
				}
				Conn.Dispose() ;
				Conn.Close();
			}
			catch (Exception Exc)
			{
				// The stack trace is HTML-encoded before it is written into the page, and Conn is
				// closed on this path too.
				Response.Write(HttpUtility.HtmlEncode(Exc.StackTrace.ToString()));	
				Conn.Close();
			}
						
		}
		#endregion


		#region showDataDeatails()
		/// <summary>
		/// Agenda rows live in a table per company: cCode 123 selects ZALVITRO_123_CA. Rows are
		/// matched to the agenda master by Agenda_ID and ordered by Agenda_Rank, so the grid shows
		/// them in rank order.
		/// </summary>
		public void showDataDeatails(int iAnnouncementID, int iCompanyCode)
		{
			string iQuery = "select A.Agenda_ID,A.Description,B.Agenda_Rank,B.Agenda_Description,B.Agenda_Headline"+
				" from ZALVITRO_AGENDA_MASTER  A,ZALVITRO_"+ iCompanyCode +"_CA"+
				"  B where A.Agenda_ID=B.Agenda_ID and B.Announcement_ID='"+iAnnouncementID +
				"' order by B.Agenda_Rank";
                
                
			
			SqlDataAdapter myCommand = new SqlDataAdapter(iQuery, Conn);
        
			DataSet ds = new DataSet();
			// Fill opens the closed Conn and closes it again afterwards.
			myCommand.Fill(ds);
			dgriddetailsdis.DataSource = ds;
			dgriddetailsdis.DataBind();
        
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
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region datagrid event function
		/// <summary>
		/// Moves the grid to the requested page, then re-runs the agenda query with the current
		/// iAnnouncementID and iCompanyCode fields, because the grid needs its data rebound to show
		/// the new page.
		/// </summary>
		private void dgriddetailsdis_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgriddetailsdis.CurrentPageIndex=e.NewPageIndex;
			showDataDeatails(iAnnouncementID, iCompanyCode);
		}
		#endregion	
	

	
	}
}
