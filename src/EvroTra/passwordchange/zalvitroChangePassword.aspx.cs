/*
 * Lets a signed-in user replace their password. Every load first checks the session, then checks
 * that the "testvalue" cookie equals the uppercase MD5 hex of the session's "saltvalue". If it
 * does, the page stores a fresh random salt and sends a cookie holding its hash, so each request
 * must carry the cookie issued by the one before. The button click confirms the old password by
 * counting matching rows, runs a stored procedure to store the new hash, and mails the address
 * kept in the session. Both password methods hash the text after the same filtering and quote
 * doubling, which keeps stored and checked hashes comparable.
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

namespace EvroTra.passwordchange
{
	public class zalvitroChangePassword : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblpass;
		protected System.Web.UI.WebControls.TextBox txtOldPassword;
		protected System.Web.UI.WebControls.TextBox txtNewPassword;
		protected System.Web.UI.WebControls.TextBox txtNewPasswordRetype;
		protected System.Web.UI.WebControls.Label lblchgpass;
		protected System.Web.UI.WebControls.Label lbloldpass;
		protected System.Web.UI.WebControls.Label lblNewpass;
		protected System.Web.UI.WebControls.Label lblpassretype;
		protected System.Web.UI.WebControls.Button cmdChangePassword;
		protected string loginId = "";
		protected string ConnectionString = "";
		protected System.Web.HttpCookie cookie;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without the "evroTraID" session key the user is sent to the login page; Redirect
			// ends the response, so nothing below runs for that request.
			if (System.Web.HttpContext.Current.Session["evroTraID"] == null)
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			else
			{
				// This assumes the login step also stored "CorpLoginID". The query methods read
				// the session value directly, not this field.
				loginId = Session["CorpLoginID"].ToString();

				//key monitoring start

				String saltvalue=Session["saltvalue"].ToString();					   
				//to check the validity of the cookie running form different cookie

				Md5 md5=Md5.Instance();
				md5.Init();
				md5.AddData(saltvalue); 
				String vhash = md5.HexDigest().ToUpper();


				cookie = Request.Cookies["testvalue"];
				String cookievalue=cookie==null ? null : cookie.Value;
				// A missing cookie gives null, which never equals the hash, so it is treated like
				// a wrong cookie: the session is dropped and the user must log in again.
				if(!vhash.Equals(cookievalue))
				{					
					
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}

				else
				{
					// Because the salt changes on every accepted request, a cookie value passes
					// only once; the next load compares against the hash of this new salt.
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
			
			// The attribute is added on every load that gets this far, so the client function
			// chklength decides whether each button click posts back.
			cmdChangePassword.Attributes.Add("onclick", "return chklength();");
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
			this.cmdChangePassword.Click += new System.EventHandler(this.cmdChangePassword_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdChangePassword_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility logObj =new logUtility.IcerslogUtility();
			logObj.Activity(26);
			// IsValid reflects the page's validators; when it is false, nothing is checked or
			// changed beyond the activity call above.
			if(IsValid)
			{				
				// A count above zero means a row has this login ID and the hash of the typed old
				// password.
				int checkExist = CheckPassword();

				if(checkExist > 0)
				{
					// Password Correct, Change Password					
					int cntrUpd = ChangePassword();
					if(cntrUpd > 0)
					{
						Message.MessageBox.Show("Your password has been changed");
						// Mail goes out only after the stored procedure reports affected rows, and
						// its send result is ignored.
						SendMailAdmin();
					}
				}
				else
				{
					// Wrong Password, regrab old password
					Message.MessageBox.Show("You have entered wrong password in the old password field");
					txtOldPassword.Text = "";
				}
			}
		}		

		public int CheckPassword()
		{
			Filterlb.filter fltObj=new Filterlb.filter();
			// Quotes are doubled before hashing, so the hash covers the doubled text: "O'k" is
			// hashed as "O''k". ChangePassword does the same, so a password set there matches this
			// check.
			string passwd = fltObj.getfilter(txtOldPassword.Text.Trim()).Replace("'","''");

			Md5 md5=Md5.Instance();
			md5.Init();
			md5.AddData(passwd); 
				
			String vhash = md5.HexDigest().ToUpper();

			string sqlstr = "";
			sqlstr = "SELECT count(*)FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE LOGIN_ID=@LOGIN_ID and PASSWORD=@PASSWORD";

			byte[] decodedBytes;		
			// The setting is base64 text that decodes, as ASCII, to the connection string; the
			// field is overwritten on each call.
			decodedBytes=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
			SqlConnection DBConn = new SqlConnection(ConnectionString);
			SqlCommand DBCommand = new SqlCommand(sqlstr, DBConn);

			SqlParameter paramLogin = new SqlParameter("@LOGIN_ID", SqlDbType.VarChar, 100);
			paramLogin.Value = Session["CorpLoginID"].ToString();
			DBCommand.Parameters.Add(paramLogin);

			SqlParameter paramPassword = new SqlParameter("@PASSWORD", SqlDbType.VarChar, 100);
			paramPassword.Value = vhash;
			DBCommand.Parameters.Add(paramPassword);

			DBConn.Open();
			// COUNT(*) comes back as an int, so the cast holds, and the count is returned
			// unchanged.
			int count = (int)DBCommand.ExecuteScalar();
			DBConn.Close();
			DBCommand.Dispose();
			DBConn.Dispose();
			return count;
		}

		public int ChangePassword()
		{
			Filterlb.filter fltObj=new Filterlb.filter();
			// Only the retyped box is read here; the new hash is built exactly as CheckPassword
			// builds the old one.
			String newPass = fltObj.getfilter(txtNewPasswordRetype.Text.Trim()).Replace("'","''");

			Md5 md5=Md5.Instance();
			md5.Init();
			md5.AddData(newPass); 
				
			String vhash = md5.HexDigest().ToUpper();

			byte[] decodedBytes;		
			decodedBytes=System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
			SqlConnection DBConn = new SqlConnection( ConnectionString );
			SqlCommand DBCommand = new SqlCommand("updateSp_ChgPassword_EVROTRALOGMST", DBConn);
			DBCommand.CommandType = CommandType.StoredProcedure;

			SqlParameter paramLogin = new SqlParameter("@LOGIN_ID", SqlDbType.VarChar, 100);
			paramLogin.Value = Session["CorpLoginID"].ToString();
			DBCommand.Parameters.Add(paramLogin);

			SqlParameter paramPassword = new SqlParameter("@PASSWORD", SqlDbType.VarChar, 100);
			paramPassword.Value = vhash;
			DBCommand.Parameters.Add(paramPassword);
		
			DBConn.Open();
			// The number of rows affected decides, in the click handler, whether success is
			// reported and mail is sent.
			int cntrup = DBCommand.ExecuteNonQuery();
			DBConn.Close();

			DBCommand.Dispose();
			DBConn.Dispose();
			return cntrup;
		}

		public void SendMailAdmin()
		{
			string bsemailid = Session["zalvitroEmailID"].ToString();
			string subject = "CorpFiling Admin - Your password has been updated.";
			string body = "";

			body += "Dear Admin ,<br>";			
			body += " You have changed your password<br><br>";
			body += " This is for your information and necessary action.<br><br>";
			body += " Regards,<br>";
			body += " CorpFiling Admin<br>";

			int cn = SendMail(bsemailid,subject,body);
		}

		/// <summary>
		/// Returns 1 once SmtpMail.Send completes and 0 if anything in the block throws, such as an
		/// empty or unreachable server setting.
		/// </summary>
		public int SendMail(string to, string subject, string body)
		{
			try
			{
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();

				mail.From = "filingadmin@mailhost.example";
				mail.To = to;				
				mail.Subject = subject;
				mail.Body = body;
				mail.Priority = System.Web.Mail.MailPriority.High;
				mail.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(mail);
				return 1;
			}
			catch
			{
				return 0;
			}
		}
	}
}
