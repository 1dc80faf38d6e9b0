/*
 * Signs an admin in by hashing the filtered password and matching the login id and hash against
 * the admin login table. A match whose attempts count is 3 is refused. Any other match fills
 * session values, issues a random salt kept in session, puts its uppercase hex MD5 in the
 * "testvalue" cookie, and redirects. On a miss, checkloginid decides between an unknown id and a
 * wrong password. Wrong passwords are counted per login id in a static dictionary shared by all
 * requests, and the third in a row calls chkStatus to lock the account through a stored procedure.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Filterlb;
using GeneratingSaltlb;

namespace EvroTra.login
{
    /// <summary>
    /// Summary description for login.
    /// </summary>
    public class login : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every request in the application and keyed case-insensitively, so "Admin" and
        /// "admin" share one count. It lives only in memory and starts empty when the application
        /// restarts.
        /// </summary>
        public static System.Collections.Concurrent.ConcurrentDictionary<string, int> wrongPasswordCounts = new System.Collections.Concurrent.ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per-request copy of the count just stored for the current login id; chkStatus sends this
        /// value to the database.
        /// </summary>
        public int wrongPasswordCount = 0;
        private static bool itemRemoved = false;
        private CacheItemRemovedCallback onRemove = null;
        private static CacheItemRemovedReason reason;
        
        protected System.Web.UI.WebControls.TextBox txtLoginID;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.Button cmdSubmit;
        public  string ConnectionString;
        protected System.Web.UI.WebControls.Button cmdReset;
        protected HttpCookie cookie;

        private void Page_Load(object sender, System.EventArgs e)
        {
            lblMessage.Text = "";
            this.cmdSubmit.Attributes.Add("onclick", "return ValidateLogin();");
            this.cmdReset.Attributes.Add("onclick", "return ResetLoginPass();");

        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
                    cmdReset.Click+=new EventHandler(cmdReset_Click);
            base.OnInit(e);
        }
        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdSubmit.Click += new System.EventHandler(this.cmdSubmit_Click);
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// Matches the CacheItemRemovedCallback signature and only records that an item left the
        /// cache and why, in static fields shared by all requests.
        /// </summary>
        public  void RemovedCallback(string k, object v, CacheItemRemovedReason r)
        {
            // Signal app of remove and reason.
            itemRemoved = true;
            reason = r;

        }

        private void cmdSubmit_Click(object sender, System.EventArgs e)
        {
       
            GeneratingSaltlb.generatingsalt objgenerate = new GeneratingSaltlb.generatingsalt();
           
	  bool status;

		Filterlb.filter objfilter = new Filterlb.filter();
		string	UserName = objfilter.getfilter(txtLoginID.Text.Trim());
            // Quotes are doubled before hashing, so a password containing ' is hashed in its
            // doubled form, and stored hashes must have been built the same way.
            string	Pass = objfilter.getfilter(txtPassword.Text.Trim()).Replace("'","''");

		string hash;
            CryptoSysAPI.Md5 objmd5 = CryptoSysAPI.Md5.Instance();
        	
              status=objmd5.Init();
          
              objmd5.AddData(Pass);
             // The digest is upper-cased and compared with PASSWORD as-is, so the column must hold
             // uppercase hex.
             hash =(objmd5.HexDigest()).ToUpper();
        
		string strSql;
            SqlDataReader dr;
            strSql = "";
		strSql = "SELECT ADMIN_ID,LOGIN_ID,ROLE_ID,WRONG_PASSWORD_ATTEMPTS,EMAIL_ID FROM ZALVITRO_ADMIN_LOGIN_MASTER WHERE LOGIN_ID=@LOGIN_ID and PASSWORD=@PASSWORD";

		// The app setting holds the connection string as Base64 of its ASCII text; checkloginid
		// and chkStatus repeat the same decoding.
		byte[] serverDetail = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(serverDetail);
            SqlConnection Conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand(strSql, Conn);
            cmd.Parameters.AddWithValue("@LOGIN_ID", UserName);
            cmd.Parameters.AddWithValue("@PASSWORD", hash);
            Conn.Open();

            dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                int lintWrongAttempts = (int)dr["WRONG_PASSWORD_ATTEMPTS"];
                // Only exactly 3 counts as blocked, and the password must still be right to reach
                // this check.
                if (lintWrongAttempts == 3)
                {
                    lblMessage.Text = "Your login and password has been blocked.";
                }
                else
                {
                    Session["evroTraID"] = (int)dr["ADMIN_ID"];
                    Session["zalvitroEmailID"] = dr["EMAIL_ID"].ToString();
                    Session["CorpLoginID"] = dr["LOGIN_ID"].ToString();

                    // Session and cookie must both be set before redirecting. Each protected page
                    // hashes the session salt again and compares the result with the cookie.
                    string newsaltvalue = objgenerate.returnrandomstring();
                    Session["saltvalue"] = newsaltvalue;
                    CryptoSysAPI.Md5 objmd5createsalt = CryptoSysAPI.Md5.Instance();
                    objmd5createsalt.Init();
                    objmd5createsalt.AddData(newsaltvalue);
                    string encrpSaltValue = (objmd5createsalt.HexDigest()).ToUpper();
                    cookie = new HttpCookie("testvalue");
                    cookie.Value = encrpSaltValue;

                    Response.Cookies.Add(cookie);

                    logUtility.IcerslogUtility objLogActivity = new logUtility.IcerslogUtility();
                    objLogActivity.Activity(11);
                    // Reader and connection are closed here because Response.Redirect(string) ends
                    // the request, so the disposals at the end of the method are never reached on
                    // this path.
                    dr.Close();
                    Conn.Close();
                    Response.Redirect("\\ExchangeAdmin\\home\\index.aspx?keyvalue=login");
                }
            }
            else
            {
                    // Runs only when the id and hash did not match. A count above zero means the
                    // id exists, so the password is what failed.
                    int lintsize = checkloginid();
                    if(lintsize>0)
                    {
                     lblMessage.Text = "You entered wrong password";
                        // Counted per login id; after the third the count starts again.
                        wrongPasswordCount = wrongPasswordCounts.AddOrUpdate(UserName, 1, (id, count) => count % 3 + 1);
                        // chkStatus reads wrongPasswordCount, so it must run before the count is
                        // reset to 0.
                        if (wrongPasswordCount == 3)
                        {
                            chkStatus();

                            lblMessage.Text = "Your Account has been locked please contact to your system admin";	
                            wrongPasswordCount = 0;	
                        }
                    }
                    else
                    {
                    lblMessage.Text = "You entered wrong login id or password";	
                    }
            }
            cmd.Dispose();
            Conn.Dispose();
	      

        }
        /// <summary>
        /// Counts rows carrying the trimmed text box value rather than the filtered UserName; 0
        /// means the id is unknown.
        /// </summary>
        public int checkloginid()
        {
            string SQLGetresult = "";
            SQLGetresult = "SELECT count(*) from  ZALVITRO_ADMIN_LOGIN_MASTER WHERE LOGIN_ID=@LOGIN_ID";

             byte[] serverDetail = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(serverDetail);
            SqlConnection Conn = new SqlConnection(ConnectionString);

            SqlCommand cmm = new SqlCommand(SQLGetresult, Conn);
            cmm.Parameters.AddWithValue("@LOGIN_ID", txtLoginID.Text.Trim());

            Conn.Open();
            int lintsize = (int)cmm.ExecuteScalar();
            cmm.Dispose();
            Conn.Dispose();
            return lintsize;

        }
        /// <summary>
        /// Calls the lock procedure with the raw login id text, the current wrongPasswordCount (3
        /// when called from cmdSubmit_Click) and ISLOCKED set to 1.
        /// </summary>
        public void chkStatus()
        {
            byte[] serverDetail = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(serverDetail);
            SqlConnection Conn = new SqlConnection(ConnectionString);

            SqlCommand cmd = new SqlCommand("updateSp_attstatu_EVROTRALOGMST", Conn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paLoginID = new SqlParameter("@LOGIN_ID", SqlDbType.VarChar, 100);
            paLoginID.Value = txtLoginID.Text;
            cmd.Parameters.Add(paLoginID);
            SqlParameter paWrongPassAtmpt = new SqlParameter("@WRONG_PASSWORD_ATTEMPTS", SqlDbType.Int);
            paWrongPassAtmpt.Value = wrongPasswordCount;
            cmd.Parameters.Add(paWrongPassAtmpt);
            SqlParameter paislocked = new SqlParameter("@ISLOCKED", SqlDbType.Bit);
            paislocked.Value = Convert.ToByte("1");
            cmd.Parameters.Add(paislocked);

            Conn.Open();
            cmd.ExecuteNonQuery();
            Conn.Close();
            cmd.Dispose();
            Conn.Dispose();
        }
        private void cmdReset_Click(object sender, System.EventArgs e)
        {
        }

    }
}
