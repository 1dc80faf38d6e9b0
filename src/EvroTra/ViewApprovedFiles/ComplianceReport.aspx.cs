/*
 * Shows a read-only compliance report. After a session check, the Base64 connection setting is
 * decoded into the connection string. On the first request, the Compliance_ID from the query
 * string drives bindCompliancegrid, which finds the filer's scrip ID and company name, fills a
 * DataSet from that scrip's own compliance table and binds it to the grid. bindCompliancegrid
 * first calls getlatestComplianceRep, which opens and closes the shared Conn itself, so Conn is
 * closed again before bindCompliancegrid opens it. After binding, Page_Load reads the upload stamp
 * on a separate connection to fill lbluploaded.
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

using System.Resources;


namespace EvroTra.ViewApprovedFiles
{
	public class ComplianceReport : System.Web.UI.Page
	{
		#region Page Controls
		protected System.Web.UI.WebControls.Label errLabel;
		protected System.Web.UI.WebControls.DataGrid dgComplianceReport;
		#endregion
		#region Page Variables

		DataSet dsCompliance = new DataSet();
		private string strQuery = "";
        private string Connection = "";		    
		private SqlConnection Conn; 
		private SqlCommand scmdCompliance ; 
		private SqlDataReader drCompliance ; 
		private string strType="";		    
		private HttpCookie cookie;
		public string strFileName; 
		private SqlTransaction trans;
		private int intComplianceID =0;
		public string dtDate;
		public string dtFileDate;	
		protected System.Web.UI.HtmlControls.HtmlInputButton cmdNewReject;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.WebControls.Label lbldispaly;
		protected System.Web.UI.WebControls.Label lblmsg2;
		protected System.Web.UI.WebControls.Label lbluploaded;	
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		private bool boolIsLiveServer = false;

		private long scripID = 0;
		private string scripName = "";
		#endregion

		/// <summary>
		/// Runs on every request; the redirect comes before any database work, and only the first,
		/// non-postback request loads data.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//Check if user has the previleges to login.
			if(System.Web.HttpContext.Current.Session["evroTraID"] == null)
				//Redirect to login page. To avoid Brute force Attack.
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");	

			// The app setting holds the connection string as Base64; it is decoded and read as
			// ASCII text, and a malformed value makes FromBase64String throw before any query
			// runs.
			String byConnString = ConfigurationSettings.AppSettings["ConnectionString"];
			byte[] decryteddata = System.Convert.FromBase64String(byConnString);
			Connection = System.Text.Encoding.ASCII.GetString(decryteddata);        

			Conn = new SqlConnection(Connection);

			if (!IsPostBack)
			{		

				// Convert.ToInt32 turns a missing Compliance_ID into 0 and throws on non-numeric
				// text.
				intComplianceID =  Convert.ToInt32(Request.QueryString["Compliance_ID"]);
                
        
				bindCompliancegrid();
				// Runs after bindCompliancegrid has closed Conn, on its own connection; if several
				// master rows match, the last one read sets the label.
				string myQuery = "select Date_Stamp from ZALVITRO_QTRLY_COMPLIANCE_MASTER  " + 
					"where Compliance_ID='" +intComplianceID + "'  " ; 

				SqlConnection myconn = new SqlConnection(Connection);
				myconn.Open();
				SqlCommand mycomm = new SqlCommand(myQuery,myconn);
				SqlDataReader dr;
				dr=mycomm.ExecuteReader();
				while(dr.Read())
				{
					// Keeps the first ten characters of the stamp's string form, taken as its date
					// part.
					lbluploaded.Text = dr["Date_Stamp"].ToString().Substring(0,10); 
				}
				dr.Close();
				mycomm.Dispose();
				myconn.Close();
  
            
            
			}//End of if(!IsPostBack)

		}//End of Page_Load

		#region Web Form Designer generated code

		/// <summary>
		/// This call is required by the ASP.NET Web Form Designer.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		#region Compliance grid
		/// <summary>
		/// Order matters: getlatestComplianceRep must finish and close Conn before Conn.Open below,
		/// because it opens and closes the same connection. The scrip ID it returns is only a
		/// fallback and is replaced when the direct lookup returns a row.
		/// </summary>
		public void bindCompliancegrid()
		{

			// Sets the field that getlatestComplianceRep's first query reads, so it has to be set
			// before that call.
			intComplianceID =  Convert.ToInt32(Request.QueryString["Compliance_ID"]);

			ComplianceItemsListV objCompRep1 = new ComplianceItemsListV();
			objCompRep1 = getlatestComplianceRep(intComplianceID); 
			scripID = objCompRep1.scripID ; 
			//Connection opened    
			Conn.Open();

			strQuery = "";
			strQuery = "SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN " + 
				"(SELECT USER_ID FROM ZALVITRO_QTRLY_COMPLIANCE_MASTER WHERE COMPLIANCE_ID =" + 
				intComplianceID + ")";
			scmdCompliance = new SqlCommand(strQuery,Conn);
			drCompliance = scmdCompliance.ExecuteReader();
			if (drCompliance.Read())
			{
				// The scrip ID column is read as SqlDecimal and narrowed to long; with no row, the
				// value from getlatestComplianceRep stays.
				scripID = (long)drCompliance.GetSqlDecimal(0);
			}
			drCompliance.Close() ;

			strQuery = "";
			// With no matching company row, scripName keeps its empty initial value and errLabel
			// shows nothing.
			strQuery = "select scrip_name from zalvitro_company_master where scrip_id=" + scripID;
			scmdCompliance = new SqlCommand(strQuery,Conn);
			drCompliance = scmdCompliance.ExecuteReader();
			if (drCompliance.Read())
			{
				scripName=drCompliance.GetString(0) ;			
			}
			drCompliance.Close() ;

			// get the particular scrip name 
			errLabel.Text	= scripName;

				strQuery = ""; 	
				// Item answers live in a table per scrip: for scrip ID 500 the join targets
				// ZALVITRO_500_QTRLY_COMPL. Only active master items that have answers for this
				// compliance ID come back.
				strQuery =" select a.ITEM_ID,a.DESCRIPTION,a.IS_HEADING,a.MANDATORY,"+
					" a.CLAUSE,b.COMPL_YES_NO,b.REMARKS "+
					" from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_" + scripID + 
					"_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and " +
					" b.COMPL_ID="+intComplianceID;

				SqlDataAdapter myComplianceCommand = new SqlDataAdapter(strQuery,Conn);
				// Conn is already open, so Fill leaves it open, and it is closed on the next line.
				myComplianceCommand.Fill(dsCompliance);
				Conn.Close();
  
			// With no DataMember set, the grid binds to the first table in the DataSet, the one
			// Fill created.
			dgComplianceReport.DataSource = dsCompliance;
			dgComplianceReport.DataBind();
		}

		/// <summary>
		/// Builds a ComplianceItemsListV holding the scrip ID, the company name and the active
		/// items joined with this compliance's answers. errorCode 0 means items were read, 101
		/// means there is no master row for compliance_ID, and 1000 means an exception whose
		/// message and stack trace go into errorDescription; no exception leaves this method.
		/// </summary>
		public ComplianceItemsListV getlatestComplianceRep(int compliance_ID)
		{
			ComplianceItemsListV retObj = new ComplianceItemsListV();
			string strSql =  "" ;//SQL Query for DB
			int intCount = 0;//count

			try
			{
				//Open Connection
				Conn.Open();

				// This lookup uses the intComplianceID field, not the compliance_ID parameter, so
				// callers set the field first; the filing-date and item queries below use the
				// parameter.
				strQuery = "";
				strQuery = "select scrip_id from zalvitro_user_master where user_id in " + 
					"(select user_id from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id =" + 
					intComplianceID + ")";
				scmdCompliance = new SqlCommand(strQuery,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				if (drCompliance.Read() && !drCompliance.IsDBNull(0))
				{
					retObj.scripID = (long)drCompliance.GetSqlDecimal(0);
				}
				drCompliance.Close() ;

				strQuery = "";
				strQuery = "select scrip_name from zalvitro_company_master where scrip_id = " + retObj.scripID;
				scmdCompliance = new SqlCommand(strQuery,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				if (drCompliance.Read() && !drCompliance.IsDBNull(0))
				{
					retObj.companyName = drCompliance.GetString(0);
				}
				drCompliance.Close() ;

				string filingDateQuery = "select quarter_filing_for from ZALVITRO_QTRLY_COMPLIANCE_MASTER where compliance_id ="+compliance_ID;
				scmdCompliance = new SqlCommand(filingDateQuery,Conn);
				drCompliance = scmdCompliance.ExecuteReader();
				string filingDate = "";
				// A missing master row is the only path to errorCode 101; a null filing date still
				// continues, with filingDate left empty.
				if (drCompliance.Read())
				{
					if(!drCompliance.IsDBNull(0)) 
						filingDate = drCompliance.GetDateTime(0).ToString();

					drCompliance.Close() ;
				
					// The count of active items sizes the array before the join is read; each
					// joined row then takes the next slot.
					strSql = "select count(ITEM_ID)from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER where IS_ACTIVE=1" ;
					scmdCompliance = new SqlCommand(strSql,Conn);
					drCompliance = scmdCompliance.ExecuteReader();
					if (drCompliance.Read() && !drCompliance.IsDBNull(0))
					{
						intCount = drCompliance.GetInt32(0);
					}
					drCompliance.Close() ;

					if (intCount > 0)
					{
						retObj.complItemList = new Compliance_Items_WS[intCount];

						//SQL Query
						strSql =   "select a.ITEM_ID,a.DESCRIPTION,"+
							"a.IS_HEADING,a.MANDATORY,a.CLAUSE,b.COMPL_YES_NO,b.REMARKS"+
							" from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER as a inner join ZALVITRO_" + 
							retObj.scripID + 
							"_QTRLY_COMPL as b on a.ITEM_ID=b.ITEM_ID and a.IS_ACTIVE=1 and b.COMPL_ID='" + 
							compliance_ID + "'" ;

						scmdCompliance = new SqlCommand(strSql,Conn);
						drCompliance = scmdCompliance.ExecuteReader();

						// Reused as the write index. After the loop it holds the number of rows
						// read, which can be fewer than the array length, and slots past it stay
						// null.
						intCount = 0 ;
						while (drCompliance.Read())
						{
							retObj.complItemList[intCount] = new Compliance_Items_WS() ;

							if(!drCompliance.IsDBNull(0)) 
								retObj.complItemList[intCount].itemID = (long)drCompliance.GetSqlDecimal(0);
							if(!drCompliance.IsDBNull(1)) 
								retObj.complItemList[intCount].itemDescription = drCompliance.GetString(1).ToString();
							if(!drCompliance.IsDBNull(2)) 
								retObj.complItemList[intCount].isHeading = drCompliance.GetBoolean(2);
							if(!drCompliance.IsDBNull(3)) 
								retObj.complItemList[intCount].isMandatory = drCompliance.GetBoolean(3) ;
							if(!drCompliance.IsDBNull(4)) 
								retObj.complItemList[intCount].clause = drCompliance.GetString(4).ToString();
							if(!drCompliance.IsDBNull(5)) 
								retObj.complItemList[intCount].complianceYesNo = drCompliance.GetString(5) ;
							if(!drCompliance.IsDBNull(6)) 
								retObj.complItemList[intCount].remarks = drCompliance.GetString(6).ToString();


							intCount++;
						}
						// The quarter filing date is stored only on the first item.
						retObj.complItemList[0].qurter_filingfor = filingDate;					
						retObj.errorCode = 0;
						drCompliance.Close() ;
					}
					else
					{
						// With no active items, the caller still gets a one-element list holding
						// an empty item.
						retObj.complItemList = new Compliance_Items_WS[1];
						retObj.complItemList[0] = new Compliance_Items_WS() ;
					}
				}
				else
				{
					retObj.errorCode = 101;
					retObj.errorDescription = "No Previous unverified Compliance Report exists.";
				}
			}  //End of try
			catch (System.Exception ex)
			{
				retObj.errorCode = 1000 ;
				retObj.errorDescription = ex.Message+ex.StackTrace;	
			}

			finally
			{
				//Connection Closed 
				Conn.Close();
			}

			return retObj ;
		}//End of getlatestComplianceRep
		#endregion

	}
}
