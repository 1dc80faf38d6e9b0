/*
 * An admin page for unlocking user accounts. Each request first passes a session check: the
 * session must hold evroTraID, and the testvalue cookie must equal the uppercase hex MD5 of the
 * session salt. After a passing check, both the salt and the cookie are replaced. The handlers
 * must run in order: submit lists the locked users for a company code, choosing a user fills the
 * name and email labels, and unlock clears that user's lock flags, mails the address in the label
 * and rebuilds the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using logUtility;
using Filterlb;
using Message;
using System.Net.Mail;
using GeneratingSaltlb;
using CryptoSysAPI;
using System.Security.Cryptography;

namespace EvroTra.unlockAccounts
{
	public class zalvitroUnLockAccount : System.Web.UI.Page
	{
		/// <summary>
		/// Set again in each database handler by decoding the Base64 app setting ConnectionString
		/// as ASCII.
		/// </summary>
		public string ConnectionString;
		public SqlDataAdapter damp;
		public SqlDataReader dr;
		/// <summary>
		/// Holds the SQL text of whichever query the current handler runs; each handler overwrites
		/// it before use.
		/// </summary>
		private string strQstring="";
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblDisplay;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtScripCode;
		protected System.Web.UI.WebControls.Button submitButton;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList userNameDblist;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button cancelButton;
		protected System.Web.UI.WebControls.Button unlockUserButton;
		protected System.Web.UI.WebControls.Label UserEmaillbl;
		protected System.Web.UI.WebControls.Label LblMail;
		protected System.Web.UI.WebControls.Label UserNamelbl;
		private decimal SCRIP_ID;
		protected HttpCookie cookie;
		/// <summary>
		/// The salt check runs before the client-side script hooks are added, so a failed check
		/// redirects before any button wiring matters.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//if Cookies are disable and session is created then session will be nu with time
			//then it will direct to the login page.
			if (System.Web.HttpContext.Current.Session["evroTraID"] ==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else

			{
				// Assumes saltvalue is present whenever evroTraID is; calling ToString on a
				// missing session value throws.
				String SaltValue = Session["saltvalue"].ToString();
				Md5 md5Util = Md5.Instance();
				md5Util.Init();
				md5Util.AddData(SaltValue );
				String messageDigest = md5Util.HexDigest().ToUpper();

				cookie=Request.Cookies["testvalue"];
				// A missing cookie gives null, which never equals the digest, so a request without
				// the cookie is logged out.
				String browserMD5 = cookie == null ? null : cookie.Value;
				if(!messageDigest.Equals(browserMD5))
				{
					// The session is abandoned before the redirect, so its evroTraID cannot pass
					// the check again.
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// The salt and cookie change on every passing request, so a given cookie value
					// matches only until the next successful request replaces it.
					generatingsalt rds = new generatingsalt();
					String NewSaltValue = rds.returnrandomstring();
					Session["saltvalue"]= NewSaltValue;
					Md5 md5New = Md5.Instance();
					md5New.Init();
					md5New.AddData(NewSaltValue);
					String NewmessageDigest = md5New.HexDigest().ToUpper();
					cookie= new HttpCookie("testvalue");
					cookie.Value=NewmessageDigest;
					Response.Cookies.Add(cookie);
				}
			}
			// Each onclick returns the script function's result, and false cancels the postback.
			submitButton.Attributes.Add("OnClick","return checknumeric();");
			unlockUserButton.Attributes.Add("OnClick","return check();");
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load and the button handlers
		/// are attached before those events fire.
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
			this.submitButton.Click += new System.EventHandler(this.submitButton_Click);
			this.userNameDblist.SelectedIndexChanged += new System.EventHandler(this.userNameDblist_SelectedIndexChanged);
			this.unlockUserButton.Click += new System.EventHandler(this.unlockUserButton_Click);
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
//---------------------------------------------submit button------------------------------------------------------



		private void submitButton_Click(object sender, System.EventArgs e)
		{
			
			filter filterObj = new filter();
			IcerslogUtility logobj = new IcerslogUtility();
			logobj.Activity(16);
			// Takes one code and matches it against both ZALVITRO_SCRIP_CODE and NSE_SYMBOL,
			// listing only USERTYPE 1 users whose ISLOCKED_1 is 1.
			strQstring = "select LOGIN_ID,USER_ID from ZALVITRO_USER_MASTER where SCRIP_ID in (select SCRIP_ID from zalvitro_company_master where ZALVITRO_SCRIP_CODE =@ScripCode" +
					" or NSE_SYMBOL = @ScripCode) and USERTYPE=1 and ISLOCKED_1=1 ";
			byte[] decodedBytes =Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			this.ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
			SqlConnection cnn = new SqlConnection(ConnectionString);
			cnn.Open();
			damp = new SqlDataAdapter(strQstring,cnn);
			// The typed code is trimmed and passed through filter.getfilter, then bound as a
			// parameter.
			damp.SelectCommand.Parameters.AddWithValue("@ScripCode", filterObj.getfilter(txtScripCode.Text.Trim()));
			DataSet ds = new DataSet();
			damp.Fill (ds);
			try
			{
				// Both branches rebind the list, so an empty result clears the users from an
				// earlier search and leaves only the placeholder.
				if(ds.Tables[0].Rows.Count>0)
				{
		
					userNameDblist.DataTextField="LOGIN_ID";
					userNameDblist.DataValueField="USER_ID";	
					userNameDblist.DataSource = ds;
					userNameDblist.DataBind();
					lblDisplay.Text="";
					// The placeholder is inserted after DataBind, since binding replaces the
					// items; its value "0" is what unlockUserButton_Click treats as no user
					// chosen.
					userNameDblist.Items.Insert(0,new ListItem("SelectUser","0"));

				}
				else
				{
					MessageBox.Show("The Company with this  code does not exist or no users with locked accounts for this company");
					userNameDblist.DataTextField="LOGIN_ID";
					userNameDblist.DataValueField="USER_ID";	
					userNameDblist.DataSource = ds;
					userNameDblist.DataBind();
					userNameDblist.Items.Insert(0,new ListItem("SelectUser","0"));
					UserNamelbl.Text="";
					UserEmaillbl.Text="";
				}
			}
			catch(Exception ex)
			{
				lblDisplay.Text = ex.StackTrace.ToString();
			}
			cnn.Close();
		}
//------------------------------------------------for getting userName and EmailAddress in userName DropDown List SelectedIndexChanged--------------------------------------------------
		private void userNameDblist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fills the name and email labels for the selected USER_ID. unlockUserButton_Click
			// later reads these labels for the mail, so they must be set before unlocking.
			strQstring = "select NAME,EMAIL_ID from ZALVITRO_USER_MASTER where USER_ID=@UserId ";
			
			byte[] decodedBytes =Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			this.ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
			SqlConnection cnn = new SqlConnection(ConnectionString);
			cnn.Open();
			SqlCommand cmd = new SqlCommand(strQstring,cnn);
			cmd.Parameters.AddWithValue("@UserId", userNameDblist.SelectedItem.Value);
			dr = cmd.ExecuteReader();
			if(dr.Read())
			{
				UserNamelbl.Text = dr["NAME"].ToString();
				UserEmaillbl.Text = dr["EMAIL_ID"].ToString();
			}
			else
			{
				// Clearing on no match stops labels left over from an earlier user from being
				// used.
				UserNamelbl.Text="";
				UserEmaillbl.Text="";
			}
			dr.Close();
			cnn.Close();
		}
		//---------------------end of fn. userNameDblist_SelectedIndexChanged-----------------------
		
//------------------------------------------------to unlock the account of user ------------------------

		private void unlockUserButton_Click(object sender, System.EventArgs e)
		{
				IcerslogUtility logobj = new IcerslogUtility();
				logobj.Activity(16);
				filter filterObj = new filter();
			
				byte[] decodedBytes =Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
				this.ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
			// "0" is the placeholder value inserted after each bind.
			if(userNameDblist.SelectedItem.Value != "0")
			{
				SqlConnection cnn = new SqlConnection(ConnectionString);
				cnn.Open();
			
				// Resets both attempt counters and both lock flags together for the one USER_ID.
				strQstring="update ZALVITRO_USER_MASTER set WRONG_PASSWORD_ATTEMPTS_1=0,WRONG_PASSWORD_ATTEMPTS_2=0,ISLOCKED_1=0,ISLOCKED_2=0 " +
				"where USER_ID= @UserId ";
				SqlCommand command = new SqlCommand(strQstring,cnn);
				command.Parameters.AddWithValue("@UserId", userNameDblist.SelectedItem.Value);
				command.Connection=cnn;
				SqlTransaction tx=cnn.BeginTransaction();
				command.Transaction=tx;
				try
				{
					command.ExecuteNonQuery();
					// The commit happens before the mail is sent, so a mail failure does not undo
					// the unlock.
					tx.Commit();
					MessageBox.Show("Account is unlocked successfully");
					string emailAddress = UserEmaillbl.Text;
					string subject = "CorpFilingAdmin Admin - Your account has been unlocked" ;
					string MessageBody= "";

					MessageBody = MessageBody + "Dear "+UserNamelbl.Text+" ,<br>";
					MessageBody = MessageBody + "The exchange administrator has unlocked your account.<br><br>";
			
					MessageBody = MessageBody + "Regards<br>";
					MessageBody = MessageBody + "CorpFiling Admin";
					// SendMail returns 1 on success and 0 on any exception, so the label shows the
					// failure instead of an error page.
					int mailstatus=SendMail(emailAddress ,subject ,MessageBody);
					if(mailstatus==1)
						LblMail.Text =" ";
					else
						LblMail.Text ="unable to send message";

					// Rebuilds the list with the same code, this time matching users with either
					// lock flag set.
					strQstring="select LOGIN_ID,USER_ID from ZALVITRO_USER_MASTER where SCRIP_ID in(select SCRIP_ID from zalvitro_company_master " +
					"where ZALVITRO_SCRIP_CODE =@ScripCode" +
					" or NSE_SYMBOL = @ScripCode)" +
					"  and USERTYPE=1 and (ISLOCKED_1=1 OR ISLOCKED_2=1)";
					cnn.Close();
					cnn = new SqlConnection(ConnectionString);
					cnn.Open();
					damp = new SqlDataAdapter(strQstring,cnn);
					damp.SelectCommand.Parameters.AddWithValue("@ScripCode", filterObj.getfilter(txtScripCode.Text));
					DataSet ds = new DataSet();
					damp.Fill (ds);
					userNameDblist.DataTextField="LOGIN_ID";
					userNameDblist.DataValueField="USER_ID";	
					userNameDblist.DataSource = ds;
					userNameDblist.DataBind();
					userNameDblist.Items.Insert(0,new ListItem("SelectUser","0"));
					cnn.Close();
					UserNamelbl.Text="";
					UserEmaillbl.Text="";
				}
				catch(SqlException ex)
				{
					// Only a SqlException reaches this rollback; other exceptions go to finally
					// and then leave the method.
					tx.Rollback();
					lblDisplay.Text=ex.Message;
				}
				finally
				{
					// Closing a connection that is already closed has no effect, so this runs
					// safely after the close on the success path.
					cnn.Close();
				}
			}
			else
				MessageBox.Show("Please select user.");
		}
//------------------------------------ local send mail---------------------------------------

		public int SendMail( string to , string subject ,string body )
		{
			// Uses the older System.Web.Mail API. The SMTP server name comes from the smtpServer
			// app setting.
			try
			{
				
				// SmtpServer is a static property, so the value applies to every send in the
				// process.
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];

				System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
				mail.From="filingadmin@mail.example"; 
			
				mail.To=to;
				mail.Subject=subject;
				mail.Body=body;
				// HTML format, so the <br> tags in the body built by the unlock handler render as
				// line breaks.
				mail.BodyFormat=System.Web.Mail.MailFormat.Html;
				mail.Priority=System.Web.Mail.MailPriority.High;

				System.Web.Mail.SmtpMail.Send(mail);
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../home/index.aspx");
		}
	}
}
