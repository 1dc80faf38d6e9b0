/*
 * Checker page that shows one corporate announcement and lets the reviewer approve or reject it.
 * Every request first checks a per-session salt against a hashed cookie and rotates both, then
 * builds a connection from a base64-encoded setting. The first load reads the announcement id,
 * company name and company code from the query string and keeps the ids in ViewState for
 * postbacks. It then fills the agenda grid and header labels. Approving updates the announcement
 * row, writes an XML file of its headers and agenda items, moves the file to an approved folder
 * and stores its name; rejecting updates the row and sends mails.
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
using System.Web.Mail;
using System.Text;
using System.IO;
using CryptoSysAPI;
using logUtility;
using GeneratingSaltlb;


namespace corpAdmin.checkerModule
{
	/// <summary>
	/// Checker page for approving or rejecting a corporate announcement.
	/// </summary>
	public class CorporateAnnouncement : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lblcompname;
		protected System.Web.UI.WebControls.Label lblannouncemettype;
		protected System.Web.UI.WebControls.Label lbldateofannouncement;
		protected System.Web.UI.WebControls.Label lblmeetingtype;
		protected System.Web.UI.WebControls.Label lbldateofmeeting;
		protected System.Web.UI.WebControls.DataGrid dgriddetailsdis;
		protected System.Web.UI.WebControls.Label Label5;
		private SqlConnection Conn;
        /// <summary>
        /// Static, so it is shared across all requests in the application; each click handler sets
        /// it just before SendMailAdmin reads it into the mail body.
        /// </summary>
        public static string strType="";
		private int iAnnouncementID;
		private int iCompanyCode;
		public static int idForAppRej;

		protected System.Web.UI.WebControls.Label lblmsg;
		public static int icompcode;
		/// <summary>
		/// Set by CreateXML and read by createXMLFile to build the file name, so CreateXML must
		/// compute it before the file is written.
		/// </summary>
		public string dtFileDate;
		/// <summary>
		/// Set by createXMLFile, then used by CreateXML for the move paths and by cmdApprove_Click
		/// for the XML_FILE_NAME update.
		/// </summary>
		public string strFileName;
		public SqlDataReader sdr1;
		protected string ConnectionString="";
		private string strCompanyName="";
		private bool boolIsLiveServer=false;

		protected HttpCookie cookie;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without evroTraID in session, the user is sent to the login page before any data is
			// read.
			if (HttpContext.Current.Session["evroTraID"]==null)
			{
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				// The cookie must hold the uppercase MD5 hex digest of the current session salt;
				// any mismatch abandons the session and redirects to login.
				string saltValue = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 objcryptomd5 = CryptoSysAPI.Md5.Instance();
				objcryptomd5.Init();
				objcryptomd5.AddData(saltValue);
				string hashedOldSalt = objcryptomd5.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string cookieValue = cookie.Value; 
				if ( !hashedOldSalt.Equals(cookieValue))
				{
					Session.Abandon();
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");                      
				}
				else
				{
					// On a match, a new salt replaces the old one and the cookie is reissued with
					// its hash, so each cookie value passes only once. The compare must run before
					// this rotation.
					generatingsalt saltGenerator = new generatingsalt();
					string newsalt = saltGenerator.returnrandomstring();
					Session["saltvalue"] = newsalt;
					CryptoSysAPI.Md5 objcryptomd5New = CryptoSysAPI.Md5.Instance();
					objcryptomd5New.Init();
					objcryptomd5New.AddData(newsalt);
					string hashedNewSalt = objcryptomd5New.HexDigest().ToUpper();				
					cookie= new HttpCookie("testvalue");
					cookie.Value=hashedNewSalt;
					Response.Cookies.Add(cookie);
				} 
			} 

			// The setting holds the connection string base64-encoded, and its bytes are turned
			// back into text as ASCII.
			byte[] encodedDataAsBytes  = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);

			// A new connection is built on every request, postbacks included, so the click
			// handlers open this one and not the one disposed during the first load.
			Conn = new SqlConnection(ConnectionString);

			if(!IsPostBack)
			{
				if(Request.QueryString["aid"].ToString()!=null)
				{
					iAnnouncementID=System.Convert.ToInt32(Request.QueryString["aid"]);
					idForAppRej=iAnnouncementID;
				}

				if(Request.QueryString["cName"].ToString()!=null)
				{
					strCompanyName=Request.QueryString["cName"];
					lblcompname.Text=HttpUtility.HtmlEncode(strCompanyName);
				}

				if(Request.QueryString["cCode"].ToString()!=null)
				{
					iCompanyCode=System.Convert.ToInt32(Request.QueryString["cCode"]);
					icompcode=iCompanyCode;
				}	

				// Instance fields start at zero on every request, so ViewState is what carries the
				// ids into postbacks.
				ViewState["aid"]=iAnnouncementID;
				ViewState["cCode"]=iCompanyCode;

				showDataDeatails(iAnnouncementID,iCompanyCode);
                showMeetingDis(iAnnouncementID);
			}
			else
			{
				// On postback the ids come back from ViewState as boxed ints; if an entry is
				// missing, the id stays zero.
				if(ViewState["aid"]!=null)
					iAnnouncementID=(int)ViewState["aid"];
				if(ViewState["cCode"]!=null)
					iCompanyCode=(int)ViewState["cCode"];
			}

			lblmsg.Text = "";
		}

		/// <summary>
		/// Fills the announcement type and date labels from the verified announcement joined with
		/// its type description. For types 2 and 3, a second query against the board meeting table
		/// then fills the meeting type and meeting date.
		/// </summary>
		public void showMeetingDis(int iAnnouncementID)
		{
			// CONVERT style 107 renders the date as text of the form "Mon dd, yyyy".
			string strQuery = "SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT(varchar , a.Date_Of_Announcements , 107) As  Date_Of_Announcements" + 
							  " , a.Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description " +
							  " FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_ANNOUNCEMENT_TYPE_MASTER As b" +
							  " WHERE Is_Verified=1 AND a.Announcement_Type_ID=b.Announcement_Type_ID AND Announcement_ID=" + iAnnouncementID.ToString();

			Conn.Open();
			
			SqlDataReader sdr;

			SqlCommand command = new SqlCommand(strQuery,Conn);

			sdr = command.ExecuteReader();

			if(sdr.Read())
			{
				if(sdr["Description"].ToString()!=null)
							lblannouncemettype.Text=sdr["Description"].ToString();
				else
					lblannouncemettype.Text="";

				if(sdr["Date_Of_Announcements"].ToString()!=null)
							lbldateofannouncement.Text=sdr["Date_Of_Announcements"].ToString();
				else
					lbldateofannouncement.Text="";
			}

			// The type check reads the first reader's current row, so when no row was read the
			// access throws, and the catch writes the stack trace instead of filling the meeting
			// labels.
			try
			{
				if(sdr["Announcement_Type_ID"].ToString()=="2" || sdr["Announcement_Type_ID"].ToString()=="3")
				{
					// The first reader must be closed before a second command runs on the same
					// connection.
					sdr.Close();
					command.Dispose();
					
					string strQuery2="SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT( varchar , a.Date_Of_Announcements , 107) As  Date_Of_Announcements" + 
									" ,  CONVERT( varchar , a.Date_Of_Meeting , 107) As Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description " + 
									" FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_BOARDMEETING_MASTER As b " + 
									" WHERE Is_Verified=1 AND a.Board_Meeting_Type_ID=b.Board_Meeting_Type_ID AND Announcement_ID=" + iAnnouncementID.ToString();

					SqlCommand meetingCommand = new SqlCommand(strQuery2,Conn);
					sdr1= meetingCommand.ExecuteReader();
					if(sdr1.Read())
					{
						if(sdr1["Description"].ToString()!=null)
									lblmeetingtype.Text=sdr1["Description"].ToString();
						else
							lblmeetingtype.Text="";

						if(sdr1["Date_Of_Meeting"].ToString()!=null)
									lbldateofmeeting.Text=sdr1["Date_Of_Meeting"].ToString();
						else
							lbldateofmeeting.Text="";
					}

					sdr1.Close();
					meetingCommand.Dispose();
				}
				else
				{
					sdr.Close();
					command.Dispose();
				}
						
				// Disposes the page's connection, so it cannot be reopened later in this request.
				Conn.Dispose();
			}

			catch(Exception ex)
			{
				Response.Write(ex.StackTrace);
			}
			
			
		}

		/// <summary>
		/// Binds the agenda grid to this announcement's agenda rows in rank order. The rows come
		/// from a per-company table whose name embeds the company code, joined with the agenda
		/// master for descriptions. For example, code 123 reads the table ending in _123_CA.
		/// </summary>
		public  void showDataDeatails(int iAnnouncementID, int iCompanyCode)
		{
			string strQuery = "select A.Agenda_ID,A.Description,B.Agenda_Rank,B.Agenda_Description,B.Agenda_Headline from ZALVITRO_AGENDA_MASTER " + 
                " A,ZALVITRO_"+iCompanyCode+"_CA "+" B where A.Agenda_ID=B.Agenda_ID and B.Announcement_ID='"+iAnnouncementID+"'" + 
				" order by B.Agenda_Rank";			

			SqlDataAdapter findrecord = new SqlDataAdapter(strQuery,Conn);

			DataSet ds = new DataSet();

			// Fill opens and closes a closed connection by itself, so no explicit Open is needed
			// here.
			findrecord.Fill(ds);
			dgriddetailsdis.DataSource=ds;
			dgriddetailsdis.DataBind();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgriddetailsdis.SelectedIndexChanged += new System.EventHandler(this.dgriddetailsdis_SelectedIndexChanged);
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgriddetailsdis_PageIndexChanged(object source,DataGridPageChangedEventArgs e)
		{
			dgriddetailsdis.CurrentPageIndex=e.NewPageIndex;
			showDataDeatails(iAnnouncementID,iCompanyCode);
		}

		/// <summary>
		/// Logs activity 34, marks the announcement approved with the checker's comment, then
		/// builds and moves the XML file and stores its file name on the announcement row.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			IcerslogUtility objlogUtility=new IcerslogUtility();
			objlogUtility.Activity(34);


			strType="approved";

			string strUpdate;
			
			strUpdate="update ZALVITRO_CORP_ANNOUNCEMENTS set Approved_By_ZALVITRO=1 , REJECTED_BY_ZALVITRO=0 , ZALVITRO_COMMENTS=@comments"+
						" where Announcement_ID=" + iAnnouncementID;

			try
			{
				Conn.Open();
			
				SqlCommand command =new SqlCommand(strUpdate,Conn);
				// The comment goes in as a parameter, so quotes typed by the checker reach the
				// column unchanged.
				command.Parameters.Add(new SqlParameter("@comments", txtComment.Text));

				command.ExecuteNonQuery();

				command.Dispose();
				
				Conn.Close();

				// When the XML file is written, createXMLFile overwrites this message with its own
				// success text.
				lblmsg.Text="Corporate announcement has been approved successfully";

				// Both buttons are disabled so the same announcement cannot receive a second
				// decision from this page view.
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;

				// createXMLFile throws when writing fails. Control then jumps to the catch, so the
				// approval update above stays in place while the file-name update below never
				// runs.
				CreateXML(iAnnouncementID, iCompanyCode);

				// CreateXML replaced Conn with a new connection and closed it, so the connection
				// must be opened again here.
				Conn.Open();
				string strUpdate2="update ZALVITRO_CORP_ANNOUNCEMENTS set XML_FILE_NAME = '"+ strFileName + "'"+ "  where Announcement_ID="+ iAnnouncementID;
					
				SqlCommand command2 = new SqlCommand(strUpdate2,Conn);
			
				command2.ExecuteNonQuery();

				command2.Dispose();

				Conn.Close();	
			}
		
			catch (Exception ex)
			{
				lblmsg.Text=ex.Message;
			}
		}


		/// <summary>
		/// Logs activity 35, marks the announcement rejected with the comment, then mails the admin
		/// and every active user of the company. No XML file is produced. Unlike approval, a
		/// database or mail-setup error here is not caught inside the handler.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			IcerslogUtility objlogUtility=new IcerslogUtility();
			objlogUtility.Activity(35);

			strType="rejected";
			string strUpdate;

			strUpdate="update ZALVITRO_CORP_ANNOUNCEMENTS set Approved_By_ZALVITRO=0 , REJECTED_BY_ZALVITRO=1 , ZALVITRO_COMMENTS=@comments"+
					"  where Announcement_ID=" + iAnnouncementID;

			Conn.Open();
			
			SqlCommand command =new SqlCommand(strUpdate,Conn);
			command.Parameters.Add(new SqlParameter("@comments", txtComment.Text));

			command.ExecuteNonQuery();
				
			command.Dispose();
				
			Conn.Close();

			lblmsg.Text="Corporate announcement has been rejected";			
			SendMailAdmin();
			
			// Status 0 selects the rejection text in sendMail.
			sendMailToMakerAndChecker(0);
			cmdApprove.Enabled=false;
			cmdReject.Enabled=false;
		}
		
		/// <summary>
		/// Sends one mail per active user whose SCRIP_ID equals the cCode query-string value. It
		/// uses its own connection, so it does not depend on the state Conn is in. A status of 1
		/// gives the verification text; any other value gives the rejection text.
		/// </summary>
		public void sendMailToMakerAndChecker(int intResultStatus)

		{
			SqlConnection connNew;
			SqlCommand commandUserName;
			SqlDataReader sdrUserName;

			string strCheckedByUserName,strCheckedByEmail;
			string strQuery="SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=@scripId";
			connNew=new SqlConnection(ConnectionString);
			commandUserName=new SqlCommand(strQuery,connNew);
			commandUserName.Parameters.Add(new SqlParameter("@scripId", Request.QueryString["cCode"]));
			connNew.Open();


			sdrUserName=commandUserName.ExecuteReader();

			while(sdrUserName.Read())
			{
				
				strCheckedByUserName=sdrUserName["NAME"].ToString();
				strCheckedByEmail=sdrUserName["EMAIL_ID"].ToString();
				
				sendMail(strCheckedByUserName,strCheckedByEmail,intResultStatus);

			}

			sdrUserName.Close();
			connNew.Close();
		}


		/// <summary>
		/// Mails the address stored in session under zalvitroEmailID. The body carries the decision
		/// word from strType, the company label text and the current server time.
		/// </summary>
		public void SendMailAdmin()
		{
			string adminEmail=Session["zalvitroEmailID"].ToString();
			
			String body="";

			string strSubject="CorpFiling Admin - Approve Filing.";

			body +="Dear Admin ,<br>";

			body=body + "Following corporate announcement has been " + strType + "  for display on ZALVITRO site.<br>";
		
			
			body +="The details are as follows.<br><br>";

			body=body + "Company Name : " + lblcompname.Text + "<br>"; 

			body=body + "Date : " + DateTime.Now  + "<br><br>" ;
			
			body+= " Regards<br>";
			body+= " Admin<br>";


			SendMail(adminEmail,strSubject,body);
		}


		/// <summary>
		/// Returns 1 after the message is handed to the SMTP server named in the smtpServer
		/// setting. On failure it returns 0 after writing the exception's stack trace into the page
		/// response.
		/// </summary>
		public int SendMail(string to,string subject,string body)
		{
			try
			{

				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				MailMessage mailMessage = new MailMessage();
				mailMessage.From="corpfilingadmin@corpfiling.example";

		mailMessage.To=to;
		mailMessage.Subject=subject;
		mailMessage.Body=body;
		mailMessage.Priority=MailPriority.High;
		mailMessage.BodyFormat=MailFormat.Html;
		SmtpMail.Send(mailMessage);
		return 1; 
			}
			catch(Exception e)
			{
				Response.Write ("Exception Occured while sending mails : " + e.StackTrace);
				return 0;
			}
			
		}


		/// <summary>
		/// Sends the verification or rejection text to one user. A send failure only writes the
		/// exception message to the response, so the caller's loop continues with the next user.
		/// </summary>
		public void sendMail(string strUserName,string strEmailID,int intResultStatus)
		{
			
			
			string body; 
			string strSubject;

			if(intResultStatus==1)
			{
				
				body="Dear " + strUserName + ",<br><br>"  ;
			
				body+="The announcement filed by you has been verified by Exchange Administrator and is now available for viewing at http://www.stockexchange.example <br>";
				body+="Regards<br>";
				body+="Admin<br><br>";
				strSubject="CorpFiling Admin - Verification of announcement";

			}
			else
			{
			
				body="Dear " + strUserName + ",<br><br>"  ;
		
				body+="The announcement filed by you has been rejected by Exchange Administrator. <br>Please refile the same. <br>";
				// Single quotes in the reason are doubled, so a reason typed as it's appears as
				// it''s in the mail.
				body=body + "Reason for rejection :" + txtComment.Text.Replace("'","''")  + "<br>";
				body+="Regards<br>";
				body+="Admin<br><br>";
				strSubject="CorpFiling Admin - Rejection of announcement";
			}

			try
			{
				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				MailMessage mailMessage = new MailMessage();
				mailMessage.From="corpfilingadmin@corpfiling.example";

		mailMessage.To=strEmailID;
		mailMessage.Subject=strSubject;
		mailMessage.Body=body;
		mailMessage.Priority=MailPriority.High;
		mailMessage.BodyFormat=MailFormat.Html;
		SmtpMail.Send(mailMessage);
          
			}
		    catch(Exception e)
		    {
		
		     	Response.Write (e.Message);
		    }


		}
        
        /// <summary>
        /// Builds the announcement XML as one string in stages: the type and its description, then
        /// the company name (type 1) or meeting details (types 2 and 3), then the heading and
        /// criticality, then the company codes, then one Announcement element per agenda row. It
        /// then writes the file and moves it. Most lookups use the aid query-string value, while
        /// the agenda query uses announcementid and scripid.
        /// </summary>
        public void CreateXML(int announcementid, int scripid)
        {

            string strXmlData="";
            int intAnnouncementType = 0;
            int intMeetingType = 0;
            string strAnnouncementType="";
            string strmeetingType="";
            string strDateOfMeeting="";
            string strScripName="";  
            string strDate;

            System.DateTime dt;
            dt=System.DateTime.Now;

            int iDay=dt.Day;
            int iMonth=dt.Month;
            int iYear=dt.Year;
            int iHour=dt.Hour;
            int iMinute=dt.Minute;
            int iSecond=dt.Second;

            // Each part below 10 gets a leading zero, for example hour 9 becomes 09 and minute 5
            // becomes 05.
            string sDay=dt.Day.ToString();
            if(iDay<=9) sDay="0" + sDay;
            string sMonth=dt.Month.ToString();
            if(iMonth<=9) sMonth="0" + sMonth;
            string sYear=dt.Year.ToString();
            string sHour=dt.Hour.ToString();
            if(iHour<=9) sHour="0" + sHour;
            string sMinute=dt.Minute.ToString();
            if(iMinute<=9) sMinute="0" + sMinute;
            string sSecond=dt.Second.ToString();
            if(iSecond<=9) sSecond="0" + sSecond;

           // strDate is dd-MM-yyyy HH:mm:ss for the SystemDatetime element. dtFileDate drops the
           // separators and seconds and keeps the last two year digits, giving ten digits in
           // ddMMyyHHmm order for the file name.
           strDate=sDay + "-" + sMonth + "-" + sYear + " " + sHour + ":" + sMinute + ":" + sSecond ;
		   dtFileDate = sDay + sMonth + sYear.Substring(2,2) + sHour + sMinute;
			

			string queryString;

			// Rebuilds the connection string and replaces Conn with a fresh connection, so this
			// method does not depend on the state Conn was left in.
			byte[] encodedDataAsBytes  = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);

			Conn = new SqlConnection(ConnectionString);

			queryString="SELECT a.Announcement_ID , a.Announcement_Type_ID , CONVERT(varchar , a.Date_Of_Announcements " + 
					    "  , 107) As Date_Of_Announcements, a.Date_Of_Meeting , a.Board_Meeting_Type_ID , b.Description " + 
						" FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_ANNOUNCEMENT_TYPE_MASTER As b"+ 
						" WHERE Is_Verified=1 AND a.Announcement_Type_ID=b.Announcement_Type_ID AND Announcement_ID=@aid";

			Conn.Open();

			SqlCommand command=new SqlCommand(queryString,Conn);
			command.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));

			sdr1=command.ExecuteReader();
			
			try
			{
				// If no verified row matches, the type stays 0, none of the type branches below
				// run, and the heading and meeting fields stay empty.
				if(sdr1.Read())
				{
					intAnnouncementType=System.Convert.ToInt32(sdr1["Announcement_Type_ID"].ToString());
					strAnnouncementType=sdr1["Description"].ToString();
				}	
			}

			catch(Exception e)
			{
				Response.Write(e.StackTrace);
			}

			sdr1.Close();
			command.Dispose();

			if(intAnnouncementType==1)
			{			
				// For type 1, the company name is found through the user who filed the
				// announcement.
				string query="SELECT a.USER_ID , b.SCRIP_NAME FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_COMPANY_MASTER b , ZALVITRO_USER_MASTER c " +
							  "  WHERE a.USER_ID=c.USER_ID AND  b.SCRIP_ID=c.SCRIP_ID AND a.Announcement_ID=@aid";

				SqlCommand scripNameCommand = new SqlCommand(query,Conn);
				scripNameCommand.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));

				SqlDataReader scripNameReader = scripNameCommand.ExecuteReader();
				
				if(scripNameReader.Read())
					strScripName=scripNameReader["SCRIP_NAME"].ToString();
				
				scripNameReader.Close();
				scripNameCommand.Dispose();
			}

			if(intAnnouncementType==2 || intAnnouncementType==3)
			{
				// For types 2 and 3, one query returns the meeting type, the formatted meeting
				// date and the company name through the filing user.
				string query="SELECT a.Announcement_ID , a.Announcement_Type_ID , b.Board_Meeting_Type_ID," + 
							 "CONVERT(varchar , a.Date_Of_Announcements   , 107)  As  Date_Of_Announcements ," + 
							 " CONVERT(varchar , Date_Of_Meeting   , 107)  As Date_Of_Meeting ," + 
							 "  a.Board_Meeting_Type_ID , a.User_ID , b.Description" +
							 "  , c.SCRIP_ID , d.SCRIP_NAME" + 
							 " FROM ZALVITRO_CORP_ANNOUNCEMENTS As a ,  ZALVITRO_BOARDMEETING_MASTER As b , ZALVITRO_USER_MASTER As c , ZALVITRO_COMPANY_MASTER As d" +
							 " WHERE Is_Verified=1 AND a.Board_Meeting_Type_ID=b.Board_Meeting_Type_ID " +
							 " AND a.USER_ID=c.USER_ID " + 
							 " AND c.SCRIP_ID=d.SCRIP_ID" +
							 " AND Announcement_ID=@aid";

				SqlCommand meetingCommand = new SqlCommand(query,Conn);
				meetingCommand.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));

				SqlDataReader meetingReader= meetingCommand.ExecuteReader();
				
				if(meetingReader.Read())
				{
					intMeetingType=System.Convert.ToInt32(meetingReader["Board_Meeting_Type_ID"].ToString());
					strmeetingType=meetingReader["Description"].ToString();
					strDateOfMeeting=meetingReader["Date_Of_Meeting"].ToString();
					strScripName=meetingReader["SCRIP_NAME"].ToString();
				}

				meetingReader.Close();
				meetingCommand.Dispose();
			}

			string strHeading="";
			int intCriticality = 0;
			bool boolCriticality=false;
			string queryStr="";

			if(intAnnouncementType==1)
			{
				queryStr="select count(*) from ZALVITRO_CORP_ANNOUNCEMENTS where announcement_type_id=1";

				SqlCommand countCommand = new SqlCommand(queryStr,Conn);
				intCriticality = (int) countCommand.ExecuteScalar();
			
				// A type 1 heading is the company name plus " announces " and the first agenda
				// row's description, unless that description trims to Others. For example, company
				// X whose first agenda item is Dividend gives "X announces Dividend".
				strHeading=strScripName + " announces ";
				if(intCriticality>1)
				{
					string queryStr1="";

					queryStr1="select A.Description,A.Criticality from ZALVITRO_AGENDA_MASTER " + 
							  " A, ZALVITRO_"+scripid+"_CA "+ " B where A.Agenda_ID=B.Agenda_ID and  B.Announcement_ID=@aid" + 
							  " order by B.Agenda_Rank";

					SqlCommand agendaCommand = new SqlCommand(queryStr1,Conn);
					agendaCommand.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));
					sdr1 = agendaCommand.ExecuteReader();

					if(sdr1.Read())
					{
						if(!sdr1[0].ToString().Trim().Equals("Others"))
							strHeading+=sdr1[0].ToString();					

						// Criticality comes from the first agenda row only; a NULL value leaves it
						// false.
						if(!sdr1.IsDBNull(1))
							boolCriticality=	(bool)sdr1.GetSqlBoolean(1);
					}

					sdr1.Close();
					agendaCommand.Dispose();
				}
			
				else
				{
					string queryStr1="";

					queryStr1="select A.Description,A.Criticality from ZALVITRO_AGENDA_MASTER " + 
							  " A, ZALVITRO_"+scripid+"_CA "+ " B where A.Agenda_ID=B.Agenda_ID and  B.Announcement_ID=@aid" + 
							  " order by B.Agenda_Rank";

					SqlCommand agendaCommand = new SqlCommand(queryStr1,Conn);
					agendaCommand.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));

					sdr1 = agendaCommand.ExecuteReader();

					if(sdr1.Read())
					{
						if(!sdr1[0].ToString().Trim().Equals("Others"))
							strHeading+=sdr1[0].ToString();

						if(!sdr1.IsDBNull(1))
							boolCriticality=	(bool)sdr1.GetSqlBoolean(1);
																		
					}

					sdr1.Close();
					agendaCommand.Dispose();
				}

				countCommand.Dispose();

			}

			// Type 2 and type 3 headings replace the text instead of appending to it: type 2 names
			// the meeting type and its date, and type 3 the outcome of the meeting type.
			if(intAnnouncementType==2)
				strHeading=strScripName + " announces "+ strmeetingType+ " on " +strDateOfMeeting;

			
			if(intAnnouncementType==3)
				strHeading=strScripName + " declares outcome of " + strmeetingType;

			string scripCodeQuery="SELECT b.ZALVITRO_SCRIP_CODE,b.Nse_Symbol FROM ZALVITRO_CORP_ANNOUNCEMENTS As a , ZALVITRO_COMPANY_MASTER b , ZALVITRO_USER_MASTER c " +
							  "  WHERE a.USER_ID=c.USER_ID AND  b.SCRIP_ID=c.SCRIP_ID AND a.Announcement_ID=@aid";
			
			string nsesymbol = "";
			string zalvitroScripCode = "";
			
			// This query runs on its own connection, which is closed right after, while Conn stays
			// open for the agenda query below.
			SqlConnection myConnection = new SqlConnection(ConnectionString);
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand(scripCodeQuery,myConnection);
			myCommand.Parameters.Add(new SqlParameter("@aid", Request.QueryString["aid"]));
			SqlDataReader myReader=myCommand.ExecuteReader();
				
		
			try
			{
				if(myReader.Read())
				{
					// GetString expects text columns; a NULL value leaves the code empty.
					if(!myReader.IsDBNull(0))
						zalvitroScripCode=myReader.GetString(0);

					if(!myReader.IsDBNull(1))
						nsesymbol=myReader.GetString(1);
					
				}
			}
			catch(Exception ex)
			{
				lblmsg.Text=ex.Message;
			}

			myReader.Close();
			myConnection.Close();		

			// The document is concatenated by hand. The company name, heading and agenda texts go
			// inside CDATA sections, and the symbol is escaped with SecurityElement.Escape. The
			// scrip code, date and type descriptions are inserted as they are.
			strXmlData="";
			strXmlData +="<?xml version='1.0' encoding='utf-8' ?> ";
			strXmlData +="<Announcements>";
			strXmlData +="<Identifiers>";					
			strXmlData +=" <ScripCode>" + zalvitroScripCode + "</ScripCode> ";
			strXmlData +="<NSESymbol>" + System.Security.SecurityElement.Escape(nsesymbol) + "</NSESymbol>";
			strXmlData +=" <CompanyName> " ;
			strXmlData +="<![CDATA[" + strScripName + "]]>";
			strXmlData +="</CompanyName> ";
			strXmlData +="<SystemDatetime>" + strDate +"</SystemDatetime> ";
			strXmlData +="<FileStatus>N</FileStatus>";
			strXmlData +=" </Identifiers>";
			strXmlData +=" <Headers>";

			// suff wraps numeric attribute values in quotes with spaces inside them. For example,
			// type 2 produces an attribute value of two spaces, 2, and three spaces.
			string suff = " ' ";
					    
			strXmlData +="<Heading>";

			strXmlData +="<![CDATA[ " + strHeading + "]]> ";
									
			strXmlData +=" </Heading>";
			strXmlData +="<TypeOfAnnouncement Announcement_type_ID = " + suff + " " + intAnnouncementType + "  "+ suff + "> "+ strAnnouncementType + "  </TypeOfAnnouncement> ";
                        // Converting the bool with ToInt32 writes 1 for critical and 0 otherwise.
                        strXmlData +="<Criticality> " + System.Convert.ToInt32(boolCriticality) + "  </Criticality> ";

			strXmlData +=" <TypeOfMeeting Meeting_type_id = " + suff + " " + intMeetingType + "  "+ suff + "> "+ strmeetingType + " </TypeOfMeeting> <DateOfMeeting> " + strDateOfMeeting + " </DateOfMeeting>  </Headers>";
							
			// Agenda rows are read in rank order, so the Announcement elements follow the same
			// order as the grid on the page.
			string strAgendaQuery="select A.Agenda_ID,A.Description,A.Agenda_id,B.Agenda_Rank,B.Agenda_Description,B.Agenda_Headline from ZALVITRO_AGENDA_MASTER" +
								"  A,ZALVITRO_"+scripid+ "_CA "+" B where A.Agenda_ID=B.Agenda_ID and B.Announcement_ID='"+announcementid + "'" +
								" order by B.Agenda_Rank";

			SqlCommand commandAgenda = new SqlCommand(strAgendaQuery,Conn);
			SqlDataReader sdrAgenda = commandAgenda.ExecuteReader();

			while(sdrAgenda.Read())
			{
				strXmlData +="<Announcement><Descriptor Desc_ID = " + suff + " " + sdrAgenda["Agenda_id"] + " " + suff + ">";
                strXmlData +="<![CDATA[ " + sdrAgenda["Description"] + " ]]> ";
                strXmlData +="  </Descriptor><Headline>";
				strXmlData +="<![CDATA[ " + sdrAgenda["Agenda_Headline"] + "]]> ";
				strXmlData +=" </Headline><Details>";
                strXmlData +="<![CDATA[ " + sdrAgenda["Agenda_Description"] + " ]]> ";
                strXmlData +="</Details></Announcement>";
					 
			}	 

			strXmlData +="</Announcements>";

			sdrAgenda.Close();
			commandAgenda.Dispose();

			Conn.Close();		

			// createXMLFile picks strFileName from iCompanyCode and dtFileDate, so the move paths
			// below can only be built after it returns.
			createXMLFile(strXmlData);

			string fileName="c:\\XMLFiles\\" + strFileName;

			string path2="c:\\XMLFiles\\ApprovedFiles\\" + strFileName;

			moveXML(fileName,path2);


		}


		/// <summary>
		/// Moves the written file into the approved folder and replaces any file of the same name
		/// there. A missing source file or any IO error only writes the message to the response.
		/// </summary>
		public void moveXML(string path,string path2)
		{
			try
			{
				if(!File.Exists(path))
					throw new FileNotFoundException("XML file not created: " + path);
				if(File.Exists(path2))
					File.Delete(path2);
				File.Move(path,path2);
			}
			catch(Exception ea)
			{
				Response.Write(ea.Message);
			}
			
		}



		/// <summary>
		/// The name uses the iCompanyCode field, which is restored from ViewState on postback, and
		/// not the scripid passed to CreateXML. Codes below 500000 get the prefix TAnn_ and have
		/// 400000 added, so 123 gives TAnn_400123_ followed by dtFileDate and .xml. Codes of 500000
		/// or more give Ann_, the code itself, dtFileDate and .xml.
		/// </summary>
		public void createXMLFile(string xmlString)
		{
		
			
			StreamWriter xmlfile;

			if(iCompanyCode<500000)
			{
				strFileName="TAnn_" + (iCompanyCode + 400000) + "_" + dtFileDate + ".xml" ;
				boolIsLiveServer=false;
			}
			else
			{
				strFileName="Ann_" + iCompanyCode + "_" + dtFileDate + ".xml" ;
				boolIsLiveServer=true;
			}

			try
			{
				// StreamWriter creates or overwrites the file, so two approvals for the same code
				// within the same minute map to the same name.
				xmlfile =new StreamWriter("c:\\XMLFiles\\" +  strFileName );
				
				xmlfile.WriteLine(xmlString);
				xmlfile.Close();
				lblmsg.Text="Announcement Approved. File Created Successfully";

			}
			catch(Exception e)
			{
				lblmsg.Text=e.ToString();
				// Rethrows after showing the error, so cmdApprove_Click's catch skips storing the
				// file name.
				throw;
			}
		}

		private void dgriddetailsdis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
