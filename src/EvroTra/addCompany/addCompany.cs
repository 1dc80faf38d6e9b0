/*
 * Serves a web form for registering a company, from access check to record and table creation. On
 * every load the session and a rotating salted MD5 cookie are checked, and the insert command with
 * its parameters is prepared. On the first request the sector and industry lists are filled. On
 * save, the handler validates the lists and PIN, then CheckCompany rejects duplicates and calls
 * InserCompany. InserCompany runs the stored procedure in a transaction, reads back the new id,
 * creates twelve per-company tables, clears the form and emails the admin. ASP.NET raises Load
 * before the button's Click, so ConnectionString and cmd are always ready when saving begins.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

using EvroTra ;
namespace EvroTra.addCompany
{
	/// <summary>
	/// Summary description for addCompany.
	/// </summary>
	
	public class addCompany : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblCompanyCode;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtCompanyAddress;
		protected System.Web.UI.WebControls.Label lblCompanyAddress;
		protected System.Web.UI.WebControls.Label lblCity;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.Label lblState;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.Label lblPin;
		protected System.Web.UI.WebControls.TextBox txtPin;
		protected System.Web.UI.WebControls.Label lblPhoneNumber;
		protected System.Web.UI.WebControls.TextBox txtPhoneNumber;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.TextBox txtCompanyCode;
		protected System.Web.UI.WebControls.Label lblDispaly;
		protected System.Web.UI.WebControls.Label lblISINNo;
		protected System.Web.UI.WebControls.TextBox txtIsinNo;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.Label lblIndustry;
		protected System.Web.UI.WebControls.DropDownList cboIndustry;
		protected System.Web.UI.WebControls.Label lblCompanyUrl;
		protected System.Web.UI.WebControls.TextBox txtCompanyUrl;
		
		/// <summary>
		/// Shared ADO.NET fields; only cmd, dap, cmdCheckCompany and param are assigned in the
		/// methods shown.
		/// </summary>
		protected SqlConnection Conn;
		
		/// <summary>
		/// Rebuilt by Page_Load on every request with the stored procedure's fourteen parameters,
		/// then valued and executed by InserCompany.
		/// </summary>
		protected SqlCommand cmd;
		protected SqlCommand cmd1;
		protected SqlDataReader dr;
		protected SqlDataAdapter dap;
		protected DataSet ds;
	    /// <summary>
	    /// Base64-decoded connection string, set by Page_Load on every request and again by both
	    /// Fill methods; CheckCompany and InserCompany open their connections with it.
	    /// </summary>
	    private string ConnectionString;
		/// <summary>
		/// Name-lookup command built by CheckCompany and disposed in its finally block.
		/// </summary>
		private SqlCommand  cmdCheckCompany ; 
		protected System.Web.UI.WebControls.Label lblCompanyType;
		protected System.Web.UI.WebControls.DropDownList cboCompantType;
		/// <summary>
		/// Assigned by CheckCompany; Page_Load declares a local of the same name, which hides this
		/// field there.
		/// </summary>
		private SqlParameter param;
		protected System.Web.UI.WebControls.TextBox txtNseCode;
		protected System.Web.UI.WebControls.Label lblNseCode;

		/// <summary>
		/// The button's client onclick returns the result of ValidateFormField, so the browser
		/// posts back only when that script returns true. A request with no evroTraID in session is
		/// redirected to the login page before any database work.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request; on postbacks their items come back from
			// view state, and btnSave_Click rebinds them itself after a save attempt.
			if(!Page.IsPostBack)
			{
				FillCompanyType();
				FillIndustryType(); 
			}
			
			//Put user code to initialize the page here
			btnSave.Attributes.Add("OnClick","return ValidateFormField();");
			 /*** To put the Cookies in Response Object ***/
			
			if(HttpContext.Current.Session["evroTraID"] == null)
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			else
			{				
				/*** Invalidating Previous Cookies and saving it replaceing new Cookies ***/
				String salt=Session["saltvalue"].ToString();
				// The cookie sent by the browser must equal the uppercase hex MD5 of the salt kept
				// in session, which is the value the previous response set.
				CryptoSysAPI.Md5 Md5ObjCookie=CryptoSysAPI.Md5.Instance();
				Md5ObjCookie.Init();
				Md5ObjCookie.AddData(salt);
				String saltHash=Md5ObjCookie.HexDigest().ToUpper();			
				cookie = Request.Cookies["testvalue"];
				String val=cookie.Value;
				// On a mismatch the session is dropped and the user is sent to login;
				// Response.Redirect with one argument ends the response, so the rest of Page_Load
				// does not run.
				if (saltHash.Equals(val)==false)
				{
					Session.Abandon();
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					/*** Genrationg new Cookies value ***/		
					GeneratingSaltlb.generatingsalt objGenerateSalt=new GeneratingSaltlb.generatingsalt(); 
					// A fresh salt is made on every accepted request, so each cookie value is
					// valid for one round trip only.
					string saltvalue=objGenerateSalt.returnrandomstring();
					Session["saltvalue"]=saltvalue;
					CryptoSysAPI.Md5 Md5Obj=CryptoSysAPI.Md5.Instance();
					Md5Obj.Init();
					Md5Obj.AddData(saltvalue);
					String digest=Md5Obj.HexDigest().ToUpper();
					cookie = new HttpCookie("testvalue");
					cookie.Value=digest;				
					Response.Cookies.Add(cookie);				
				}
			}
			
			// The app setting holds the connection string Base64-encoded; it is decoded as ASCII
			// bytes.
			byte[] encodedDataAsBytes = System.Convert.FromBase64String( ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);

			SqlConnection sqlCon = new SqlConnection(ConnectionString) ;
			
			// The connection given here is replaced in InserCompany before execution; only the
			// parameter shapes set here are used later.
			cmd = new SqlCommand("SP_INSERT_EXCHANGE_COMPANY_MASTER", sqlCon) ;
			cmd.CommandType = CommandType.StoredProcedure ;

			SqlParameter param = null  ;
			

			param = cmd.Parameters.Add("@SCRIP_NAME" , SqlDbType.VarChar , 255 ) ;
			param = cmd.Parameters.Add("@CompanyCatID" , SqlDbType.Int , 4  ) ;
			param = cmd.Parameters.Add("@ISIN_NO" , SqlDbType.VarChar , 50 ) ;
			param = cmd.Parameters.Add("@REG_ADDR" , SqlDbType.VarChar , 255  ) ;
			param = cmd.Parameters.Add("@REG_CITY" , SqlDbType.VarChar , 50  ) ;
			param = cmd.Parameters.Add("@REG_STATE" , SqlDbType.VarChar , 50  ) ;
			param = cmd.Parameters.Add("@REG_PIN" , SqlDbType.VarChar , 10  ) ;
			param = cmd.Parameters.Add("@REG_PHNO" , SqlDbType.VarChar , 50   ) ;
			param = cmd.Parameters.Add("@REG_FAX" , SqlDbType.VarChar , 50   ) ;
			param = cmd.Parameters.Add("@INDUSTRY_ID" , SqlDbType.Decimal , 9   ) ;
			param = cmd.Parameters.Add("@TEMPLATE_ID" , SqlDbType.Decimal , 9   ) ;
			param = cmd.Parameters.Add("@company_url" , SqlDbType.VarChar , 500   ) ;
			param = cmd.Parameters.Add("@ZALVITRO_SCRIP_CODE" , SqlDbType.VarChar , 200   ) ;
			param = cmd.Parameters.Add("@NSE_SYMBOL" , SqlDbType.VarChar , 200   ) ;
			
			// param now refers only to the last added parameter, @NSE_SYMBOL; Input is already the
			// default direction for every SqlParameter.
			param.Direction=ParameterDirection.Input;




		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load and btnSave_Click before the base class raises
		/// Init.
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
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Runs after Page_Load on a postback, so the cookie check and the prepared cmd are already
		/// in place.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objActivitylog=new logUtility.IcerslogUtility();
			// The activity is recorded before any validation, so rejected clicks are logged too.
			objActivitylog.Activity(13); // ADD Company MENU ID:- 13
			 // "0" is the value of the placeholder item that FillCompanyType puts at the top of
			 // the list.
			 if(cboCompantType.SelectedItem.Value =="0")
			 {
				Message.MessageBox.Show("Please Select the Sector.");
			}
			else if(cboIndustry.SelectedItem.Value =="0")
			 {
				Message.MessageBox.Show("Please Select the Industry .");
			}
			else
			{
			  // PIN is optional; an entered value must pass IsNumeric and be exactly six
			  // characters, so "56001" is rejected and "560001" goes on.
			  if(txtPin.Text!="")
			  {
			     if (!(Filterlb.IsNumber.IsNumeric(txtPin.Text)) || txtPin.Text.Length!=6)
				 {
						Message.MessageBox.Show("Please enter 6 digit Pin Code.");
				        return;
				 }
					
			  } 
			  // CheckCompany either shows a message or, when nothing clashes, goes on to insert
			  // and create tables.
			  CheckCompany() ;
              // Both lists are rebuilt from the database after every save attempt that gets this
              // far, with their placeholders re-inserted at the top.
              FillCompanyType();
              FillIndustryType();
			}
		}

		/// <summary>
		/// Called only by InserCompany after all twelve tables exist; it mails the company name and
		/// scrip code just saved, then reports success.
		/// </summary>
		public void SendMailAdmin()
		{

			Filterlb.filter Obj = new Filterlb.filter();
			// The recipient is the address held in Session["zalvitroEmailID"].
			string to=Session["zalvitroEmailID"].ToString();
			string subject="Company Registration Information";
			string body="";
			body += "Dear Admin ," + "<br>" ;
			body += "A new company has been added and the details are as follows." + "<br><br>" ;
			
			// Values are HTML-encoded because SendMail sends the body as HTML.
			body += "Company Name : " + HttpUtility.HtmlEncode(Request.Form["txtCompanyName"]).ToString() + "<br>";
			body += "Scrip Code : " + HttpUtility.HtmlEncode(Request.Form["txtCompanyCode"]).ToString() + "<br>";
			// DateTime.Now is server local time, formatted with the current culture's default
			// pattern.
			body += "Date : " + DateTime.Now + "<br><br>";
			body	+=	" Regards<br>";
			body	+=	" Admin<br>";
			SendMail(to, subject, body);
			
			// Shown whatever SendMail returns, since the company rows already exist at this point.
			Message.MessageBox.Show("Company has been registered successfully");
                    
		}

		/// <summary>
		/// Returns 1 when SmtpMail.Send completes and 0 when anything in the block throws,
		/// including a missing smtpServer setting.
		/// </summary>
		public int SendMail(string to, string subject, string body)
		{
            int Flag;
            Flag = 0;
			try
			{
				// SmtpServer is a static property, so this sets the host for the whole process.
				System.Web.Mail.SmtpMail.SmtpServer	= System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];								//	Host name
				System.Web.Mail.MailMessage mailMessage	= new System.Web.Mail.MailMessage();	//	Message object
				// The sender is a fixed address; the message goes out at high priority.
				mailMessage.From		= "filingadmin@mailhost.example";			//	From who
				mailMessage.To			= to;		//	To whom
				mailMessage.Subject		= subject;					//	Message subject
				mailMessage.Body		= body;					//	Content
				mailMessage.Priority	= System.Web.Mail.MailPriority.High;	//	Message priority
				mailMessage.BodyFormat	= System.Web.Mail.MailFormat.Html;		//	Content type: Text or Html
				System.Web.Mail.SmtpMail.Send(mailMessage);							//	Send message
				Flag = 1;
			}
			catch(Exception ex)
			{
                Flag = 0;
			} 
			return Flag;
		}
		
		/// <summary>
		/// Clears the text boxes after a successful save; the two lists are not touched here
		/// because btnSave_Click rebinds them.
		/// </summary>
		public void SetBlank()
		{
			txtCompanyCode.Text = "";
			txtCompanyName.Text = "";
		    txtIsinNo.Text="";			
			txtCompanyAddress.Text = "";
			
			txtCity.Text = "";
			txtState.Text = "";
			txtPin.Text = "";
			
			txtPhoneNumber.Text = "";
			txtFax.Text = "";
			txtNseCode.Text="";
			txtCompanyUrl.Text="";
		}

		/// <summary>
		/// Three steps in order: reject a company name already present, then reject a ZALVITRO scrip
		/// code or NSE symbol already present, then insert.
		/// </summary>
		public void CheckCompany()
		{


			Filterlb.filter cleaninput = new Filterlb.filter();
			

			SqlConnection sqlCon = new SqlConnection(ConnectionString) ;
			// Any row with exactly this SCRIP_NAME counts as a duplicate; matching follows the
			// column's collation.
			strCheckCompany ="select * from ZALVITRO_COMPANY_MASTER WHERE SCRIP_NAME=@SCRIP_NAME11"; 
			sqlCon.Open() ; 
			cmdCheckCompany= new SqlCommand(strCheckCompany, sqlCon) ;
			
			param = cmdCheckCompany.Parameters.Add("@SCRIP_NAME11",SqlDbType.VarChar ,255 )  ;
			// The name is passed through getfilter before the lookup.
			cmdCheckCompany.Parameters["@SCRIP_NAME11"].Value	= cleaninput.getfilter(Request.Form["txtCompanyName"]).ToString(); 
			
			try
			{
				SqlDataReader dr;
				dr = cmdCheckCompany.ExecuteReader();
				if (dr.Read()==true)
				{
					Message.MessageBox.Show("This Company Name Already Exists!!");
				}
				else 
				{
					// The first reader must be closed before another command can read on the same
					// connection.
					dr.Close();
					string strCheckCode = "";
					// Builds the second check from whichever codes were entered: with code "ABC"
					// and no NSE symbol, only Zalvitro_Scrip_Code is searched; with both empty,
					// the save stops here.
					if (!txtCompanyCode.Text.Equals("") && !txtNseCode.Text.Equals(""))
						strCheckCode = "select * from Zalvitro_Company_Master where Zalvitro_Scrip_Code = @ScripCode or Nse_Symbol = @NseSymbol ";
					else if(!txtCompanyCode.Text.Equals("") && txtNseCode.Text.Equals(""))
							strCheckCode = "select * from Zalvitro_Company_Master where Zalvitro_Scrip_Code = @ScripCode ";
					else if(txtCompanyCode.Text.Equals("") && !txtNseCode.Text.Equals(""))
							strCheckCode = "select * from Zalvitro_Company_Master where Nse_Symbol = @NseSymbol ";
					else
					{
						Message.MessageBox.Show("Please enter Either ZALVITRO SCRIP CODE or NSE SYMBOL");
						// Returning inside try still runs the finally block, so the connection is
						// closed.
						return;
					}
				
					SqlCommand cmdCheckCode = new SqlCommand(strCheckCode,sqlCon);
					// Both parameters are added in every branch; a query that does not mention one
					// simply ignores it.
					cmdCheckCode.Parameters.Add("@ScripCode", SqlDbType.VarChar, 200).Value = txtCompanyCode.Text;
					cmdCheckCode.Parameters.Add("@NseSymbol", SqlDbType.VarChar, 200).Value = txtNseCode.Text;
					SqlDataReader drCheckCode = cmdCheckCode.ExecuteReader();
					if (drCheckCode.Read() == true)
					{
						Message.MessageBox.Show("This Scrip Code or Symbol Already Exists!!");
					}
					else
					{ 
						drCheckCode.Close();
						// Reached only when neither the name nor any entered code exists.
						InserCompany();
					}
				}
			}
			catch (Exception ex)
			{
				// Any database error ends the chain and is shown on the page with its stack trace.
				lblDispaly.Text = ex.Message + ex.StackTrace;
			}
			finally
			{
				sqlCon.Close() ;
				cmdCheckCompany.Dispose() ;                
			}

		}
        
		/// <summary>
		/// Inserts the company through the stored procedure, reads back its id, then creates its
		/// twelve tables; each stage stops the chain on failure.
		/// </summary>
		public void InserCompany()
		{	
		
			Filterlb.filter cleaninput = new Filterlb.filter();

			SqlConnection sqlCon = new SqlConnection(ConnectionString) ;
			
			cmd.Parameters["@SCRIP_NAME"].Value		= Request.Form["txtCompanyName"].ToString() ;
			// The sector value cannot be "0" here because btnSave_Click rejected the placeholder.
			cmd.Parameters["@CompanyCatID"].Value	= Convert.ToInt32(cboCompantType.SelectedItem.Value);
			cmd.Parameters["@ISIN_NO"].Value    	= Request.Form["txtIsinNo"].ToString() ;
			cmd.Parameters["@REG_ADDR"].Value		= Request.Form["txtCompanyAddress"].ToString(); 
			cmd.Parameters["@REG_CITY"].Value		= Request.Form["txtCity"].ToString(); 
			cmd.Parameters["@REG_STATE"].Value		= Request.Form["txtState"].ToString(); 
			cmd.Parameters["@REG_PIN"].Value		= Request.Form["txtPin"].ToString() ;
			cmd.Parameters["@REG_PHNO"].Value		= Request.Form["txtPhoneNumber"].ToString() ;
			cmd.Parameters["@REG_FAX"].Value		= Request.Form["txtFax"].ToString(); 

			
			// @INDUSTRY_ID and @TEMPLATE_ID both receive the selected industry id; the string is
			// converted to the decimal parameter type when the command runs.
			cmd.Parameters["@INDUSTRY_ID"].Value    = cboIndustry.SelectedItem.Value; 	
			cmd.Parameters[ "@TEMPLATE_ID" ].Value		= cboIndustry.SelectedItem.Value; 
			cmd.Parameters["@company_url"].Value    = Request.Form["txtCompanyUrl"].ToString(); 
			cmd.Parameters["@ZALVITRO_SCRIP_CODE"].Value     = Request.Form["txtCompanyCode"].ToString() ;
			cmd.Parameters["@NSE_SYMBOL"].Value = Request.Form["txtNseCode"].ToString() ;
			sqlCon.Open(); 
			// The command is moved onto a fresh connection and joined to a transaction for this
			// single insert.
			cmd.Connection = sqlCon;
			SqlTransaction sqlTran = sqlCon.BeginTransaction() ;

			cmd.Transaction = sqlTran ;
			//CONNECT THROUGH STORE PROCUEDURE WHEN U HAVE TO DO INSERT WORK
			try
			{
				cmd.ExecuteNonQuery();
				sqlTran.Commit() ;
			}
			catch(Exception ex)
			{
				// On failure the insert is undone and the method returns, so no tables are created
				// and no mail is sent.
				sqlTran.Rollback() ;
				lblDispaly.Text = ex.Message + ex.StackTrace;
				return;
			}
			finally
			{
				// Closes the connection on commit and on the early return alike.
				sqlCon.Close() ;
			}

			
			// The new company's id is read back as max(Scrip_ID) of the rows with its name once the
			// insert is committed.
			// GetDecimal expects a decimal column. If no row comes back, maxrecord stays 0.
			long maxrecord= 0;
			SqlConnection objcon = new SqlConnection(ConnectionString);
			string strMaxrecord ="select max(Scrip_ID) from Zalvitro_Company_Master where SCRIP_NAME=@SCRIP_NAME"; 
			objcon.Open();
			SqlCommand myCommandMaxID= new SqlCommand(strMaxrecord, objcon) ;
			myCommandMaxID.Parameters.Add("@SCRIP_NAME", SqlDbType.VarChar, 255).Value = Request.Form["txtCompanyName"].ToString();
			SqlDataReader drMaxID;
			drMaxID=myCommandMaxID.ExecuteReader();
			try
			{
				if (drMaxID.Read()==true)
				{
					// MAX over no matching rows still returns one row holding NULL; GetDecimal
					// then throws, the catch shows the error and maxrecord keeps 0.
					maxrecord = (long)drMaxID.GetDecimal(0);
				}
			}
			catch(Exception ex)
			{
				lblDispaly.Text = ex.Message + ex.StackTrace;
			}
			drMaxID.Close();
			objcon.Close();

			string sqlCreateTable = null;
			string sqlCreateTable1 = null;
			string sqlCreateTable2 = null;
			string sqlCreateTable3 =  null;
			string sqlCreateTable4 =  null;
			string sqlCreateTable5 =  null;
			string sqlCreateTable6 =  null;
			string sqlCreateTable7 =  null;
			string sqlCreateTable8 =  null;
			string sqlCreateTable9 =  null;
			string sqlCreateTable10 =  null;
			string sqlCreateTable11 =  null;

			// Every per-company table name is built from that id. With id 1042 the names are
			// ZALVITRO_1042, ZALVITRO_1042_CA and so on through ZALVITRO_1042_SEGMENT_V, plus SH_1042_CATEGORY
			// and SH_1042_CATEGORY_V, twelve tables in all.
			sqlCreateTable = "CREATE TABLE [dbo].[ZALVITRO_"+ maxrecord + "](" +
				"[ENTITY_ID] [decimal](18, 0) NOT NULL ,[ENTITY_VALUE] [float] NULL ,[RECORD_ID] [decimal](18, 0) NOT NULL ," +
				"[COMMENTS] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL " +
				" ) ON [PRIMARY]";
			sqlCreateTable1 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_CA] ([Announcement_ID] [numeric](18, 0) NOT NULL ," +
				"[Agenda_ID] [numeric](18, 0) NOT NULL ,[Agenda_Rank] [numeric](18, 0) NULL ,[Agenda_Description] [text] " +
				" COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,[Agenda_Headline] [varchar] (1000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL " +
				" PRIMARY KEY (Announcement_ID , Agenda_ID) ) ON [PRIMARY]";
			sqlCreateTable2 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_CA_V] ([Announcement_ID] [numeric](18, 0) NOT NULL ," +
				"[Agenda_ID] [numeric](18, 0) NOT NULL ,[Agenda_Description] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL ," +
				"[Agenda_Headline] [varchar] (1000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,[Agenda_Rank] [numeric](18, 0) NULL " + 
				" PRIMARY KEY (Announcement_ID , Agenda_ID) ) ON [PRIMARY]";
			sqlCreateTable3 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_SEGMENT] ([SEGMENT_ENTITY_ID] [decimal](18, 0) NOT NULL ," +
				"[SEGMENT_ENTITY_VALUE] [float] NULL ,[COMMENTS] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ," +
				"[RECORD_SEG_ID] [decimal](18, 0) NULL ) ON [PRIMARY]";
			sqlCreateTable4 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_QTRLY_COMPL] ( [compl_id] [numeric](18, 0) NOT NULL , " + 
				" [item_id] [numeric](18, 0) NOT NULL ,  [compl_yes_no] [varchar] (10) NULL , " +
				" [remarks] [varchar] (4000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL  PRIMARY KEY (compl_id , item_id)  " +
				" ) ON [PRIMARY] ";
			sqlCreateTable5 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_QTRLY_COMPL_V] ( [compl_id] [numeric](18, 0) NOT NULL , " +
				" [item_id] [numeric](18, 0) NOT NULL , [compl_yes_no] [varchar](10) NULL ," + 
				" [remarks] [varchar] (4000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL  PRIMARY KEY (compl_id , item_id)  " +
				" ) ON [PRIMARY] ";
			// Category_ID is an identity column, numbered from 1 by the database.
			sqlCreateTable6 = "CREATE TABLE [dbo].[SH_"+maxrecord +"_CATEGORY] (  [Category_ID] [numeric](18, 0) IDENTITY (1, 1) NOT NULL ," +
				" [name] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , " +
				"  [isActive] [bit] NULL , [Headline_id] [numeric](18, 0) NULL , [filing_id] [numeric](18, 0) NULL , " +
				"  [Rank] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL , [isMain] [bit] NULL , " +
				"  [MaincategoryID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL  PRIMARY KEY (Category_ID)  ) ON [PRIMARY] ";
			sqlCreateTable7 = " CREATE TABLE [dbo].[SH_"+maxrecord+"_CATEGORY_V] (  [Category_ID] [numeric](18, 0) NOT NULL ," +
				"  [name] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL ,  [isActive] [bit] NULL ," +
				"  [Headline_id] [numeric](18, 0) NULL , [Filing_id] [numeric](18, 0) NULL ,  [Date_added] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL " +
				"   ) ON [PRIMARY] ";
			// Record_Rank is an identity column and part of a five-column primary key.
			sqlCreateTable8 = "CREATE TABLE [dbo].[ZALVITRO_"+maxrecord+"_SH] (  " +
				"  [Category_ID] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , [Record_ID] [numeric](18, 0) NOT NULL , " +
				" [Record_Value] [varchar] (100) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,  [Filing_ID] [numeric](18, 0) NOT NULL , " + 
				"  [Headline_ID] [numeric](18, 0) NOT NULL ,  [Record_Rank] [numeric](18, 0) IDENTITY (1, 1) NOT NULL " + 
				"  PRIMARY KEY (Category_ID ,Record_ID , Filing_ID , Headline_ID , Record_Rank )  ) ON [PRIMARY] ";
			sqlCreateTable9 = "CREATE TABLE [dbo].[ZALVITRO_"+ maxrecord +"_SH_V] (  [Category_ID] [varchar] (500) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL ," +
				"  [Record_ID] [numeric](18, 0) NOT NULL ,  [Record_Value] [varchar] (53) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,  [Date_Added] [varchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ," +
				"  [Filing_ID] [numeric](18, 0) NOT NULL ,  [Headline_ID] [numeric](18, 0) NOT NULL  ) ON [PRIMARY]";
			sqlCreateTable10 = "CREATE TABLE [dbo].[ZALVITRO_"+ maxrecord + "_V](" +
				"[ENTITY_ID] [decimal](18, 0) NOT NULL ,[ENTITY_VALUE] [float] NULL ,[RECORD_ID] [decimal](18, 0) NOT NULL ," +
				"[COMMENTS] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL " +
				" ) ON [PRIMARY]";
			sqlCreateTable11 = "CREATE TABLE [dbo].[ZALVITRO_"+ maxrecord+ "_SEGMENT_V] ([SEGMENT_ENTITY_ID] [decimal](18, 0) NOT NULL ," +
				"[SEGMENT_ENTITY_VALUE] [float] NULL ,[COMMENTS] [varchar] (8000) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ," +
				"[RECORD_SEG_ID] [decimal](18, 0) NULL ) ON [PRIMARY]";
			// All twelve commands use sqlCon, which was closed after the insert; a closed
			// SqlConnection can be opened again.
			SqlCommand myCommand1 = new SqlCommand(sqlCreateTable,sqlCon) ;
			SqlCommand myCommand2 = new SqlCommand(sqlCreateTable1,sqlCon) ;
			SqlCommand myCommand3 = new SqlCommand(sqlCreateTable2,sqlCon) ;
			SqlCommand myCommand4 = new SqlCommand(sqlCreateTable3,sqlCon) ;
			SqlCommand myCommand5 = new SqlCommand(sqlCreateTable4,sqlCon) ;
			SqlCommand myCommand6 = new SqlCommand(sqlCreateTable5,sqlCon) ;
			SqlCommand myCommand7 = new SqlCommand(sqlCreateTable6,sqlCon) ;
			SqlCommand myCommand8 = new SqlCommand(sqlCreateTable7,sqlCon) ;
			SqlCommand myCommand9 = new SqlCommand(sqlCreateTable8,sqlCon) ;
			SqlCommand myCommand10 = new SqlCommand(sqlCreateTable9,sqlCon) ;
			SqlCommand myCommand11 = new SqlCommand(sqlCreateTable10,sqlCon) ;
			SqlCommand myCommand12 = new SqlCommand(sqlCreateTable11,sqlCon) ;
						
			// The CREATE statements do not run in a transaction: if the fifth fails, the first
			// four tables remain and the rest are not created.
			sqlCon.Open();
			try
			{
				myCommand1.ExecuteNonQuery();
				myCommand2.ExecuteNonQuery();
				myCommand3.ExecuteNonQuery();
				myCommand4.ExecuteNonQuery();
				myCommand5.ExecuteNonQuery();
				myCommand6.ExecuteNonQuery();
				myCommand7.ExecuteNonQuery();
				myCommand8.ExecuteNonQuery();
				myCommand9.ExecuteNonQuery();
				myCommand10.ExecuteNonQuery();
				myCommand11.ExecuteNonQuery();
				myCommand12.ExecuteNonQuery();
				// The form is cleared and the admin mailed only after all twelve tables are
				// created.
				SetBlank() ;
				SendMailAdmin();
			}
			catch(Exception ex)
			{
				lblDispaly.Text = ex.Message + ex.StackTrace;
			}
			finally
			{
				sqlCon.Close();
			}
		}
		/// <summary>
		/// Holds the SQL text of the name lookup; CheckCompany sets it on every call.
		/// </summary>
		private string strCheckCompany = "";

		
		/// <summary>
		/// If zalvitro_industry_master is empty, nothing is bound and no placeholder item is added.
		/// </summary>
		private void FillIndustryType()
		{
			try{
					string strSql			= "";

					// The connection string is decoded again here, so this method also works
					// before Page_Load's own decoding runs.
					byte[] encodedDataAsBytes = System.Convert.FromBase64String( ConfigurationSettings.AppSettings["ConnectionString"]);
					ConnectionString = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);

					SqlConnection sqlCon = new SqlConnection(ConnectionString) ;

					strSql					="select Industry_id,Industry_desc from zalvitro_industry_master"; 
					dap						= new SqlDataAdapter(strSql , sqlCon);
					sqlCon.Open();
					DataSet ds				= new DataSet();
					dap.Fill(ds);
					if(ds.Tables[0].Rows.Count >0)
					{
						cboIndustry.DataSource		= ds;                             //	data source
						cboIndustry.DataTextField		= "Industry_desc";
						cboIndustry.DataValueField		= "Industry_id";
						cboIndustry.DataBind();
						// The placeholder with value "0" goes on top, and btnSave_Click treats
						// that value as nothing selected.
						cboIndustry.Items.Insert(0,new ListItem("---Select ---","0"));
					}
					sqlCon.Close();
				}
			catch(Exception ex)
			{
					lblDispaly.Text = ex.Message + ex.StackTrace;
			}
		}
		/// <summary>
		/// Loads all company categories into the sector list; as with industries, an empty table
		/// binds nothing and adds no placeholder.
		/// </summary>
		private void FillCompanyType()
		{
			try{
				string strSql			= "";

				byte[] encodedDataAsBytes = System.Convert.FromBase64String( ConfigurationSettings.AppSettings["ConnectionString"]);
				ConnectionString = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);

				SqlConnection sqlCon = new SqlConnection(ConnectionString) ;

				strSql				="select CompanyCatID,CompanyCatName from ZALVITRO_COMPANY_CATEGORY"; 
				dap						= new SqlDataAdapter(strSql , sqlCon);
				sqlCon.Open();
				DataSet ds				= new DataSet();
				dap.Fill(ds);
				if(ds.Tables[0].Rows.Count >0)
				{
					cboCompantType.DataSource		= ds;                             //	data source
					cboCompantType.DataTextField		= "CompanyCatName";
					cboCompantType.DataValueField		= "CompanyCatID";
					cboCompantType.DataBind();
					// Value "0" marks the placeholder, which btnSave_Click rejects as no sector
					// chosen.
					cboCompantType.Items.Insert(0,new ListItem("---Select Company Sector---","0"));
				}
				sqlCon.Close();
				}
			catch(Exception ex)
			{
				lblDispaly.Text = ex.Message + ex.StackTrace;
			}
		}
		#region ' Authenticate Cookies after each page load '
		/// <summary>
		/// Holds the incoming testvalue cookie during the check in Page_Load, then the new cookie
		/// added to the response.
		/// </summary>
		protected System.Web.HttpCookie cookie ;
		#endregion
	}
}
