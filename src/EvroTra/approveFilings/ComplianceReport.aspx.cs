/*
 * Serves an admin page that shows one quarterly compliance filing, chosen by the Compliance_ID
 * query value, and lets the viewer approve or reject it. Every request first checks that the
 * testvalue cookie equals the uppercase hex digest of the session salt, then stores a new salt and
 * sends the matching cookie. On first load bindCompliancegrid fills the grid from a per-scrip
 * answer table. Approving commits the flag update, builds an XML document through CreateXML and
 * createXMLFile, moves the file into ApprovedFiles and records its name. Rejecting updates the
 * flags and mails the session admin address and each active user of the scrip. Several methods
 * open and close the shared Conn themselves, so it must be closed before one of them is called.
 */
namespace EvroTra.approveFilings
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml.Serialization;
	using System.Data.SqlClient;
	using System.IO;
    using System.Web.Mail;
    using System.Configuration;
    using System.Text;
    using System.Security.Cryptography;
	using Message;
	using CryptoSysAPI;

	public class ComplianceReport : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Label errLabel;
		protected System.Web.UI.WebControls.DataGrid dgComplianceReport;
        protected System.Web.UI.WebControls.Button cmdApprove;
        protected System.Web.UI.WebControls.Button cmdReject;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.Label lblmsg;

        private SqlConnection Conn;
        SqlCommand scmdCompliance;
        SqlDataReader drCompliance;

		DataSet dsCompliance = new DataSet();
		/// <summary>
		/// Despite its name, ConnectionString holds SQL query text and is reused across methods;
		/// the real connection string is kept in Connection.
		/// </summary>
		string ConnectionString = "";
		string Connection = "";
		/// <summary>
		/// Set by the click handler before SendMailAdmin puts it into the mail text, so it reads
		/// "approved" or "rejected".
		/// </summary>
		string strType = "";
        private HttpCookie cookie;

        /// <summary>
        /// Filled in by createXMLFile as a side effect; cmdApprove_Click reads it after CreateXML
        /// returns to build the move paths and to store the name.
        /// </summary>
        public string strFileName;
		bool boolIsLiveServer=false;
		int intComplianceID = 0;
        SqlTransaction trans;
		/// <summary>
		/// Shared by getlatestComplianceRep, bindCompliancegrid, CreateXML and createXMLFile, so
		/// the output file name depends on the value it holds when createXMLFile runs.
		/// </summary>
		long scripID = 0;
		string scripName = "";
		/// <summary>
		/// dtDate and dtFileDate are both set by CreateXML: the first goes into SystemDatetime, the
		/// second into the file name.
		/// </summary>
		public string dtDate;
		public string dtFileDate;
        protected System.Web.UI.HtmlControls.HtmlInputButton cmdNewReject;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so no code below runs for a
            // request without a session user.
            if (Session["evroTraID"] == null)
                Response.Redirect("../exchangeLogin/login.aspx");
            else
            {
                // The salt must already be in the session; ToString on a missing value throws.
                string salt = Session["saltvalue"].ToString();

                Md5 oMd5 = Md5.Instance();
                oMd5.Init();
                oMd5.AddData(salt);

                // Get hash as hex string
                string strHash = oMd5.HexDigest().ToUpper();
                cookie = Request.Cookies["testvalue"];
                string cookievalue = cookie == null ? null : cookie.Value;
                // A missing cookie gives null, which never equals the hash, so it also redirects.
                if (strHash.Equals(cookievalue) == false)
                {
                    Response.Redirect("../exchangeLogin/login.aspx");
                }
                else
                {
                    // The salt is replaced on every accepted request, postbacks included, so only
                    // the cookie sent with the latest response passes the next check.
                    GeneratingSaltlb.generatingsalt gs = new GeneratingSaltlb.generatingsalt();
                    string newSalt = gs.returnrandomstring(); Session["saltvalue"] = newSalt;
                

                    Md5 oNewMd5 = Md5.Instance();
                    oNewMd5.Init();
                    oNewMd5.AddData(newSalt);

                    // Get hash as hex string
                    string strNewHash = oNewMd5.HexDigest().ToUpper();

                    cookie = new HttpCookie("testvalue");
                    cookie.Value = strNewHash;
                    Response.Cookies.Add(cookie);
                }
            }

             // The app setting holds the connection string Base64-encoded; it is decoded as ASCII,
             // and the connection is opened later by each method that needs it.
             byte[] connectionBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
           Connection = System.Text.Encoding.ASCII.GetString(connectionBytes);
           Conn = new SqlConnection(Connection);
           
            // Only the first load reads the database; the finally closes Conn even when
            // bindCompliancegrid throws, because that method leaves it open.
            if(!Page.IsPostBack)
				try { bindCompliancegrid(); }
				finally { Conn.Close(); }
		
			// For disabling multiple response.
			cmdReject.Attributes.Add("OnClick","return ValidateFormField();");
		}

		protected override void OnInit(EventArgs e)
		{
			// Attaches the click handlers and Page_Load before base.OnInit raises Init.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
 		
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			strType="approved";
            long scrip_id =0;
			// Convert.ToInt32 turns a missing query value into 0, while non-numeric text throws
			// here, before the try block starts.
			intComplianceID =Convert.ToInt32( Request.QueryString["Compliance_ID"]);

			string strApproved = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set Approved_By_ZALVITRO=1,REJECTED_BY_ZALVITRO=0,ZALVITRO_COMMENTS =@comments where  COMPLIANCE_ID="+intComplianceID;
			try
			{
                
				Conn.Open();
                // The flag update and the scrip lookup run in one transaction on Conn.
                trans = Conn.BeginTransaction();
				scmdCompliance = new SqlCommand(strApproved, Conn);
                scmdCompliance.Parameters.AddWithValue("@comments", txtComment.Text);
                scmdCompliance.Transaction = trans;
				scmdCompliance.ExecuteNonQuery();
                
				ConnectionString = "";
                ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + intComplianceID + ")";
				scmdCompliance = new SqlCommand(ConnectionString,Conn);
                scmdCompliance.Transaction = trans;
				drCompliance = scmdCompliance.ExecuteReader();
				// With no matching user row, scrip_id stays 0.
				if(drCompliance.Read())
					scrip_id  = (long)drCompliance.GetSqlDecimal(0);				
				// The reader must be closed before Commit or any further command on the same
				// connection.
				drCompliance.Close();

				cmdApprove.Enabled = false;
				cmdReject.Enabled = false;
                // The commit happens before any file work. If CreateXML or moveXML then throws,
                // the filing stays approved, the catch shows the error, and XML_FILE_NAME is not
                // written.
                trans.Commit();
				// Conn has to be closed here because CreateXML calls getlatestComplianceRep, which
				// opens Conn itself, and opening an open connection throws.
				Conn.Close();
				CreateXML(intComplianceID,scrip_id);
				lblmsg.Text ="";
				MessageBox.Show("Compliance Report Added.File Created Successfully.");
				
				// this.strFileName was set by createXMLFile inside CreateXML just above.
				string strFileName1 = @"c:\XMLFiles\" + this.strFileName;
				
				string strFileName2 = @"c:\XMLFiles\ApprovedFiles\" + this.strFileName;

				this.moveXML(strFileName1,strFileName2);

				// This update runs outside the earlier transaction on a freshly opened Conn.
				Conn.Open();
				string strUpdate = "update ZALVITRO_QTRLY_COMPLIANCE_MASTER set XML_FILE_NAME = '"+ this.strFileName + "'  where COMPLIANCE_ID="+intComplianceID;
				SqlCommand scmdUpdate = new SqlCommand(strUpdate, Conn);
				scmdUpdate.ExecuteNonQuery();
				scmdUpdate.Dispose();
				Conn.Close();			
			}
			catch(Exception ex)
			{
				// Errors are only shown in lblmsg and are not rethrown.
				lblmsg.Text = ex.Message + ex.StackTrace;
			}
            finally
            {
                Conn.Close();
            }



		}

		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			strType="rejected";
			intComplianceID =Convert.ToInt32( Request.QueryString["Compliance_ID"]);
			
            string strRejected ="update ZALVITRO_QTRLY_COMPLIANCE_MASTER set Approved_By_ZALVITRO=0,REJECTED_BY_ZALVITRO=1,ZALVITRO_COMMENTS =@comments where  COMPLIANCE_ID="+ intComplianceID;

			try
			{
                long scrip_id = 0;
				Conn.Open();
				// As in approval, the flag update and the scrip lookup share one transaction.
				trans = Conn.BeginTransaction();
				scmdCompliance = new SqlCommand(strRejected, Conn);
                scmdCompliance.Parameters.AddWithValue("@comments", txtComment.Text);
                scmdCompliance.Transaction = trans;
				scmdCompliance.ExecuteNonQuery();

				ConnectionString = "";
                ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + intComplianceID + ")";
				scmdCompliance = new SqlCommand(ConnectionString,Conn);
                scmdCompliance.Transaction = trans;
				drCompliance = scmdCompliance.ExecuteReader();
				if(drCompliance.Read())
					scrip_id = (long)drCompliance.GetSqlDecimal(0);				
				drCompliance.Close();

				cmdApprove.Enabled = false;
				cmdReject.Enabled = false;

				// Mails go out before the commit. An exception from a missing session email or
				// from the user query reaches the catch and rolls the update back. SMTP failures
				// are caught inside the mail methods and do not roll it back.
				SendMailAdmin();
				// Status 0 selects the rejection wording, which includes txtComment.
				sendMailToMakerAndChecker(0,scrip_id);
				
				MessageBox.Show("Compliance Report Has Been Rejected");
				
				trans.Commit();

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
                lblmsg.Text = ex.Message + ex.StackTrace;
				// trans is still null when Open or BeginTransaction itself failed.
				if(trans != null)
					trans.Rollback();
			}
            finally
            {
                Conn.Close();
            }
		}
		
		/// <summary>
		/// Calls getlatestComplianceRep first, which opens and closes Conn, so Conn must be closed
		/// on entry. It then opens Conn again and leaves it open for Page_Load's finally.
		/// </summary>
		public void bindCompliancegrid()
		{
			intComplianceID =Convert.ToInt32( Request.QueryString["Compliance_ID"]);

			ComplianceItemsListV objComplItems = new ComplianceItemsListV();
			objComplItems = getlatestComplianceRep(intComplianceID);
	
			scripID = objComplItems.scripID;

			Conn.Open(); 
			
			ConnectionString = "";
            ConnectionString = "SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER WHERE COMPLIANCE_ID ="+ intComplianceID + ")";
			scmdCompliance = new SqlCommand(ConnectionString,Conn);
			drCompliance = scmdCompliance.ExecuteReader();
			
			// With no row, scripID keeps the value taken from getlatestComplianceRep.
			if(drCompliance.Read())
				scripID = (long)drCompliance.GetSqlDecimal(0);
            
			drCompliance.Close();

			// To fetch the SCRIP NAME
			ConnectionString = "";
			ConnectionString = "select scrip_name from zalvitro_company_master where scrip_id="+scripID ;
			scmdCompliance = new SqlCommand(ConnectionString,Conn);
			drCompliance = scmdCompliance.ExecuteReader();
			
			if(drCompliance.Read())
				scripName = drCompliance.GetString(0);            
			drCompliance.Close();

			// This label text is also the company name that SendMailAdmin puts into the admin
			// mail.
			errLabel.Text = scripName;		

			ConnectionString = "";
			// The answers live in a table per scrip. For scrip 1234 the table is
			// ZALVITRO_1234_QTRLY_COMPL.
			ConnectionString = " select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_"+scripID+"_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID="+intComplianceID;

			// Fill uses the connection that is already open and leaves it open.
			SqlDataAdapter daCompliance = new SqlDataAdapter(ConnectionString,Conn);
			daCompliance.Fill(dsCompliance);
			dgComplianceReport.DataSource =dsCompliance;
			dgComplianceReport.DataBind();
		}
		
		/// <summary>
		/// Never throws to the caller. errorCode is 0 on success, 101 when the master row is
		/// missing, and 1000 on any exception, with message and stack trace in errorDescription.
		/// </summary>
		public ComplianceItemsListV getlatestComplianceRep (long compliance_ID)
		{	
			ComplianceItemsListV objComplItems = new ComplianceItemsListV(); 
			
			string strQuery = "";
			
			int numQcrItems = 0;
			
			try
			{
				Conn.Open();

				ConnectionString = "";
                ConnectionString = "select scrip_id from zalvitro_user_master where user_id in (select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + compliance_ID + ")";
				scmdCompliance = new SqlCommand(ConnectionString,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				// With no user row, the scripID field keeps whatever it held before this call.
				if(drCompliance.Read())
					if(drCompliance.IsDBNull(0)==false)
						scripID = (long)drCompliance.GetSqlDecimal(0);  				
				drCompliance.Close();
				objComplItems.scripID = scripID;

				ConnectionString = "";
				ConnectionString = "select scrip_name from zalvitro_company_master where scrip_id = " + scripID;
				scmdCompliance = new SqlCommand(ConnectionString,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				if(drCompliance.Read())
					if(drCompliance.IsDBNull(0)==false)
						objComplItems.companyName  = drCompliance.GetString(0);  				
				drCompliance.Close();

				string strSearch = "select quarter_filing_for from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + compliance_ID;
				
				scmdCompliance = new SqlCommand(strSearch,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				string latest_start_date="";
				// The master row decides the outcome: without it the result gets code 101 and no
				// item query runs.
				if(drCompliance.Read())
				{
					if(drCompliance.IsDBNull(0)==false)
						latest_start_date = drCompliance.GetDateTime(0).ToString();
					drCompliance.Close();

					// The count only sizes the array filled by the read loop below.
					strQuery = "select count(a.ITEM_ID) from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_"+scripID+"_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID=@complianceID";
				
					scmdCompliance = new SqlCommand(strQuery,Conn);
					scmdCompliance.Parameters.AddWithValue("@complianceID", compliance_ID);
					drCompliance = scmdCompliance.ExecuteReader();
					if(drCompliance.Read())
						if(drCompliance.IsDBNull(0)==false)
							numQcrItems = drCompliance.GetInt32(0);  				
					drCompliance.Close();


					// With zero items the result keeps one blank item and the constructor's
					// errorCode 0, so CreateXML still writes a report with an empty Particulars
					// element.
					if(numQcrItems > 0)
					{
						// One slot per active item that has an answer row in the scrip table.
						objComplItems.complItemList = new Compliance_Items_WS[numQcrItems];
										
						
						// If this read returns more rows than were counted, the index runs past
						// the array and the exception ends up as code 1000.
						strQuery = "select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS, a.XBRL_TAG from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_"+scripID+"_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID='"+compliance_ID+"'";

						scmdCompliance = new SqlCommand(strQuery,Conn);
						drCompliance = scmdCompliance.ExecuteReader();
											
						int index = 0;

						while(drCompliance.Read())
						{
							objComplItems.complItemList[index] = new Compliance_Items_WS();

							if(! drCompliance.IsDBNull(0))
								objComplItems.complItemList[index].itemID = (long)drCompliance.GetSqlDecimal(0);

							if(! drCompliance.IsDBNull(1))
								objComplItems.complItemList[index].itemDescription = drCompliance.GetString(1);

							if(! drCompliance.IsDBNull(2))
								objComplItems.complItemList[index].isHeading = drCompliance.GetBoolean(2);

							if(! drCompliance.IsDBNull(3))
								objComplItems.complItemList[index].isMandatory = drCompliance.GetBoolean(3);

							if(! drCompliance.IsDBNull(4))
								objComplItems.complItemList[index].clause = drCompliance.GetString(4);

							if(! drCompliance.IsDBNull(5))
								objComplItems.complItemList[index].complianceYesNo = drCompliance.GetString(5);

							if(! drCompliance.IsDBNull(6))
								objComplItems.complItemList[index].remarks = drCompliance.GetString(6);
							if(! drCompliance.IsDBNull(7))
								objComplItems.complItemList[index].XBRLTag = drCompliance.GetString(7);

							index++;

						}	
						// Only the first element carries the quarter, and CreateXML reads it from
						// there.
						objComplItems.complItemList[0].qurter_filingfor = latest_start_date;
						objComplItems.errorCode=0;
						
						drCompliance.Close();
					}
					else
					{
						objComplItems.complItemList = new Compliance_Items_WS[1];
						objComplItems.complItemList[0] = new Compliance_Items_WS();
					}
					
				}	
				else
				{
					objComplItems.errorCode = 101;
					objComplItems.errorDescription = "No Previous unverified Compliance Report exists.";
				}
			}
			catch(Exception ex)
			{
				objComplItems.errorCode = 1000;
				objComplItems.errorDescription = ex.Message + ex.StackTrace;
			}
			finally
			{
				Conn.Close();
			}
			return objComplItems;
		}

		// Function to Create XML fro Compliance Report
		public void CreateXML(int Complianceid, long scripid)
		{
			// The current local time is split into parts and zero-padded so that single digits
			// take two places, e.g. day 5 becomes "05" and minute 7 becomes "07".
			DateTime  dt;
			dt = new DateTime();
			dt = DateTime.Now;

			int day=dt.Day;
			int month=dt.Month;
			int year=dt.Year;

			int hour=dt.Hour;
			int min=dt.Minute;
			int sec=dt.Second;

			string strDay = dt.Day.ToString(); if(day<=9) strDay="0" + strDay;
			string strMonth = dt.Month.ToString();  if(month<=9) strMonth="0" + strMonth;
			string strYear = dt.Year.ToString();
            string strHour = dt.Hour.ToString(); if (hour <= 9) strHour = "0" + strHour;
			string strMin =  dt.Minute.ToString(); if(min<=9) strMin="0" + strMin;
			string strSec = dt.Second.ToString(); if(sec<=9) strSec="0" + strSec;

			// dtDate reads day-month-year hour:minute:second. dtFileDate drops the seconds and
			// keeps the last two year digits, so day 5, month 3, hour 14 and minute 7 give 0503,
			// then the two year digits, then 1407.
			this.dtDate = strDay + "-" + strMonth + "-" + strYear + " " + strHour + ":" + strMin + ":" + strSec;
			this.dtFileDate = strDay + strMonth + strYear.Substring(2,2) + "" + strHour + "" + strMin;

			ComplianceItemsListV ComplianceList = new ComplianceItemsListV();
			ComplianceList=getlatestComplianceRep(Complianceid);
			// Failure codes from getlatestComplianceRep become exceptions, which cmdApprove_Click
			// catches after the commit.
			if(ComplianceList.errorCode != 0)
				throw new Exception(ComplianceList.errorDescription);

			string scripField="";
			string ticker="";
            // Uses its own connection because Conn is closed at this point.
            SqlConnection myConn = new SqlConnection(Connection);
			myConn.Open();
			
			// The lookup is by company name, not scrip ID. With no match, ScripCode and NSESymbol
			// are written empty.
			string strScripQuery ="select Zalvitro_Scrip_Code,Nse_Symbol from zalvitro_Company_master where Scrip_Name = @scripName " ;//since there are imported companies hence code is required field.
			SqlCommand scmd = new SqlCommand (strScripQuery,myConn);
			scmd.Parameters.AddWithValue("@scripName", ComplianceList.companyName);
			SqlDataReader dr = scmd.ExecuteReader();

			if(dr.Read())
			{
				scripField = dr["Zalvitro_Scrip_code"].ToString();
				ticker	 = dr["Nse_symbol"].ToString();
			}
			dr.Close();
			scmd.Dispose();
			myConn.Close();

			string strQuarterEnd="";

				// In the zero-item case element 0 is a blank item, so QuarterEnd is empty.
				strQuarterEnd = ComplianceList.complItemList[0].qurter_filingfor;
            
			string strXML;

			strXML="";
			// The XML is built by string concatenation. Only tag names and descriptions go through
			// xmlReplace; the other text is wrapped in CDATA as it is.
			strXML=strXML+"<?xml version='1.0' encoding='utf-8' ?> ";
			strXML=strXML+"<ComplianceReport>";
			strXML=strXML+"<Identifiers>";
			strXML=strXML+"<ScripCode>"+ scripField +"</ScripCode>";
			strXML=strXML+"<NSESymbol>"+ ticker +"</NSESymbol>";
			strXML=strXML+ "<CompanyName>";
			strXML=strXML+ "<![CDATA[" + ComplianceList.companyName + "]]>";
			strXML=strXML+ "</CompanyName>";
			strXML=strXML + "<QuarterEnd>" + strQuarterEnd + "</QuarterEnd>";
			strXML=strXML + "<SystemDatetime>" + this.dtDate + "</SystemDatetime>";
			strXML=strXML+ "<FileStatus>N</FileStatus>";
			strXML=strXML+"</Identifiers>";
			strXML=strXML+"<Particulars>";

			// Each item becomes an element named after its XBRL tag. Label, clause, status,
			// remarks and item id are nested inside. An item without a tag has no element name
			// and is left out.
			for(int index=0;index < ComplianceList.complItemList.Length;index++)
			{
				// XBRLTag defaults to an empty string, so Trim does not throw on items whose tag
				// column was NULL.
				if(ComplianceList.complItemList[index].XBRLTag.Trim() == "")
					continue;

				strXML=strXML+ " <" + xmlReplace(ComplianceList.complItemList[index].XBRLTag.Trim()) + ">";
				strXML=strXML+"<Label>";
				strXML=strXML+ "<![CDATA[" + xmlReplace(ComplianceList.complItemList[index].itemDescription) + "]]>";
				strXML=strXML+"</Label>";
				strXML=strXML+ "<ClauseOfListingAgreement>";
				strXML=strXML+ "<![CDATA[" + ComplianceList.complItemList[index].clause + "]]>";
				strXML=strXML+ "</ClauseOfListingAgreement>";
				strXML=strXML+ "<ComplianceStatus>";
				strXML=strXML+ "<![CDATA[" + xmlReplaceWithYESNO(ComplianceList.complItemList[index].complianceYesNo) + "]]>";
				strXML=strXML+ "</ComplianceStatus>";
				strXML=strXML+ "<Remarks>";
				strXML=strXML+"<![CDATA[" + ComplianceList.complItemList[index].remarks + "]]>";
				strXML=strXML+ "</Remarks>";
				strXML=strXML+ "<ItemID>";
				strXML=strXML+ "<![CDATA[" + ComplianceList.complItemList[index].itemID + "]]>";
				strXML=strXML+ "</ItemID>";
				strXML = strXML + " </" + xmlReplace(ComplianceList.complItemList[index].XBRLTag.Trim()) + ">";

			}
		
			strXML=strXML+ "</Particulars>";
			strXML=strXML+ "</ComplianceReport>";
			
			// Sets the shared field so that createXMLFile names the file after this filing's
			// scrip.
			scripID = ComplianceList.scripID;
			this.createXMLFile(strXML);

		}

		/// <summary>
		/// Only the ampersand is escaped, e.g. "A&amp;B" becomes "A&amp;amp;B".
		/// </summary>
		public string xmlReplace(string myStr)
		{
			myStr = myStr.Replace("&","&amp;");
			
			return myStr;
		}
		/// <summary>
		/// Maps the stored "True"/"False" status to "Yes"/"No" and leaves other values unchanged.
		/// Replace works on substrings, so it also rewrites those words inside longer text.
		/// </summary>
		public string xmlReplaceWithYESNO(string myStr)
		{
			myStr = myStr.Replace("True","Yes");
			myStr = myStr.Replace("False","No");
			myStr = myStr.Replace("NA", "NA");

			return myStr;
		}
		/// <summary>
		/// Names the file by scrip range and CreateXML's dtFileDate, then writes it to the folder
		/// cmdApprove_Click later moves it from.
		/// </summary>
		public void createXMLFile(string xmlString)
		{
			try
			{
				// Below 500000 the ID is offset, e.g. scrip 1234 gives Cmr_401234_ plus the
				// timestamp; scrip 512345 gives Cmr_512345_ plus the timestamp.
				if(scripID < 500000)
				{
                    strFileName = "Cmr_" + (scripID + 400000) + "_" + dtFileDate + ".xml";
					boolIsLiveServer = false;
				}
				else
				{
					strFileName = "Cmr_" + scripID + "_" + dtFileDate + ".xml";
					boolIsLiveServer = true;
				}

				StreamWriter sw ;
					// StreamWriter with only a path writes UTF-8, and WriteLine adds a trailing
					// newline after the document.
					sw = new StreamWriter(@"c:\XMLFiles\" + strFileName);
				sw.WriteLine(xmlString);
				sw.Close();
				MessageBox.Show("Compliance Report Approved. File Created Successfully");
			}
			catch(Exception ex)
			{
				// The caller shows the failure and neither moves nor records the file.
				lblmsg.Text = ex.ToString();
				// throw without an argument keeps the original stack trace for the caller's catch.
				throw;
			}


		}




		/// <summary>
		/// Sends one HTML notice to the address in the session. The company name comes from
		/// errLabel and the verb from strType, so the handler must set strType first. SendMail's
		/// result is not checked.
		/// </summary>
		public void SendMailAdmin()
		{
            // A missing session entry throws here, outside SendMail's try.
            string strEmailID = Session["zalvitroEmailID"].ToString();
			string strSubject="CorpFiling Admin - Approve Filing.";
			string strMessage="";
			
			strMessage +=	"Dear Admin ," + "<br>";
			strMessage = strMessage + "Following Compliance Report has been " + strType + "  for display on Exchange site." + "<br>";
			strMessage +=	"The details are as follows." + "<br><br>";
			strMessage = strMessage + "Company Name : " + HttpUtility.HtmlEncode(errLabel.Text) + "<br>";
			strMessage = strMessage + "Date : " + System.DateTime.Now + "<br><br>";
			strMessage +=	" Regards" + "<br>";
			strMessage +=	" Admin" + "<br>";

			int sent;
			sent=SendMail(strEmailID,strSubject,strMessage);
		}

		/// <summary>
		/// Returns 1 when the send completes and 0 when anything in the try throws, after writing
		/// the stack trace to the response.
		/// </summary>
		public int SendMail(string to,string subject,string body)
		{
			try
			{
				MailMessage mailMessage;
				mailMessage = new MailMessage();

				
				// SmtpServer is static and is set on each call; a missing smtpServer key throws
				// inside the try and yields 0.
				SmtpMail.SmtpServer=ConfigurationSettings.AppSettings["smtpServer"].ToString();
				mailMessage.From="corpfilingadmin@corpfiling.example";
				mailMessage.To = to;
				mailMessage.Subject = subject;
				mailMessage.Body = body;
				mailMessage.Priority = MailPriority.High;
				mailMessage.BodyFormat = MailFormat.Html;//HTML;
				SmtpMail.Send(mailMessage);
				return 1;
			}
			catch(Exception ex)
			{
				Response.Write ( "Exception Occured while sending mails : " + ex.StackTrace);
				return 0;
			}
		}
		/// <summary>
		/// Sends one mail to each active user of the scrip. It uses its own connection, so the read
		/// runs outside the reject transaction.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
		{                                 
			SqlConnection myConnection;
			SqlCommand objSqlCommand;
			SqlDataReader objSqlDataReader;
			String objStrUserName;
			String objStrEmailID;			
			string strQuery ="SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=" + scrip_ID;//since there are imported companies hence code is required field.
			
			myConnection = new SqlConnection(Connection);
			objSqlCommand = new SqlCommand (strQuery,myConnection);
			myConnection.Open();
			objSqlDataReader = objSqlCommand.ExecuteReader(); 
			while(objSqlDataReader.Read())
			{
				objStrUserName = objSqlDataReader["NAME"].ToString();
				objStrEmailID = objSqlDataReader["EMAIL_ID"].ToString();
				sendMail(objStrUserName,objStrEmailID,intStatus);
			}		
			objSqlDataReader.Close();
			myConnection.Close();
		}
		/// <summary>
		/// Status 1 picks the verification wording; any other value picks the rejection wording
		/// with txtComment. The name and comment are HTML-encoded because the body is sent as HTML.
		/// </summary>
		public void sendMail(string strUserName ,string strEmailID , int intStatus)
		{
			string strUserNameHtml = HttpUtility.HtmlEncode(strUserName);
			string strMessage;    
			string strSubject;
			if (intStatus == 1)
			{
							
				strMessage = "Dear " + strUserNameHtml + "," + "<br>" + "<br>";
                strMessage = strMessage + "The compliance report filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				strMessage = strMessage + "Regards" + "<br>";
				strMessage = strMessage + "Admin" + "<br>" + "<br>";
				strSubject = "CorpFiling Admin - Verification of Compliance Report" ;
			}
			else
			{
				strMessage = "Dear " + strUserNameHtml + "," + "<br>" + "<br>";
                strMessage = strMessage + "The compliance report filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				strMessage = strMessage + "Reason for rejection :" + HttpUtility.HtmlEncode(txtComment.Text) + "<br>";
				strMessage = strMessage + "Regards" + "<br>";
				strMessage = strMessage + "Admin" + "<br>" + "<br>";
				strSubject = "CorpFiling Admin - Rejection of Compliance Report" ; 
			}

			try
			{
				MailMessage mailMessage;
				mailMessage = new MailMessage();
				SmtpMail.SmtpServer=ConfigurationSettings.AppSettings["smtpServer"].ToString();
				mailMessage.From="corpfilingadmin@corpfiling.example";
				mailMessage.To=strEmailID;
				mailMessage.Subject=strSubject;
				mailMessage.Body=strMessage;
				mailMessage.Priority=MailPriority.High;
				mailMessage.BodyFormat=MailFormat.Html;
				SmtpMail.Send(mailMessage);
			}
			catch (Exception exp)
			{
				// Send errors are written to the response and not thrown, so the caller's loop
				// goes on to the next user.
				Response.Write(exp.Message);
			}
		}

		/// <summary>
		/// Exceptions are written to the response and rethrown.
		/// </summary>
		public void moveXML(string path,string path2)
		{
			try
			{
				// A missing source is an error: no empty file is moved in its place.
				if(File.Exists(path) == false)
				{	
					throw new FileNotFoundException("The XML file was not written.", path);
				}
				// File.Move throws when the destination exists, so an earlier file of the same
				// name is deleted first.
				if(File.Exists(path2) == true)
				{
					File.Delete(path2);
				}

				File.Move(path,path2);
			}
			catch(Exception ex)
			{
				Response.Write(ex.Message);
				throw;
			}
		}
	}
}
