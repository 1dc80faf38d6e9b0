/*
 * Handles the login form post. The typed login id and password go through Filterlb's getfilter,
 * the password is MD5-hashed to upper-case hex, and ZALVITRO_USER_MASTER is searched for a row
 * matching both. A match whose stored attempt count is exactly 3 is refused, and any other match
 * puts the login id and user id into session and redirects home. With no match, checkloginid tells
 * an unknown id from a wrong password. Wrong passwords step a per-login counter shared by all
 * requests, and on its third step chkStatus locks the account.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EvroTra.LoginZalvitroUser
{
	/// <summary>
    /// Summary description for LoginZalvitroUser.
	/// </summary>
	public class LoginZalvitroUser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button cmdsubmit;
		protected System.Web.UI.WebControls.Label lblmsg;
        /// <summary>
        /// Each method sets this from the decoded Base64 setting just before it opens its own
        /// connection.
        /// </summary>
        public string ConnectionString;
		private void Page_Load(object sender, System.EventArgs e)
		{
            // On a postback Load runs before the Click handler, so the message is cleared first
            // and only the handler's text is shown.
            lblmsg.Text = "";
            // The post goes ahead only if the client-side Validation() script returns true.
            this.cmdsubmit.Attributes.Add("onclick", "return Validation();");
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
			this.cmdsubmit.Click += new System.EventHandler(this.cmdsubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdsubmit_Click(object sender, System.EventArgs e)
		{
			string UserName;
			string Password;
			string HashedPassword;
            Filterlb.filter filterclass = new Filterlb.filter();
            UserName = filterclass.getfilter(this.txtUserName.Text.Trim());
            // Apostrophes are doubled before hashing, so the digest is taken over the doubled text
            // and stored hashes must have been made the same way.
            Password = filterclass.getfilter(this.txtPassword.Text.Trim()).Replace("'", "''");
			CryptoSysAPI.Md5 MyMd5;
			MyMd5 = CryptoSysAPI.Md5.Instance(); // create CryptoAPI_MD5 object
			MyMd5.Init();
			MyMd5.AddData(Password);
			// Upper-case hex is the form that gets compared against PASSWORD_1.
			HashedPassword = MyMd5.HexDigest().ToUpper();
			SqlDataReader dr;	
			string strSelect = "";
			strSelect = "SELECT LOGIN_ID," +
				"SCRIP_ID,USER_ID,ROLE_ID,WRONG_PASSWORD_ATTEMPTS_1 FROM " +
				" ZALVITRO_USER_MASTER WHERE LOGIN_ID=@LOGIN_ID and PASSWORD_1=@PASSWORD_1";
            byte[] decodedBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
            SqlConnection mycon = new SqlConnection(ConnectionString);
			SqlCommand mycommand = new SqlCommand(strSelect, mycon);
			mycommand.Parameters.Add("@LOGIN_ID", SqlDbType.VarChar).Value = UserName;
			mycommand.Parameters.Add("@PASSWORD_1", SqlDbType.VarChar).Value = HashedPassword;
			mycon.Open();
			dr = mycommand.ExecuteReader();
            // Both id and hash are parameters, so a row comes back only when the pair matches.
            if (dr.Read()) // if the password is correct and user is authorised
            {
                int wrongAttempts;
                // The cast needs a non-null int column, and a null value throws here.
                wrongAttempts = (int)dr["WRONG_PASSWORD_ATTEMPTS_1"];
                // Only exactly 3 blocks the login; any other count, including a higher one, lets
                // the user in.
                if (wrongAttempts == 3)
                {
                    lblmsg.Text = "Your login and password has been blocked.";
                }
                else
                {
                    Session["USRLOGINID"] = dr["LOGIN_ID"].ToString();
                    Session["USERID"] = Convert.ToInt32(dr["USER_ID"]);
                    // Response.Redirect ends the response, so the dispose calls at the end of the
                    // method are not reached on this path and the reader and connection are closed
                    // here.
                    dr.Close();
                    mycon.Close();
                    Response.Redirect("../home/index.aspx?keyvalue=loginbseuser");
                }
            }
            else
            {
                int checkid;
                // checkloginid looks up the trimmed text box value, not the filtered UserName.
                checkid = checkloginid();
                if (checkid > 0)
                {
                    lblmsg.Text = "You entered wrong password";
                    // Counted per login id; after the third the count starts again.
                    wrongPasswordCount = wrongPasswordCounts.AddOrUpdate(UserName, 1, (id, count) => count % 3 + 1);
                    // The update turns 1 into 2, 2 into 3 and 3 back into 1, so every third wrong
                    // password for an id triggers the lock. The count spans all sessions in the
                    // process.
                    if (wrongPasswordCount == 3)
                    {
                        chkStatus();
                        lblmsg.Text = "Your Account has been locked please contact to your system admin";
                        // chkStatus reads wrongPasswordCount, so the reset must come after it, and
                        // the value sent is 3.
                        wrongPasswordCount = 0;
                    }
                }
                else
                {
                    lblmsg.Text = "You entered wrong login id or password";
                }
            }
			mycommand.Dispose();
			mycon.Dispose();
	    }
        /// <summary>
        /// Because the field is static, one dictionary serves every request in the application
        /// domain. Keys compare case-insensitively, so "Abc" and "ABC" share one count.
        /// </summary>
        public static System.Collections.Concurrent.ConcurrentDictionary<string, int> wrongPasswordCounts = new System.Collections.Concurrent.ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A new page object serves each request, so this field only carries the count from the
        /// click handler into chkStatus.
        /// </summary>
        public int wrongPasswordCount = 0;
        /// <summary>
        /// Returns how many rows have the typed login id, and the click handler treats anything
        /// above zero as an existing account.
        /// </summary>
        public int checkloginid()
        {
            string strSelect = "";
            strSelect = "SELECT count(*) from  ZALVITRO_USER_MASTER " +
                "WHERE LOGIN_ID=@LOGIN_ID";
            byte[] decodedBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
            SqlConnection mycon = new SqlConnection(ConnectionString);
            SqlCommand mycommand = new SqlCommand(strSelect, mycon);
            mycommand.Parameters.Add("@LOGIN_ID", SqlDbType.VarChar).Value = this.txtUserName.Text.Trim();
            mycon.Open();
            int count;
            // count(*) returns a SQL int, which allows this direct cast.
            count = (int)mycommand.ExecuteScalar();
            mycommand.Dispose();
            mycon.Dispose();
            return count;
        }
        /// <summary>
        /// Calls updateSp_attstatu_BSEUSERLOGMST with the untrimmed login id, the current
        /// wrongPasswordCount and a lock flag.
        /// </summary>
        public void chkStatus()
        {
            byte[] decodedBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(decodedBytes);
            SqlConnection myConn = new SqlConnection(ConnectionString);
            SqlCommand myCommand = new SqlCommand("updateSp_attstatu_BSEUSERLOGMST", myConn);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter paramLogin = new SqlParameter("@LOGIN_ID", SqlDbType.VarChar, 100);
            paramLogin.Value = this.txtUserName.Text;
            myCommand.Parameters.Add(paramLogin);
            SqlParameter paramWrongAttempts = new SqlParameter("@WRONG_PASSWORD_ATTEMPTS_1", SqlDbType.Int);
            paramWrongAttempts.Value = wrongPasswordCount;
            myCommand.Parameters.Add(paramWrongAttempts);
            SqlParameter paramIsLocked = new SqlParameter("@ISLOCKED_1", SqlDbType.Bit);
            // Convert.ToByte("1") yields 1, which the Bit parameter sends as true.
            paramIsLocked.Value = Convert.ToByte("1");
            myCommand.Parameters.Add(paramIsLocked);
            myConn.Open();
            myCommand.ExecuteNonQuery();
            myConn.Close();
            myCommand.Dispose();
            myConn.Dispose();
        }
	}
}
