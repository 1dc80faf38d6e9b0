/*
 * Shows one insider trading filing, chosen by the FILING_ID query value, and lets a signed-in
 * reviewer approve or reject it. Every request first checks a rotating MD5 cookie against the
 * session salt. Page_Load then calls verifyINsiderTrading, which fills formDetITF and the two
 * count fields, and binds a grid of record-by-value rows. Load runs before button clicks, so the
 * approve handler reuses that state when CreateXML writes the XML file that moveXML relocates.
 * Rejection emails the admin and the scrip's active users instead. All database work shares Conn,
 * scmdIT and drIT.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Threading;
namespace EvroTra.approveFilings
{
	public class InsiderTrading : System.Web.UI.Page
	{
		//Variable Declaration Area
		DataSet dsIT=new DataSet();
		/// <summary>
		/// Despite its name, this holds the SQL text of the latest query; the decoded connection
		/// string is kept in Connection.
		/// </summary>
		string ConnectionString = "";
		string Connection ="";
		string strType="";
		string regulation="";
		public string strFileName;
		int intITID=0;
		long scripID=0;
		long scrip_ID=0;
		long formID=0;
		/// <summary>
		/// The number of value rows, found by RecordIDcount / FormRecordIDcount in Page_Load and
		/// used again by CreateXML to emit one Particular per row.
		/// </summary>
		long noOfRows=0;
		public string dtDate;
		public string dtFileDate;
		string scripName="";
		string formName="";
		bool boolIsLiveServer=false;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		/// <summary>
		/// Set as a side effect of verifyINsiderTrading: RecordIDcount counts the filing's stored
		/// values, and FormRecordIDcount counts the records defined for its form.
		/// </summary>
		long RecordIDcount=0;
		long FormRecordIDcount=0;
		FormDetailsITF formDetITF = new FormDetailsITF();
		protected System.Web.UI.WebControls.Label lbl_formName;
		protected System.Web.UI.WebControls.Label lbl_formHeadline;
		protected System.Web.UI.WebControls.Label lbl_formRegulations;
		protected System.Web.UI.WebControls.Label lbl_SEBIAct;
		protected System.Web.UI.WebControls.Label lblmessage;
		protected System.Web.UI.WebControls.DataGrid dgIT;
		SqlConnection Conn;
		SqlCommand scmdIT;
		SqlDataReader drIT;
		HttpCookie cookie;
		SqlTransaction trans;
		string Zalvitro_Scrip_code="";
		string Nse_Symbol="";
		
		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string testsalt;
			CryptoSysAPI.Md5 md5 = CryptoSysAPI.Md5.Instance();

			// Response.Redirect with only a URL ends the response, so nothing below runs for a
			// request without evroTraID.
			if (HttpContext.Current.Session["evroTraID"] == null)
			{
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{		
 
				// The expected cookie is the upper-case hex MD5 of the session salt. A missing
				// cookie gives null, so Equals fails and the session is ended.
				testsalt = Session["saltvalue"].ToString();
				md5.Init();
				md5.AddData(testsalt);
				string orgcookiestring;
				orgcookiestring = md5.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string currentcookiestring;
				currentcookiestring = cookie == null ? null : cookie.Value;
				if (orgcookiestring.Equals(currentcookiestring))
				{
					// On a match a new salt is stored and its digest is sent as the new cookie, so
					// each cookie value passes the check for one request only.
					GeneratingSaltlb.generatingsalt saltGenerator = new GeneratingSaltlb.generatingsalt();
					string salt;
					salt = saltGenerator.returnrandomstring();
					CryptoSysAPI.Md5 newMd5 = CryptoSysAPI.Md5.Instance();
					Session["saltvalue"]=salt;
					newMd5.Init();
					newMd5.AddData(salt);
					string cookiestring;
					cookiestring = newMd5.HexDigest().ToUpper();
					cookie = new HttpCookie("testvalue");
					cookie.Value = cookiestring;
					Response.Cookies.Add(cookie);
				
				}
				else
				{
					Session.Abandon();
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}}
			// The connection string is kept Base64-encoded in app settings and decoded as ASCII
			// text.
			byte[] connectionBytes = System.Convert.FromBase64String (System.Configuration.ConfigurationSettings.AppSettings ["ConnectionString"]);
			Connection = System.Text.Encoding.ASCII.GetString (connectionBytes);
			Conn = new SqlConnection(Connection);
			try
			{
				Conn.Open();
				// Convert.ToInt32 turns a missing FILING_ID into 0, while a non-numeric one throws
				// FormatException into the catch below.
				intITID=Convert.ToInt32(Request.QueryString["FILING_ID"]);
				ConnectionString="";
				ConnectionString="select distinct(b.Zalvitro_Scrip_Code),b.Nse_Symbol from Zalvitro_User_Master as a,Zalvitro_Company_Master as b,ITf_Filing_Master as c where b.Scrip_ID = c.Scrip_ID and c.Filing_Id = '" + intITID  + "'";
				SqlCommand scmd = new SqlCommand(ConnectionString,Conn);
				SqlDataReader dr = scmd.ExecuteReader();
				try 
				{
					// Only the first row is read; with no row both identifier strings stay empty,
					// and CreateXML writes them as they are.
					if (dr.Read())
					{
						Zalvitro_Scrip_code=Convert.ToString(dr.GetSqlString(0));
						Nse_Symbol=Convert.ToString(dr.GetSqlString(1));
					}
				}
				catch(Exception error)
				{
					lblmessage.Text= error.Message;
				}
				dr.Close();
				ConnectionString = "";
				ConnectionString = "select Form_Name,Form_Headline,Form_Regulations,SEBI_Act,Form_ID from ITF_FORM_MASTER where Form_ID IN (select form_id from ITF_FILING_MASTER  where filing_id =" + intITID + ")";
				scmdIT = new SqlCommand(ConnectionString,Conn);
				drIT = scmdIT.ExecuteReader();
				// If several form rows come back, the last one's values win, including formID.
				while (drIT.Read())
				{
					if (!drIT.IsDBNull(0))
						lbl_formName.Text=drIT.GetString(0);	
					if (!drIT.IsDBNull(1))
						lbl_formHeadline.Text= drIT.GetString(1);	
					if (!drIT.IsDBNull(2))
						lbl_formRegulations.Text= drIT.GetString(2);	
					if (!drIT.IsDBNull(3))
						lbl_SEBIAct.Text= drIT.GetString(3);	
					if (!drIT.IsDBNull(4))
						formID= (long)drIT.GetSqlDecimal(4);	
				}
				drIT.Close();
				regulation = lbl_formRegulations.Text + " " + lbl_formHeadline.Text;
				// verifyINsiderTrading closes Conn in its finally, which is why the connection is
				// opened again here.
				formDetITF = verifyINsiderTrading(intITID);
				Conn.Open();
				DataTable dtbl = new DataTable("InsiderTrading");
				string inputValue = "";
				int i = 0;
				// One column per record, named by recordName in rank order; the percentage
				// shareholding record gets an "(in %)" suffix. Two records with the same name
				// would make Columns.Add throw DuplicateNameException.
				while (i < FormRecordIDcount)
				{
					if (formDetITF.recDet[i].IsPercentage && formDetITF.recDet[i].recordName.Trim().Equals("Shareholding subsequent to acquisition"))
					{
						DataColumn dtcol = new DataColumn(formDetITF.recDet[i].recordName + "(in %)");
						dtbl.Columns.Add(dtcol);
					}
					else
					{
						DataColumn dtcol = new DataColumn(formDetITF.recDet[i].recordName);
						dtbl.Columns.Add(dtcol);
					}
					i++;
				}
				int j = 0;
				// The first row lists each record's rank in bold; only this row carries markup,
				// because the values below are HtmlEncoded.
				DataRow dtrow = dtbl.NewRow();
				while (j < FormRecordIDcount)
				{
					dtrow[j] = "<b>" + formDetITF.recDet[j].recordRank + "</b>";
					j++;
				}
				dtbl.Rows.Add(dtrow);
				noOfRows = 0;
				// Integer division: for example, 12 values over 4 records gives 3 rows, and any
				// leftover values are dropped. A FormRecordIDcount of 0 throws
				// DivideByZeroException, which the catch reports.
				noOfRows = RecordIDcount / FormRecordIDcount;
				i=0;j=0;
				// The values are used in stored order, FormRecordIDcount at a time, so row 2 of a
				// 4-record form takes valueDet[4] to valueDet[7].
				while (i < noOfRows)
				{
					DataRow dtrow1 = dtbl.NewRow();
					int k = 0;
					while (k < FormRecordIDcount)
					{
						dtrow1[k] = HttpUtility.HtmlEncode(formDetITF.valueDet[j].value);
						j++;
						k++;
					}
					dtbl.Rows.Add(dtrow1);
					i++;
				}
				dgIT.DataSource = dtbl;
				dgIT.DataBind();}
			catch (Exception er)
			{
				lblmessage.Text = er.Message + er.StackTrace;
			}
			finally
			{
				Conn.Close();
			}
																	   
		}
		
		/// <summary>
		/// Expects Conn to be open and always closes it. Reads the filing's form id and upload
		/// date, then the form's records and the filing's values, and sets FormRecordIDcount and
		/// RecordIDcount along the way. errorCode is 110 when there are no values, 111 when there
		/// are no records, and 112 on any exception.
		/// </summary>
		public FormDetailsITF verifyINsiderTrading(int intfilingID)
		{
			FormDetailsITF formDetITF = new FormDetailsITF();
			String inputValue = "";
			long fMasterID = 0;
			
			try
			{
				ConnectionString = "";
				ConnectionString = "select form_id,Uploaded_Date from ITF_FILING_MASTER  where filing_id =" + intfilingID;
				scmdIT = new SqlCommand(ConnectionString,Conn);
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
				{
					if (!drIT.IsDBNull(0))
						fMasterID= (long)drIT.GetSqlDecimal(0);	
					if (!drIT.IsDBNull(1))
						formDetITF.uploadeddate= drIT["Uploaded_Date"].ToString();	
				}
				drIT.Close();
				inputValue = "";
				inputValue = "Select count(Record_ID) from ITF_RECORD_FORM_MASTER where Form_ID=" + fMasterID + "";
				scmdIT = new SqlCommand(inputValue,Conn);
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					if (!drIT.IsDBNull(0))
						FormRecordIDcount = drIT.GetInt32(0);
				drIT.Close();
				if (FormRecordIDcount > 0)
				{
					// The array is sized from the count query, and the join orders rows by
					// Record_Rank, so column and XML element order follow rank.
					formDetITF.recDet = new RecordDetailsITF[FormRecordIDcount];
					inputValue = "";
					inputValue = "select a.record_id,b.record_name,b.record_rank,b.record_description,b.isactive,b.IsPercentage from ITF_RECORD_FORM_MASTER as a inner join ITF_RECORD_MASTER as b on a.record_id=b.record_id and a.form_id=" + fMasterID + " order by a.Record_Rank";
					scmdIT = new SqlCommand(inputValue,Conn);
					drIT = scmdIT.ExecuteReader();
					int c = 0;
					while (drIT.Read())
					{
						formDetITF.recDet[c] = new RecordDetailsITF();
						if (!drIT.IsDBNull(0))
							formDetITF.recDet[c].recordID = (long)drIT.GetSqlDecimal(0);
						if (!drIT.IsDBNull(1))
							formDetITF.recDet[c].recordName = drIT.GetString(1);
						if (!drIT.IsDBNull(2))
							formDetITF.recDet[c].recordRank = (long)drIT.GetSqlDecimal(2);
						if (!drIT.IsDBNull(3))
							formDetITF.recDet[c].recordDescription = drIT.GetString(3);
						if (!drIT.IsDBNull(5))
							formDetITF.recDet[c].IsPercentage = (bool)drIT.GetSqlBoolean(5);
						c++;
					}
					drIT.Close();
					int i;
					// Each form has its own values table, named from the form id; form 42, for
					// example, reads ITF_42_value.
					inputValue = "select count(Record_ID)from ITF_" + fMasterID + "_value where filing_ID=" + intfilingID + "";
					scmdIT = new SqlCommand(inputValue,Conn);
					drIT = scmdIT.ExecuteReader();
					if (drIT.Read())
						if (!drIT.IsDBNull(0))
							RecordIDcount = drIT.GetInt32(0);
					drIT.Close();
					if (RecordIDcount > 0)
					{
						formDetITF.valueDet = new ValuesDetailsITF[RecordIDcount];
						inputValue = "select Record_ID,value,Entity_ID from ITF_" + fMasterID + "_value where filing_ID=" + intfilingID + "";
						scmdIT = new SqlCommand(inputValue,Conn);
						drIT = scmdIT.ExecuteReader();
						i = 0;
						while (drIT.Read())
						{
							formDetITF.valueDet[i] = new ValuesDetailsITF();
							if (!drIT.IsDBNull(0))
								formDetITF.valueDet[i].recordID = (long)drIT.GetSqlDecimal(0);
							if (!drIT.IsDBNull(1))
								formDetITF.valueDet[i].value = drIT.GetString(1);
							if (!drIT.IsDBNull(2))
								formDetITF.valueDet[i].entityID = (long)drIT.GetSqlDecimal(2);
							i++;
						}
						drIT.Close();
					}
					else
					{
						// A single empty value keeps valueDet non-null when the filing has no
						// values.
						formDetITF.valueDet = new ValuesDetailsITF[1];
						formDetITF.valueDet[0] = new ValuesDetailsITF();
						formDetITF.errorCode = 110;
						formDetITF.errorDescription = "No Form Value Found";
					}
				}
				else
				{
					formDetITF.errorCode = 111;
					formDetITF.errorDescription = "No Form Records Found";
				}
				
			}
			catch (Exception e)
			{
				// Only the code is set here; the exception text goes to lblmessage and
				// errorDescription stays empty.
				formDetITF.errorCode = 112;
				lblmessage.Text = e.Message + e.StackTrace;
			}
			finally
			{
				Conn.Close();
			}
			return formDetITF ;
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
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			strType="approved";
			intITID=Convert.ToInt32(Request.QueryString["FILING_ID"]);
			// The comment is bound as @Comments, while the filing id goes into the text as an int
			// parsed from the query string.
			string strSql="update ITF_FILING_MASTER set Approved_By_ZALVITRO=1,REJECTED_BY_ZALVITRO=0,ZALVITRO_COMMENTS =@Comments where FILING_ID="+ intITID+"";
			try
			{
				Conn.Open();
				// The status update and the four lookups share one transaction, so every command
				// on Conn must carry trans until the commit.
				trans=Conn.BeginTransaction();
				scmdIT=new SqlCommand(strSql,Conn);
				scmdIT.Transaction=trans;
				scmdIT.Parameters.Add(new SqlParameter("@Comments",txtComment.Text));
				scmdIT.ExecuteNonQuery();
				ConnectionString="";
				ConnectionString="select form_id from ITF_FILING_MASTER  where filing_id =" + intITID + "";
				scmdIT=new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					if (!drIT.IsDBNull(0))
						formID = (long) drIT.GetSqlDecimal(0);
				drIT.Close();
				ConnectionString="";
				ConnectionString="select form_name from ITF_FORM_MASTER  where form_id =" + formID + "";
				scmdIT = new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					if (!drIT.IsDBNull(0))
						formName = drIT.GetString(0);
				drIT.Close();
				ConnectionString="";
				// If no user row matches, scrip_ID keeps its earlier value, which is 0 on a fresh
				// page; createXMLFile would then name the file IT_400000_….
				ConnectionString="select scrip_id from zalvitro_user_master where user_id in (select user_id from ITF_FILING_MASTER where FILING_ID =" + intITID + ")";
				scmdIT = new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					scrip_ID = (long) drIT.GetSqlDecimal(0);
				drIT.Close();
				ConnectionString="";
				ConnectionString="select scrip_name from zalvitro_company_master where scrip_id = " + scrip_ID + "";
				scmdIT =new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					scripName = drIT.GetString(0);
				drIT.Close();

				cmdApprove.Enabled =false;
				cmdReject.Enabled =false;
				trans.Commit();
				// The XML is built only after the commit, so if writing or moving it throws, the
				// approval stays committed and XML_FILE_NAME is never set.
				CreateXML(intITID,scrip_ID);
				lblmessage.Text="";
				lblmessage.Text="Insider Trading "+ formName + " Has Been Approved.File Created Successfully";
				// The file is written under c:\XMLFiles and then moved into its ApprovedFiles
				// subfolder; the second path is the destination.
				string strPath = "c:\\XMLFiles\\" + strFileName;
				string strPathToMoveFrom = "c:\\XMLFiles\\ApprovedFiles\\" +  strFileName;
				moveXML(strPath,strPathToMoveFrom);
				// This runs outside the finished transaction, and it stores the name createXMLFile
				// chose.
				string strXMLUpdate="update ITF_FILING_MASTER set XML_FILE_NAME = '" + strFileName +  "'  where Filing_ID=" + intITID;
				SqlCommand scmdUpdateXML = new SqlCommand(strXMLUpdate,Conn);
				scmdUpdateXML.ExecuteNonQuery();		
				scmdUpdateXML.Dispose();
				// The extra Close in finally is harmless, because closing an already closed
				// SqlConnection does nothing.
				Conn.Close();
			}
			catch(Exception er)
			{
				lblmessage.Text=er.Message + er.StackTrace ;
			}
			finally
			{
				Conn.Close();
			}
													 
		}

		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			strType="rejected";
			intITID=Convert.ToInt32(Request.QueryString["FILING_ID"]);
			// This local shadows the scrip_ID field, so a rejection leaves the field that
			// createXMLFile reads unchanged.
			long scrip_ID=0;
			string strSql="update ITF_FILING_MASTER set Approved_By_ZALVITRO=0,REJECTED_BY_ZALVITRO=1,ZALVITRO_COMMENTS =@Comments where FILING_ID="+ intITID+"";
			try
			{
				Conn.Open();
				trans=Conn.BeginTransaction();
				scmdIT = new SqlCommand(strSql,Conn);
				scmdIT.Transaction=trans;
				scmdIT.Parameters.Add(new SqlParameter("@Comments",txtComment.Text));
				scmdIT.ExecuteNonQuery();
				ConnectionString="";
				ConnectionString="select scrip_id from zalvitro_user_master where user_id in (select user_id from ITF_FILING_MASTER where FILING_ID =" + intITID + ")";
				scmdIT = new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					scrip_ID = (long) drIT.GetSqlDecimal(0);
				drIT.Close();
				ConnectionString="";
				ConnectionString="select form_id from ITF_FILING_MASTER  where filing_id =" + intITID + "";
				scmdIT=new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					if (!drIT.IsDBNull(0))
						formID = (long) drIT.GetSqlDecimal(0);
				drIT.Close();
				ConnectionString="";
				ConnectionString="select form_name from ITF_FORM_MASTER  where form_id =" + formID + "";
				scmdIT = new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					if (!drIT.IsDBNull(0))
						formName = drIT.GetString(0);
				drIT.Close();
				ConnectionString="";
				ConnectionString="select scrip_name from zalvitro_company_master where scrip_id = " + scrip_ID + "";
				scmdIT =new SqlCommand(ConnectionString,Conn);
				scmdIT.Transaction=trans;
				drIT = scmdIT.ExecuteReader();
				if (drIT.Read())
					scripName = drIT.GetString(0);
				drIT.Close();
				cmdApprove.Enabled =false;
				cmdReject.Enabled =false;
				// The mails go out before the commit. SendMail and sendMail catch their own
				// errors, so a failed send does not roll back; an exception from
				// sendMailToMakerAndChecker's query does.
				SendMailAdmin() ;
				// Status 0 selects the rejection wording in sendMail.
				sendMailToMakerAndChecker(0,scrip_ID);
				lblmessage.Text="Insider Trading  "+ formName + " Has Been Rejected." ;
				trans.Commit();
			}
			catch(Exception er)
			{
				trans.Rollback();
				lblmessage.Text=er.Message + er.StackTrace;
			}
			finally
			{
				Conn.Close();
			}
		}

		/// <summary>
		/// Sends to the address stored in the session; strType supplies the word approved or
		/// rejected, and SendMail's result is ignored.
		/// </summary>
		public void SendMailAdmin() 
		{			
			string to = Session["zalvitroEmailID"].ToString();
			String subject = "CorpFiling Admin - Approve Filing.";
			string message = "" ;
			message+="Dear Admin ,<br>";
			message +="Following Insider Trading "+ formName + "  has been " + strType + "  for display on ZALVITRO site.<br>" ;
			message +="The details are as follows.<br><br>";
			message +="Company Name : " + scripName +"<br>";
			message +="Date : " + System.DateTime.Now + "<br><br>" ;
			message +=" Regards<br>";
			message +=" Admin<br>";
			int intStatus = SendMail(to ,subject ,message);			
		}

		/// <summary>
		/// Returns 1 when the mail is handed to the SMTP server named in app settings, or 0 after
		/// writing the stack trace to the response. The body is sent as HTML.
		/// </summary>
		public int SendMail(string to , string subject , string body) 
		{
			try 
			{
				System.Web.Mail.MailMessage mailObj = new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				
				mailObj.From = "corpfilingadmin@filings.example"; 
				mailObj.To = to; 
				mailObj.Subject = subject; 
				mailObj.Body = body;
				mailObj.Priority = System.Web.Mail.MailPriority.High; 
				mailObj.BodyFormat = System.Web.Mail.MailFormat.Html; 
				System.Web.Mail.SmtpMail.Send(mailObj); 
				return 1;
			}
			catch (Exception ex)
			{
				Response.Write("Exception Occured while sending mails : " + ex.StackTrace );
				return 0;
			}
		}

		/// <summary>
		/// Uses its own connection built from the same decoded string, because a command on Conn
		/// without the open transaction attached would throw InvalidOperationException. It sends
		/// one mail per active user row for the scrip, and exceptions reach the caller.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus , long scrip_ID) 
		{
			string strSQL = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=" + scrip_ID ;
			SqlConnection conn = new SqlConnection(Connection);
			SqlCommand cmdMail = new SqlCommand(strSQL,conn);
			conn.Open();
			SqlDataReader rdr = cmdMail.ExecuteReader();
			while(rdr.Read())
			{
				string strUserName = rdr["NAME"].ToString();
				string strEmailID = rdr["EMAIL_ID"].ToString();
				sendMail(strUserName,strEmailID,intStatus);
			}
			rdr.Close();
			conn.Close();
			
		}
		
		/// <summary>
		/// intStatus 1 produces the verification text; any other value produces the rejection text,
		/// which includes the reviewer's comment HtmlEncoded because the body is HTML.
		/// </summary>
		public void sendMail(string strUserName , string strEmailID , int intStatus) 
		{
			

			string toName = strUserName;
			string toEmail = strEmailID;
			string body = "";
			string subject = "";
								
			if(intStatus == 1)
			{			
				body = "Dear " + toName + ",<br><br>";
				body += "The Insider Trading "+ formName +  " filed by you has been verified by Exchange Administrator and is now available for viewing at http://www.exchange.example <br>";
				body += "Regards<br>";
				body += "Admin<br><br>";
				subject = "CorpFiling Admin - Verification of Insider Trading " + formName + " ";
			}
			
			else
			{
				body = "Dear " + toName + ",<br><br>";
				body += "The Insider Trading "+ formName +  " filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				body += "Reason for rejection :" +HttpUtility.HtmlEncode(txtComment.Text)+"<br>";
				body += "Regards<br>";
				body += "Admin<br><br>";
				subject = "CorpFiling Admin - Rejection of Insider Trading " + formName +" ";
			}
			
			try 
			{
				System.Web.Mail.MailMessage mailObj = new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				
				mailObj.From = "corpfilingadmin@filings.example"; 
				mailObj.To = toEmail; 
				mailObj.Subject = subject; 
				mailObj.Body = body;
				mailObj.Priority = System.Web.Mail.MailPriority.High; 
				mailObj.BodyFormat = System.Web.Mail.MailFormat.Html; 
				System.Web.Mail.SmtpMail.Send(mailObj); 
			}
			catch (Exception ex)
			{
				Response.Write(ex.Message);
			}
		}


		/// <summary>
		/// Depends on state set earlier in the request: the identifier strings, formDetITF,
		/// noOfRows and FormRecordIDcount from Page_Load, and formID, formName and scripName from
		/// the approve handler.
		/// </summary>
		public void CreateXML(int intItID , long scripid)
		{
			DateTime dt = new System.DateTime();
			dt = System.DateTime.Now;
			int iDay = dt.Day;
			int iMonth =dt.Month;
			int iYear = dt.Year;
			int iHour = dt.Hour;
			int iMin = dt.Minute;
			int iSec = dt.Second;
			string strDay = dt.Day.ToString();
			if(iDay <= 9)
				strDay="0"+strDay;
			string strMonth = dt.Month.ToString();
			if(iMonth <= 9)
				strMonth = "0" + strMonth;
			string strYear = dt.Year.ToString();
			string strHour = dt.Hour.ToString();
			if (iHour <= 9)
				strHour ="0" + strHour;
			string strMin = dt.Minute.ToString();
			if (iMin <= 9)
				strMin = "0" + strMin;
			string strSec = dt.Second.ToString();
			if (iSec <= 9)
				strSec="0" + strSec;
			// Each part is zero-padded to two digits; an hour of 9 and a minute of 7 give "09:07".
			dtDate = strDay+"-"+strMonth+"-"+strYear+" "+strHour+":"+strMin+":"+strSec;
			// Day, month, the last two year digits, hour and minute, each two digits, make a
			// ten-character stamp for the file name.
			dtFileDate = strDay + strMonth +  strYear.Substring(2,2) + strHour + strMin;
			// Attribute values come out padded: formID 42 is written as Form_id =  '  42  ' , with
			// two spaces on each side of the number inside the apostrophes.
			string quote = " ' ";
			String xmlString = "";
			xmlString+= "<?xml version='1.0' encoding='utf-8' ?> ";
			xmlString+="<InsiderTrading>";
			xmlString+="<Identifiers>";
			xmlString+= " <ScripCode>" + this.Zalvitro_Scrip_code + "</ScripCode>";
			xmlString+= " <NSESymbol>" + this.Nse_Symbol + "</NSESymbol>";
			xmlString+=" <CompanyName> ";
			xmlString+="<![CDATA[" + scripName  + "]]>";
			xmlString+="</CompanyName> ";
			xmlString+="<FormName Form_id = " + quote +" " + formID + " " + quote  + ">";
			xmlString+="<![CDATA[" + formName  + "]]>";
			xmlString+="</FormName>";
			xmlString+= "<FilingDateTime>" + formDetITF.uploadeddate + "</FilingDateTime>";
			xmlString+="<FileStatus>N</FileStatus>";
			xmlString+=" </Identifiers>";
			xmlString+=" <Particulars> ";
			int k = 0;
			int j = 0;
			int i;
			// k is not reset per row, so it walks valueDet in the same order Page_Load used for
			// the grid.
			for( i=0;i<noOfRows;i++)
			{
				xmlString+=" <Particular> ";
				j = 0;
				while ( j < FormRecordIDcount )
				{
					// The two tag casings agree after xmlReplace, because title-casing lowers the
					// rest of each word: both become
					// ShareholdingSubsequentToAcquisitioninpercentage.
					if	(formDetITF.recDet[j].recordName.Trim().Equals("Shareholding subsequent to acquisition") && formDetITF.recDet[j].IsPercentage)
					{
						xmlString+=" <" + xmlReplace(formDetITF.recDet[j].recordName.Trim()+"inpercentage") + " Record_ID = " + quote + " " + formDetITF.recDet[j].recordID + " " + quote  + ">";
						xmlString+="<![CDATA["  + formDetITF.valueDet[k].value + "]]>" ;
						xmlString+=" </" + xmlReplace(formDetITF.recDet[j].recordName.Trim()+"InPercentage") + ">";
					}
					else
					{
						xmlString+=" <" + xmlReplace(formDetITF.recDet[j].recordName.Trim()) + " Record_ID = " + quote + " " + formDetITF.recDet[j].recordID + " " + quote  + ">";
						xmlString+="<![CDATA["  + formDetITF.valueDet[k].value + "]]>" ;
						xmlString+=" </" + xmlReplace(formDetITF.recDet[j].recordName.Trim()) + ">";
					}
					k=k+1;
					j=j+1;
				}
				xmlString+=" </Particular> ";
			}
			xmlString+=" </Particulars> ";				       
			xmlString+="</InsiderTrading>";
			createXMLFile(xmlString);
		}
		/// <summary>
		/// Uses the current thread's culture rules to capitalize the first letter of each word and
		/// lower the rest, leaving all-capital words as they are.
		/// </summary>
		private string ConvertToTitleCase(string strString)
		{
			System.Globalization.CultureInfo cci =  System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Globalization.TextInfo ti = cci.TextInfo;
			return ti.ToTitleCase(strString);
		}
		/// <summary>
		/// Turns a record name into an element name. For example, "No. of shares (%)" becomes "No.
		/// Of Shares (%)", then "NoOfSharesPercent" once dots, spaces and brackets are stripped and
		/// % is replaced.
		/// </summary>
		public string  xmlReplace(string myStr)
		{
			myStr =myStr.Trim();
			myStr = ConvertToTitleCase(myStr);
			myStr = myStr.Replace(".",""); 
			myStr = myStr.Replace("&","and") ; 
			myStr = myStr.Replace("%","Percent"); 
			myStr = myStr.Replace(",",""); 
			myStr = myStr.Replace(" ",""); 
			myStr = myStr.Replace("/",""); 
			myStr = myStr.Replace("(",""); 
			myStr = myStr.Replace(")",""); 
			return myStr;
		}
		public void createXMLFile(string xmlString)
		{
			// Below 500000, 400000 is added to the id in the name and boolIsLiveServer is cleared.
			// Scrip 1234, for example, is written as IT_401234_<stamp>.xml.
			if (scrip_ID < 500000)	//if it is a testing server
			{
				strFileName = "IT_" + (scrip_ID + 400000) + "_" + dtFileDate + ".xml";
				boolIsLiveServer=false;
			}
			else
			{
				strFileName = "IT_" + scrip_ID + "_" + dtFileDate + ".xml";
				boolIsLiveServer=true;
			}
			try
			{
				// StreamWriter with only a path overwrites any existing file and writes UTF-8,
				// which matches the declared encoding.
				StreamWriter sr = new StreamWriter ("c:\\XMLFiles\\" + strFileName);
				sr.WriteLine(xmlString);
				sr.Close();
			}
			catch(Exception er)
			{
				lblmessage.Text=er.ToString();
				throw;
			}
		}
		public void moveXML(string path , string path2)
		{
			try
			{
				if (!System.IO.File.Exists(path))
				{
					//the file was not written: nothing to move
					throw new System.IO.FileNotFoundException("The XML file was not written.", path);
				}

				// File.Move throws when the destination exists, so an earlier file of the same
				// name is deleted first.
				if(System.IO.File.Exists(path2))
					System.IO.File.Delete(path2);
				System.IO.File.Move(path, path2);

			}
			catch(Exception er)
			{
				// The message is written to the response and the exception is rethrown, so the
				// approve handler's catch reports it as well.
				Response.Write(er.Message);
				throw;
			}
		}
	}
}
