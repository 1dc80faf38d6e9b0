/*
 * Edits one company record. Every load repeats the session check and the rotating salt cookie
 * check, and the first load fills the company-category and industry drop-downs, each with a "0"
 * placeholder at the top. Two lookup buttons fetch a record by scrip code or by NSE symbol, copy
 * its columns into the form, keep SCRIP_ID in view state and store a text snapshot in the static
 * isSubmit. Submit builds a similar string in isUpdate and writes the form back under that
 * SCRIP_ID inside a transaction only when the two strings differ; it then mails the session's
 * address. A lookup must come before a submit for the update to have a record id to target.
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
using System.Diagnostics;
using System.Text;
using CryptoSysAPI;
using GeneratingSaltlb;

namespace EvroTra.zalvitroEditCompany
{
	public class zalvitroEditCompany : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.TextBox txtCompanyCode;
		protected System.Web.UI.WebControls.Button cmdLookup;
		protected System.Web.UI.WebControls.Label lblCompanyname;
		protected System.Web.UI.WebControls.TextBox txtIsnno;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtPin;
		protected System.Web.UI.WebControls.TextBox txtPhoneNo;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.DropDownList industriId;
		protected System.Web.UI.WebControls.TextBox txtCompUrl;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.Label lblDisplay;
		public string ConnectionString;
		protected System.Web.UI.WebControls.Label lblmail;
		/// <summary>
		/// Static, so it belongs to the application rather than to a page instance. The value set
		/// by a lookup postback is still there on the later submit postback, and every request in
		/// the application reads and writes this same string.
		/// </summary>
		public static string isSubmit;
		protected System.Web.UI.WebControls.Label lblCompanyType;
		protected System.Web.UI.WebControls.Label Label19;

		protected System.Web.UI.WebControls.DropDownList cboCompantType;
		/// <summary>
		/// An instance field, so it starts empty on every new request until btnSubmit_Click builds
		/// it.
		/// </summary>
		public  string isUpdate;
		protected System.Data.SqlClient.SqlCommand cmd;
		protected System.Data.SqlClient.SqlDataAdapter dap;
		/// <summary>
		/// Set by the lookups just before the matching Select call, which reads it to pick a
		/// drop-down item. Like isSubmit, it is static and application-wide.
		/// </summary>
		public static int intCompanyCatID;
		public static int intIndustryID;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtNseCode;
		protected System.Web.UI.WebControls.Button cmdNseCode;
		protected System.Web.HttpCookie cookie;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Each attribute returns the client script's result, so a false result stops the
			// postback before any server handler runs.
			cmdLookup.Attributes.Add("OnClick","return checkNum();");
			cmdNseCode.Attributes.Add("OnClick","return checkscripcode();");
			btnSubmit.Attributes.Add("OnClick","return updateBtnValidations();");
			btnSubmit.Attributes.Add("OnClick","return CharCheck();");
			if (System.Web.HttpContext.Current.Session["evroTraID"] == null)
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			else
			{
				//key monitoring start

				String saltvalue=Session["saltvalue"].ToString();					   
				//to check the validity of the cookie running form different cookie

				Md5 md5=Md5.Instance();
				md5.Init();
				md5.AddData(saltvalue); 
				String vhash = md5.HexDigest().ToUpper();


				cookie = Request.Cookies["testvalue"];
				// The value is compared with the uppercase MD5 hex of the session salt; any
				// mismatch abandons the session and returns the user to login.
				String cookievalue=cookie.Value;
				if(!vhash.Equals(cookievalue))
				{					
					
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}

				else
				{
					// On a match, a new salt and its hash replace the old ones, so the cookie sent
					// with this response is the only one the next request will pass with.
					generatingsalt gensalt=new generatingsalt();	
					String randomstring=gensalt.returnrandomstring();	

					Session["saltvalue"]=randomstring;

					// Create a Md5
					Md5 md=Md5.Instance();
					md.Init();
					md.AddData(randomstring); 
				
					String hash = md.HexDigest().ToUpper();

					//creating a cookie
				
					cookie=new HttpCookie("testvalue");
					cookie.Value=hash;

					Response.Cookies.Add(cookie);
				}

				//key monitoring end
			}

			// The lists are bound only on the first load; postbacks keep their items through view
			// state, which the lookups need when they select the loaded IDs.
			if(!this.Page.IsPostBack)
			{
				FillCompanyType();
				FillIndustryType();
			}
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
			this.cmdLookup.Click += new System.EventHandler(this.cmdLookup_Click);
			this.cmdNseCode.Click += new System.EventHandler(this.cmdNseCode_Click);
			this.txtPin.TextChanged += new System.EventHandler(this.txtPin_TextChanged);
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void FillIndustryType()
		{
			try
			{
         
				string strSql="";
				byte[] pwd;
				// The setting is base64 text decoded as ASCII into the connection string; every
				// database method here repeats this step and overwrites the field.
				pwd=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString = System.Text.Encoding.ASCII.GetString(pwd);	
				SqlConnection conn = new SqlConnection(ConnectionString);

				strSql="select Industry_id,Industry_desc from zalvitro_industry_master";

				dap = new SqlDataAdapter(strSql,conn);

				// The connection is opened before Fill, and Fill leaves an already open connection
				// open, which is why Close is called explicitly. On an exception, the handler only
				// shows the message.
				conn.Open();

				DataSet ds = new DataSet();

				dap.Fill(ds);		

				if (ds.Tables[0].Rows.Count >0)
				{
					industriId.DataSource = ds;
					industriId.DataTextField="Industry_desc";
					industriId.DataValueField="Industry_id";
					industriId.DataBind();
					// The placeholder is inserted after DataBind because binding replaces the
					// items. When the query returns no rows, the list is left untouched and gets
					// no placeholder.
					industriId.Items.Insert(0, new ListItem("---Select ---","0"));
				}
				conn.Close();
				
			}
			catch(Exception eobj)
			{
				lblDisplay.Text=eobj.Message;
			}
		}

		/// <summary>
		/// The SqlParameter(string, object) constructor infers the type from the value, so every
		/// value added here is sent to the server as an nvarchar string.
		/// </summary>
		private void AddParam(SqlCommand command, string name, string value)
		{
			SqlParameter param = new SqlParameter(name, value);
			command.Parameters.Add(param);
		}

		private void cmdLookup_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility logObj =new logUtility.IcerslogUtility();
			logObj.Activity(14);

			SqlDataReader datareader;
			string strSql = "";
		

			strSql = "select SCRIP_ID,SCRIP_NAME,CompanyCatID,ISIN_NO,REG_ADDR,REG_CITY,REG_STATE,REG_PIN,REG_PHNO,REG_FAX,INDUSTRY_ID,company_url,NSE_SYMBOL from ZALVITRO_COMPANY_MASTER where ZALVITRO_SCRIP_CODE=@ZALVITRO_SCRIP_CODE";
		
			byte[] pwd;
			pwd=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(pwd);	
			SqlConnection conn = new SqlConnection(ConnectionString);
			SqlCommand cmd = new SqlCommand(strSql,conn);
			AddParam(cmd, "@ZALVITRO_SCRIP_CODE", txtCompanyCode.Text);
			conn.Open();
			datareader=cmd.ExecuteReader();
			// Only the first row is read, even if several records share the code.
			if(datareader.Read())
			{
				lblCompanyname.Text = datareader["SCRIP_NAME"].ToString();
				// SCRIP_ID is kept in view state because btnSubmit_Click finds the row by it, not
				// by the code boxes.
				ViewState["SCRIP_ID"] = datareader["SCRIP_ID"].ToString();
				txtNseCode.Text = datareader["NSE_SYMBOL"].ToString();
				// Convert.ToInt32 throws on a DBNull category, so the column is expected to be
				// filled. SelectCompanyCategory then picks the drop-down item with this value.
				intCompanyCatID=Convert.ToInt32(datareader["CompanyCatID"]);
				SelectCompanyCategory();
				txtIsnno.Text = datareader["ISIN_NO"].ToString();
				txtAddress.Text = datareader["REG_ADDR"].ToString();
				txtCity.Text = datareader["REG_CITY"].ToString();
				txtState.Text = datareader["REG_STATE"].ToString();
				txtPin.Text = datareader["REG_PIN"].ToString();
				txtPhoneNo.Text = datareader["REG_PHNO"].ToString();
				txtFax.Text = datareader["REG_FAX"].ToString();
				
				intIndustryID=Convert.ToInt32(datareader["INDUSTRY_ID"]);
				SelectIndustryCaategory();
				txtCompUrl.Text = datareader["company_url"].ToString();

				// The snapshot is built from the boxes just filled, with apostrophes doubled in
				// most of them. btnSubmit_Click shows "Nothing to save" only when its own string
				// is character for character the same as this one.
				isSubmit = "select ISIN_NO = '" + txtIsnno.Text + "' ,REG_ADDR = '" + txtAddress.Text.Trim().Replace("'","''").ToString() + "',REG_CITY = '" + txtCity.Text.Trim().Replace("'","''").ToString() + "',REG_STATE = '" + txtState.Text.Trim().Replace("'","''").ToString() + "',REG_PIN = '" + txtPin.Text.Trim().Replace("'","''").ToString() + "',REG_PHNO = '" + txtPhoneNo.Text.Trim().Replace("'","''").ToString() + "',REG_FAX = '" + txtFax.Text.Trim().Replace("'","''").ToString() + "',INDUSTRY_ID = '" + industriId.SelectedItem.Value.ToString() + "', company_url = '" + txtCompUrl.Text.Trim().Replace("'","''").ToString() + "' from ZALVITRO_COMPANY_MASTER  WHERE ZALVITRO_SCRIP_CODE= '" + txtCompanyCode.Text + "' ";
				
			}
			else
			{
				lblCompanyname.Text = "The Company ID that you entered does not exist.";	
				// With SCRIP_ID cleared, a following submit has no loaded record id; the
				// drop-downs and isSubmit keep their previous values.
				ViewState["SCRIP_ID"] = null;

				txtIsnno.Text = "";
				txtAddress.Text = "";
				txtCity.Text = "";
				txtState.Text = "";
				txtPin.Text = "";
				txtPhoneNo.Text = "";
				txtFax.Text = "";
				txtCompUrl.Text = "";
			}
			lblmail.Text = "";
			lblDisplay.Text = "";
			// Disposing the connection also closes it, which ends the reader that is still open.
			cmd.Dispose();
			conn.Dispose();
		}

		
		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// At least one of the two codes must be typed; if both are empty, the handler stops
			// here with a message.
			if (txtCompanyCode.Text.ToString().Equals("") && txtNseCode.Text.ToString().Equals(""))
			{
				Message.MessageBox.Show("Please enter Either ZALVITRO SCRIP CODE or NSE SYMBOL");
			}
			else
			{
				logUtility.IcerslogUtility logObj =new logUtility.IcerslogUtility();
				logObj.Activity(14);

				// Built like isSubmit, but it adds the category and uses a WHERE on either code;
				// the check below is a plain string inequality between the two.
				isUpdate = "select CompanyCatID=" + cboCompantType.SelectedItem.Value + ",ISIN_NO = '" + txtIsnno.Text + "' ,REG_ADDR = '" + txtAddress.Text.Trim().Replace("'","''").ToString() + "',REG_CITY = '" + txtCity.Text.Trim().Replace("'","''").ToString() + "',REG_STATE = '" + txtState.Text.Trim().Replace("'","''").ToString() + "',REG_PIN = '" + txtPin.Text.Trim().Replace("'","''").ToString() + "',REG_PHNO = '" + txtPhoneNo.Text.Trim().Replace("'","''").ToString() + "',REG_FAX = '" + txtFax.Text.Trim().Replace("'","''").ToString() + "',INDUSTRY_ID = '" + industriId.SelectedItem.Value.ToString() + "', company_url = '" + txtCompUrl.Text.Trim().Replace("'","''").ToString() + "' from ZALVITRO_COMPANY_MASTER  WHERE ZALVITRO_SCRIP_CODE = '" + txtCompanyCode.Text + "'  or NSE_SYMBOL = '" + txtNseCode.Text + "' ";
				
				if (isSubmit != isUpdate)
				{		
					
					// update here
					string strSql = "";
					
					// Every column, both codes included, is set from the form, so editing a code
					// box changes that code on the record. The row is found by SCRIP_ID alone.
					strSql = "update ZALVITRO_COMPANY_MASTER set CompanyCatID=@CompanyCatID, ISIN_NO = @ISIN_NO ,REG_ADDR = @REG_ADDR,REG_CITY = @REG_CITY,REG_STATE = @REG_STATE,REG_PIN = @REG_PIN,REG_PHNO = @REG_PHNO,REG_FAX = @REG_FAX,INDUSTRY_ID = @INDUSTRY_ID, company_url = @company_url , ZALVITRO_SCRIP_CODE = @ZALVITRO_SCRIP_CODE , NSE_SYMBOL = @NSE_SYMBOL where SCRIP_ID = @SCRIP_ID ";
				
					byte[] pwd;
					pwd=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
					ConnectionString = System.Text.Encoding.ASCII.GetString(pwd);	
					SqlConnection conn = new SqlConnection(ConnectionString);

					SqlCommand cmd = new SqlCommand(strSql,conn);
					AddParam(cmd, "@CompanyCatID", cboCompantType.SelectedItem.Value);
					AddParam(cmd, "@ISIN_NO", txtIsnno.Text);
					AddParam(cmd, "@REG_ADDR", txtAddress.Text.Trim());
					AddParam(cmd, "@REG_CITY", txtCity.Text.Trim());
					AddParam(cmd, "@REG_STATE", txtState.Text.Trim());
					AddParam(cmd, "@REG_PIN", txtPin.Text.Trim());
					AddParam(cmd, "@REG_PHNO", txtPhoneNo.Text.Trim());
					AddParam(cmd, "@REG_FAX", txtFax.Text.Trim());
					AddParam(cmd, "@INDUSTRY_ID", industriId.SelectedItem.Value.ToString());
					AddParam(cmd, "@company_url", txtCompUrl.Text.Trim());
					AddParam(cmd, "@ZALVITRO_SCRIP_CODE", txtCompanyCode.Text);
					AddParam(cmd, "@NSE_SYMBOL", txtNseCode.Text);
					// Convert.ToString turns a null view-state entry into an empty string, and
					// that is what is sent when no lookup has loaded a record.
					AddParam(cmd, "@SCRIP_ID", Convert.ToString(ViewState["SCRIP_ID"]));
					conn.Open();
					cmd.Connection = conn;
					// The transaction holds a single statement; mail and the success message
					// follow only after Commit returns.
					SqlTransaction trans = conn.BeginTransaction();
					cmd.Transaction=trans; 
				
					try
					{
						cmd.ExecuteNonQuery();
						trans.Commit();
						SendMailAdmin();
					}
					catch(SqlException SQLexc)
					{
						trans.Rollback();
						lblDisplay.Text=SQLexc.Message;

					}
					finally
					{
						conn.Close();
					}
				}				
				
				else
				{
					Message.MessageBox.Show("Nothing to save");				
				}
			}
		}

		public void SendMailAdmin()
		{
			string bsemailid = Session["zalvitroEmailID"].ToString();
			string subject = "Exchange Admin - Company details update";
			string body = "";
			body += "Dear Admin ,<br><br>";			
			body += "The following company detailes have been updated.<br><br>";
			body += "Company Name : " + lblCompanyname.Text + "<br>";
			// The code comes from the raw posted field and is HTML-encoded before it enters the
			// HTML body; the name comes from the label set by the last lookup.
			body += "Comapny Code : " + System.Web.HttpUtility.HtmlEncode(Request.Form["txtCompanyCode"]).ToString() + "<br>";			
			// DateTime.Now gives the server's local time, formatted by the current culture.
			body += "Date : " + System.DateTime.Now + "<br><br>";
			body += " Regards,<br>";
			body += "CorpFiling Admin<br>";

			SendMail(bsemailid,subject,body);
			// The success message is shown whatever SendMail returns.
			Message.MessageBox.Show("The company details updated successfully");
		}

		public int SendMail(string to, string subject, string body)
		{
			try
			{
				// As on the password page, the SMTP server is read from configuration on every
				// call; the method returns 1 once Send returns and 0 on any exception.
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				System.Web.Mail.MailMessage objApp = new System.Web.Mail.MailMessage();

				objApp.From = "filingadmin@mailhost.example";
				objApp.To = to;				
				objApp.Subject = subject;
				objApp.Body = body;
				objApp.Priority = System.Web.Mail.MailPriority.High;
				objApp.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(objApp);
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		private void FillCompanyType()
		{
			try
			{
				string strSql="";
				byte[] pwd;
				pwd=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString = System.Text.Encoding.ASCII.GetString(pwd);	
				SqlConnection conn = new SqlConnection(ConnectionString);
				strSql="select CompanyCatID,CompanyCatName from ZALVITRO_COMPANY_CATEGORY";
				dap = new SqlDataAdapter(strSql,conn);
				conn.Open();
				DataSet ds = new DataSet();
				dap.Fill(ds);		

				if (ds.Tables[0].Rows.Count >0)
				{
					cboCompantType.DataSource = ds;
					cboCompantType.DataTextField="CompanyCatName";
					cboCompantType.DataValueField="CompanyCatID";
					cboCompantType.DataBind();
					// The category placeholder also uses "0", so SelectCompanyCategory can parse
					// it along with the real IDs.
					cboCompantType.Items.Insert(0, new ListItem("---Select Company Sector---","0"));
				}
				conn.Close();
				
			}
			catch(Exception eobj)
			{
				lblDisplay.Text=eobj.Message;
			}
		}


		public void SelectCompanyCategory()
		{		
			// Every item value must parse as an int, the "0" placeholder included. The last
			// matching item wins, and with no match the selection is unchanged. Example:
			// intCompanyCatID 3 with values "0", "1", "3" sets SelectedIndex to 2.
			foreach (System.Web.UI.WebControls.ListItem li in cboCompantType.Items)
			{
				if( intCompanyCatID== Convert.ToInt32(li.Value))
					cboCompantType.SelectedIndex = cboCompantType.Items.IndexOf(li);				
									
			}
		}

		public void SelectIndustryCaategory()
		{		
			foreach (System.Web.UI.WebControls.ListItem li in industriId.Items)
			{
				// The same rule applies to industries, driven by intIndustryID; an INDUSTRY_ID of
				// 0 selects the placeholder.
				if( intIndustryID== Convert.ToInt32(li.Value))
					industriId.SelectedIndex = industriId.Items.IndexOf(li);				
									
			}
		}

		/// <summary>
		/// Mirrors cmdLookup_Click but is keyed by NSE_SYMBOL. It fills the scrip-code box from the
		/// record instead of the NSE box, so a later submit sends both codes.
		/// </summary>
		private void cmdNseCode_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility logObj =new logUtility.IcerslogUtility();
			logObj.Activity(14);

			SqlDataReader datareader;
			string strSql = "";
		

			strSql = "select SCRIP_ID,SCRIP_NAME,CompanyCatID,ISIN_NO,REG_ADDR,REG_CITY,REG_STATE,REG_PIN,REG_PHNO,REG_FAX,INDUSTRY_ID,company_url,ZALVITRO_SCRIP_CODE from ZALVITRO_COMPANY_MASTER where NSE_SYMBOL = @NSE_SYMBOL ";
		
			byte[] pwd;
			pwd=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(pwd);	
			SqlConnection conn = new SqlConnection(ConnectionString);
			SqlCommand cmd = new SqlCommand(strSql,conn);
			AddParam(cmd, "@NSE_SYMBOL", txtNseCode.Text);
			conn.Open();
			datareader=cmd.ExecuteReader();
			if(datareader.Read())
			{
				lblCompanyname.Text = datareader["SCRIP_NAME"].ToString();
				// Stored the same way as in the scrip-code lookup, so either lookup prepares the
				// same update target.
				ViewState["SCRIP_ID"] = datareader["SCRIP_ID"].ToString();
				txtCompanyCode.Text = datareader["ZALVITRO_SCRIP_CODE"].ToString();
				intCompanyCatID=Convert.ToInt32(datareader["CompanyCatID"]);
				SelectCompanyCategory();
				txtIsnno.Text = datareader["ISIN_NO"].ToString();
				txtAddress.Text = datareader["REG_ADDR"].ToString();
				txtCity.Text = datareader["REG_CITY"].ToString();
				txtState.Text = datareader["REG_STATE"].ToString();
				txtPin.Text = datareader["REG_PIN"].ToString();
				txtPhoneNo.Text = datareader["REG_PHNO"].ToString();
				txtFax.Text = datareader["REG_FAX"].ToString();
				
				intIndustryID=Convert.ToInt32(datareader["Industry_ID"]);
				SelectIndustryCaategory();
				txtCompUrl.Text = datareader["company_url"].ToString();

				// This snapshot's WHERE names the NSE symbol instead of the scrip code;
				// btnSubmit_Click only compares the whole string.
				isSubmit = "select ISIN_NO = '" + txtIsnno.Text + "' ,REG_ADDR = '" + txtAddress.Text.Trim().Replace("'","''").ToString() + "',REG_CITY = '" + txtCity.Text.Trim().Replace("'","''").ToString() + "',REG_STATE = '" + txtState.Text.Trim().Replace("'","''").ToString() + "',REG_PIN = '" + txtPin.Text.Trim().Replace("'","''").ToString() + "',REG_PHNO = '" + txtPhoneNo.Text.Trim().Replace("'","''").ToString() + "',REG_FAX = '" + txtFax.Text.Trim().Replace("'","''").ToString() + "',INDUSTRY_ID = '" + industriId.SelectedItem.Value.ToString() + "', company_url = '" + txtCompUrl.Text.Trim().Replace("'","''").ToString() + "' from ZALVITRO_COMPANY_MASTER  WHERE NSE_SYMBOL = '" + txtNseCode.Text + "' ";
				
			}
			else
			{
				lblCompanyname.Text = "The Company ID that you entered does not exist.";	
				ViewState["SCRIP_ID"] = null;

				txtIsnno.Text = "";
				txtAddress.Text = "";
				txtCity.Text = "";
				txtState.Text = "";
				txtPin.Text = "";
				txtPhoneNo.Text = "";
				txtFax.Text = "";
				txtCompUrl.Text = "";
			}
			lblmail.Text = "";
			lblDisplay.Text = "";
			cmd.Dispose();
			conn.Dispose();
		}

		private void txtPin_TextChanged(object sender, System.EventArgs e)
		{
		
		}
   
	}
}
