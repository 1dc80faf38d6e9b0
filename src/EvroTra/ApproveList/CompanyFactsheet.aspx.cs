/*
 * Shows one filed company factsheet for review and lets the reviewer approve or reject it. Every
 * request first checks a rotating token: the MD5 of the session salt must match the "testvalue"
 * cookie, and then a new salt and cookie replace the old pair. On the first GET, download reads
 * the filing's items and directors into a Company_Factsheet, and Page_Load flattens that into
 * dtTable for the grid. Approving sets the filing's flags in a transaction, then CreateXML reads
 * the filing again, builds a fixed-layout XML document by item position, writes it under
 * c:\XMLFiles, moves it into ApprovedFiles and stores the file name. Rejecting sets the flags and
 * mails the admin address held in session and the filing company's active users.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Web.Mail; 
using System.Net.Mime;
using System.Text;
using Message;


namespace EvroTra.approveList
{
	/// <summary>
	/// Summary description for CompanyFactsheet.
	/// </summary>
	public class CompanyFactsheet : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the HTML-encoded company name. As a Label it keeps its text in view state, so
		/// SendMailAdmin can still read the name on a postback.
		/// </summary>
		protected System.Web.UI.WebControls.Label errLabel;
		protected System.Web.HttpCookie cookie;
		/// <summary>
		/// Runs on every request, including the approve and reject postbacks. The token check and
		/// the creation of Conn must happen here because the click handlers, which run after Load,
		/// depend on both.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
				// The button's client-side click returns the result of ValidateFormField, so a
				// false result stops the reject postback in the browser.
				cmdReject.Attributes.Add ("OnClick", "return ValidateFormField();");
			// With no evroTraID in session the user is sent to the login page.
			// Response.Redirect(string) ends the request, so the rest of the method does not run
			// for that user.
			if(HttpContext.Current.Session["evroTraID"]==null)
			{
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{

				// Once evroTraID is set, this code expects both the session salt and the cookie to
				// exist. A missing one raises an exception here instead of redirecting.
				string saltvalue=Session["saltvalue"].ToString();

				CryptoSysAPI.Md5 saltMd5 = CryptoSysAPI.Md5.Instance();
				saltMd5.Init();
				saltMd5.AddData(saltvalue);
				string serverValue=saltMd5.HexDigest().ToUpper();
				

				// The cookie must hold the uppercase hex MD5 of the current session salt, exactly
				// as issued by the previous response. Any mismatch, including a difference in
				// case, leads to a redirect.
				cookie=Request.Cookies["testvalue"];
				string clientValue=cookie.Value;


				if(!(serverValue.Equals(clientValue)))
				{
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// Rotates the token. A new random salt replaces the session value, and its
					// uppercase MD5 goes out as the new cookie. An older cookie, or a request
					// replayed with one, then fails the check on the next request.
					GeneratingSaltlb.generatingsalt saltGenerator=new GeneratingSaltlb.generatingsalt();

					string newsaltvalue=saltGenerator.returnrandomstring();
					Session["saltvalue"]=newsaltvalue;
					CryptoSysAPI.Md5 newSaltMd5=CryptoSysAPI.Md5.Instance();
					newSaltMd5.Init();
					newSaltMd5.AddData(newsaltvalue);
					string md5value=newSaltMd5.HexDigest().ToUpper(); 
					
					cookie=new HttpCookie("testvalue");
					cookie.Value=md5value;
					Response.Cookies.Add(cookie);
				}
			}
			
			// The app setting is Base64 text. Its bytes are read as ASCII to form the connection
			// string, which is also kept in Connection for the helper methods that open their own
			// connections.
			byte[] b=System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			Connection = System.Text.Encoding.ASCII.GetString(b);
			Conn=new SqlConnection(Connection);

			// The grid is built only on the first GET. On postbacks the DataGrid rebuilds itself
			// from view state, so dtTable stays empty then.
			if (!Page.IsPostBack)
			{
				// A missing Filingid gives 0, because Convert.ToInt32 of a null string returns 0.
				// Non-numeric text throws a FormatException.
				intFilingid=Convert.ToInt32(Request.QueryString["Filingid"]);
				Company_Factsheet cf=new Company_Factsheet();
				cf=download(intFilingid); 
				errLabel.Text = HttpUtility.HtmlEncode(cf.scripName);
				this.scripId = cf.scripID;
				
				// There are four columns: a serial number, the item description, the item value,
				// and a fourth column that only the director section fills.
				DataColumn newColumn = new DataColumn("Sr.No");
				dtTable.Columns.Add(newColumn);
				newColumn = new DataColumn(" ");
				dtTable.Columns.Add(newColumn);
				newColumn = new DataColumn("Details");
				dtTable.Columns.Add(newColumn);
				newColumn = new DataColumn("Other Information");
				dtTable.Columns.Add(newColumn);
				// The serial number counts only ordinary item rows. The director header row and
				// the director rows are left unnumbered, so the numbering does not jump at the
				// director block.
				int i=1;
				for(int j=0;j<cf.CFItemList.Length;j++)
				{
					// Items with this exact description are left out of the grid entirely. They
					// use no serial number.
					if(!cf.CFItemList[j].ItemDescription.Equals("Name (Please mention full name)"))
					{
						// Item 43 starts the director table. The else branch turns it and the next
						// two items into one header row and then adds one row per director.
						if(cf.CFItemList[j].ItemID != 43)
						{
							DataRow myDataRow;
							myDataRow = dtTable.NewRow();
							for(int k=0;k<4;k++)
							{
								
								if(k==0)
									myDataRow[k] = i++;
								// Items with these IDs are given a bold description. The markup is
								// added after encoding, so it renders as bold while the
								// description text itself stays escaped.
								if(k==1)
									if(
										cf.CFItemList[j].ItemID == 2 ||
										cf.CFItemList[j].ItemID == 16 ||
										cf.CFItemList[j].ItemID == 30 ||
										cf.CFItemList[j].ItemID == 36 ||
										cf.CFItemList[j].ItemID == 37 ||
										cf.CFItemList[j].ItemID == 46 ||
										cf.CFItemList[j].ItemID == 47 ||
										cf.CFItemList[j].ItemID == 55 ||
										cf.CFItemList[j].ItemID == 56 ||
										cf.CFItemList[j].ItemID == 63 ||
										cf.CFItemList[j].ItemID == 81 ||
										cf.CFItemList[j].ItemID == 42 )
										myDataRow[k] = "<b>"+HttpUtility.HtmlEncode(cf.CFItemList[j].ItemDescription)+"</b>";
									else

										myDataRow[k] = HttpUtility.HtmlEncode(cf.CFItemList[j].ItemDescription);
								// For these IDs the value cell is left blank, so those rows show
								// only their description. Every other item shows its HTML-encoded
								// value.
								if(k==2)
									if(
										cf.CFItemList[j].ItemID == 2 ||
										cf.CFItemList[j].ItemID == 16 ||
										cf.CFItemList[j].ItemID == 30 ||
										cf.CFItemList[j].ItemID == 36 ||
										cf.CFItemList[j].ItemID == 42 ||
										cf.CFItemList[j].ItemID == 46 ||
										cf.CFItemList[j].ItemID == 55 ||
										cf.CFItemList[j].ItemID == 55 ||
										cf.CFItemList[j].ItemID == 63 ||
										cf.CFItemList[j].ItemID == 71 ||
										cf.CFItemList[j].ItemID == 81 )
										myDataRow[k] = "";
									else
										myDataRow[k] = HttpUtility.HtmlEncode(cf.CFItemList[j].ItemValue);
		
		
							}		
							dtTable.Rows.Add(myDataRow);
						}
						else
						{

							// Builds the header row from the descriptions of items j, j+1 and j+2,
							// so at least two items must follow item 43 in CFItemList.
							DataRow myDataRow;
							myDataRow = dtTable.NewRow();
							for(int k=0;k<4;k++)
							{
								if(k==0)
									myDataRow[k] = "";
								if(k==1)
									myDataRow[k] = HttpUtility.HtmlEncode(cf.CFItemList[j].ItemDescription);
								if(k==2)
									myDataRow[k] = HttpUtility.HtmlEncode(cf.CFItemList[j+1].ItemDescription);
								
								if(k==3)
									myDataRow[k] = HttpUtility.HtmlEncode(cf.CFItemList[j+2].ItemDescription);
							
								
							}
							dtTable.Rows.Add(myDataRow);
							// Together with the loop's own j++, this skips the two items already
							// used as column headings. For example, with item 43 at j=40, the loop
							// continues at j=43.
							j+=2;
							// Writes one row per entry in listOfDirectors, with name, category and
							// DIN in the last three columns. When no directors exist, download
							// supplies one placeholder entry with no name, which shows here as a
							// single blank row.
							for(int s=0;s<=cf.listOfDirectors.Length-1;s++)
							{
								DataRow myDataRow1;
								myDataRow1 = dtTable.NewRow();
								for(int k=0;k<4;k++)
								{
									if(k==1)
										myDataRow1[k] = HttpUtility.HtmlEncode(cf.listOfDirectors[s].directorName);
									if(k==2)
										myDataRow1[k] = HttpUtility.HtmlEncode(cf.listOfDirectors[s].directorCategory);
									if(k==3)
										myDataRow1[k] = HttpUtility.HtmlEncode(cf.listOfDirectors[s].DIN);
								}
								dtTable.Rows.Add(myDataRow1);
							}

						}
					}
				}
				dgCompanyFactsheet.DataSource = dtTable;
				dgCompanyFactsheet.DataBind();
				dgCompanyFactsheet.DataSource = dtTable;
				dgCompanyFactsheet.DataBind();
			}
		}
		#region WEB FORM DESIGNER GENERATED CODE
		/// <summary>
		/// Runs its queries one after another on the shared Conn and builds the factsheet from
		/// them: the scrip ID, the company name, a check that the filing exists, the active items
		/// with their values, and the directors. Any exception is caught and recorded as errorCode
		/// 100 with its message, and Conn is always closed before the method returns. When no
		/// filing row is found, the returned object keeps only the scrip ID and name.
		/// </summary>
		public Company_Factsheet download(int filingID)
		{
			
			Company_Factsheet cf= new Company_Factsheet();
			int countdirector = 0;
			string strSql="";
			long scripID = 0;
			int i=0;
			try
			{
				// Conn must already be constructed and closed when this runs. Page_Load and
				// CreateXML each assign a new SqlConnection before calling here.
				Conn.Open();

				// If no factsheet row matches, scripID stays 0 and the following company lookup
				// simply finds nothing.
				strSql="select scrip_id from zalvitro_company_factsheet_test where filing_id="+filingID;
				cmd=new SqlCommand(strSql,Conn);
				rs= cmd.ExecuteReader();
				if(rs.Read())
				{
					scripID=(long)rs.GetSqlDecimal(0);
				}
				rs.Close();
				
				cf.scripID=scripID;
				strSql="";
				strSql="select Scrip_ID,scrip_name from zalvitro_company_master where Scrip_ID = '"+scripID+"' ";
				cmd=new SqlCommand(strSql,Conn);
				rs= cmd.ExecuteReader();
				if(rs.Read())
				{
					scripID=(long)rs.GetSqlDecimal(0);
					cf.scripName = rs.GetString(1);
				}
				rs.Close();
				strSql="";

				// Reads the filing ID back from the table. Only when a non-null row is found are
				// items and directors loaded.
				strSql="select filing_id from zalvitro_company_factsheet_test where  filing_id="+filingID;
				cmd=new SqlCommand(strSql,Conn);
				rs= cmd.ExecuteReader();
				if(rs.Read() && rs.IsDBNull(0)==false)
				{
					filingID=(int)rs.GetSqlDecimal(0);
					cf.CFItemList[0].errorCode=999;
					
					rs.Close();
					// The array is sized by the count of all active items, while the rows that
					// fill it come from the join filtered by this filing. If fewer rows arrive,
					// the trailing entries stay null. If more arrive, the index overruns and the
					// catch records errorCode 100.
					long itemCount = 0;
					strSql="Select count(Item_id) from ZALVITRO_CF_ITEMS_MASTER where Is_Active=1";
					cmd= new SqlCommand(strSql,Conn);
					itemCount = System.Convert.ToInt64(cmd.ExecuteScalar());
					// When no active items exist, a single entry carrying errorCode 192 stands in
					// for the list.
					if(itemCount>0)
						cf.CFItemList = new CFItems[itemCount];
					else
					{
						cf.CFItemList = new CFItems[1];
						cf.CFItemList[0] = new CFItems();
						cf.CFItemList[0].errorCode=192;
						cf.CFItemList[0].errorDescription="No items found";

					}
					// Rows are ordered by ITEM_ID, and CreateXML depends on that order because it
					// reads each field by its array position.
					strSql="select ZALVITRO_CF_ITEMS_MASTER.ITEM_ID,ITEM_NAME,ITEM_DESCRIPTION,ISMANDATORY,ISEDITABLE,ISHEADING,DORDER,ITEMUNDER,NUMBEROFITEMS,ISDIRECTOR,ITEM_VALUE from ZALVITRO_CF_ITEMS_MASTER inner join ZALVITRO_CF_ITEM_VALUES on ZALVITRO_CF_ITEMS_MASTER.Item_id = ZALVITRO_CF_ITEM_VALUES.Item_id where IS_ACTIVE=1 and filing_id ="+filingID+" order by ZALVITRO_CF_ITEMS_MASTER.ITEM_ID";
					cmd= new SqlCommand(strSql,Conn);
					dr=cmd.ExecuteReader();
					// Each column is copied only when it is not NULL, so a NULL leaves that member
					// at the default set by CFItems.
					while(dr.Read())
					{
						cf.CFItemList[i]=new CFItems();
						if(dr.IsDBNull(0)==false)
							cf.CFItemList[i].ItemID=(long) dr.GetSqlDecimal(0);

						if(dr.IsDBNull(1)==false)
							cf.CFItemList[i].ItemName=dr.GetString(1);

						if(dr.IsDBNull(2)==false)
							cf.CFItemList[i].ItemDescription=dr.GetString(2);

						if(dr.IsDBNull(3)==false)
							cf.CFItemList[i].IsMandatory=dr.GetBoolean(3);

						if(dr.IsDBNull(4)==false)
							cf.CFItemList[i].IsEditable=dr.GetBoolean(4);

						if(dr.IsDBNull(5)==false)
							cf.CFItemList[i].IsHeading=dr.GetBoolean(5);

						if(dr.IsDBNull(6)==false)
							cf.CFItemList[i].OrderDisplay=(long)dr.GetSqlDecimal(6);

						if(dr.IsDBNull(7)==false)
							cf.CFItemList[i].ItemUnder=(long)dr.GetSqlDecimal(7);

						if(dr.IsDBNull(8)==false)
							cf.CFItemList[i].NoOfItems=(long)dr.GetSqlDecimal(8);

						if(dr.IsDBNull(9)==false)
							cf.CFItemList[i].IsDirector=dr.GetBoolean(9);

						if(dr.IsDBNull(10)==false)
							cf.CFItemList[i].ItemValue=dr.GetString(10);

						i++;
					}
					dr.Close();


					// Counts the active directors linked to this filing so the director array can
					// be sized before the second read.
					strSql="select count(*) from zalvitro_director_masters a,zalvitro_company_director b where a.director_id =b.director_id and a.isactive=1 and b.filing_id="+filingID+"";
					cmd=new SqlCommand(strSql,Conn);
					rs= cmd.ExecuteReader();
					if(rs.Read() && rs.IsDBNull(0)==false)
						countdirector = rs.GetInt32(0);
					rs.Close();


					// With no directors, one placeholder entry carrying errorCode 102 is returned,
					// so callers that loop over listOfDirectors always see at least one entry.
					if(countdirector>0)
						cf.listOfDirectors =new Director_Details[countdirector];
					else
					{
						cf.listOfDirectors =new Director_Details[1];
						cf.listOfDirectors[0]= new Director_Details();
						cf.listOfDirectors[0].errorCode=102;
						cf.listOfDirectors[0].errorDescription="No directors found";
					}

					strSql="select name,din,category,director_email,a.director_id from zalvitro_director_masters a,zalvitro_company_director b where a.director_id =b.director_id and a.isactive=1 and b.filing_id="+filingID+"";
					cmd=new SqlCommand(strSql,Conn);
					rs= cmd.ExecuteReader();
					// Reads at most as many rows as the array holds. In the placeholder case the
					// single Read finds no row, so the placeholder entry is kept.
					for(i=0;i<=cf.listOfDirectors.Length-1;i++)
					{
						if(rs.Read())
						{
							cf.listOfDirectors[i]=new Director_Details();
							if(rs.IsDBNull(0)==false)
								cf.listOfDirectors[i].directorName=rs.GetString(0);

							if(rs.IsDBNull(1)==false)
								cf.listOfDirectors[i].DIN=rs.GetString(1);

							if(rs.IsDBNull(2)==false)
								cf.listOfDirectors[i].directorCategory=rs.GetString(2);
								
							if(rs.IsDBNull(3)==false)
								cf.listOfDirectors[i].directorEmail=rs.GetString(3);

							if(rs.IsDBNull(4)==false)
								cf.listOfDirectors[i].directorID=(long) rs.GetSqlDecimal(4);
								
								
							
						}
					}
					rs.Close(); 
				}
				// In the branch where no filing was found, this closes the reader left open by the
				// existence check. Closing a reader that is already closed has no effect.
				rs.Close();
			}
			catch(Exception e)
			{
				// A failure leaves whatever was filled so far in place. Callers see the problem
				// only through errorCode and errorDescription, because nothing is rethrown.
				cf.errorCode=100;
				cf.errorDescription=e.Message;
			}
			finally
			{
				Conn.Close();
			}
			return cf;
		}
		/// <summary>
		/// InitializeComponent attaches the button and Load handlers before base.OnInit runs, so
		/// they are in place before the Load and postback events fire.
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
			
			cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Besides its name, this field holds SELECT text in the click handlers and the decoded
		/// connection string in CreateXML.
		/// </summary>
		string  ConnectionString="";
		string strType="";
		/// <summary>
		/// Holds the decoded connection string from Page_Load. sendMailToMakerAndChecker and
		/// CreateXML use it to open their own connections.
		/// </summary>
		string Connection="";
		/// <summary>
		/// Set from the Filingid query-string value in Page_Load and in both click handlers.
		/// CreateXML's first query reads this field rather than its own parameter.
		/// </summary>
		int intFilingid=0;
		/// <summary>
		/// Set on the first load only. The approve path uses scrip_ID instead.
		/// </summary>
		long scripId = 0;
		protected System.Web.UI.WebControls.Button cmdApprove;
		private SqlConnection Conn ;
		private SqlCommand cmd;
		private SqlDataReader rs;
		private SqlDataReader dr;
		private SqlTransaction trans;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.DataGrid dgCompanyFactsheet;
		/// <summary>
		/// Set by cmdApprove_Click from the filing row and read by createXMLFile to build the file
		/// name, so the approve handler must set it before CreateXML runs.
		/// </summary>
		long scrip_ID = 0;
		public string strFileName;
		public string dtDate;
		public string dtFileDate;
		public bool boolIsLiveServer;
		/// <summary>
		/// Filled only on the first GET. Postbacks get a new, empty table.
		/// </summary>
		DataTable dtTable = new DataTable("CompanyFactsheet");

		

		/// <summary>
		/// Approval steps, in order: set the flags and comment and read the scrip ID inside one
		/// transaction, commit, generate the XML file, move it to ApprovedFiles, then store its
		/// file name. A failure after the commit leaves the approval committed, and the remaining
		/// steps after the failure point are skipped.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			strType="approved";
			scrip_ID = 0;
			intFilingid=Convert.ToInt32(Request.QueryString["Filingid"]);
			// The reviewer's comment is passed as the @comments parameter, while the filing ID, an
			// integer already parsed, is joined into the text.
			string strSql="update ZALVITRO_COMPANY_FACTSHEET_TEST set Approved_By_ZALVITRO=1,REJECTED_BY_ZALVITRO=0,ZALVITRO_COMMENTS =@comments where  FILING_ID="+intFilingid;
			try
			{
				Conn.Open();
				trans=Conn.BeginTransaction();
				cmd=new SqlCommand(strSql,Conn);
				cmd.Transaction =trans;
				cmd.Parameters.Add("@comments", SqlDbType.VarChar).Value = txtComment.Text;
				cmd.ExecuteNonQuery();
				ConnectionString="";
				ConnectionString="select scrip_id from zalvitro_company_factsheet_test where filing_id ="+intFilingid;
				cmd=new SqlCommand(ConnectionString,Conn);
				cmd.Transaction=trans;
				// The read runs inside the same transaction as the update, and its result fills
				// the scrip_ID field that createXMLFile uses for the file name.
				rs=cmd.ExecuteReader();
				if(rs.Read())
					scrip_ID=(long)rs.GetSqlDecimal(0);
				rs.Close();
				
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;

				// The connection must be closed before CreateXML, because CreateXML replaces Conn
				// with a new connection object and download opens that one.
				trans.Commit();
				Conn.Close();
				// Sets strFileName as a side effect. The move and the file-name update below both
				// use it.
				CreateXML(intFilingid,scrip_ID);

				lblmsg.Text="";
				MessageBox.Show("Company Factsheet Added.File Created Successfully");

				// If createXMLFile threw, these lines are never reached because the catch below
				// takes over. If moveXML fails, it only writes the error, and the file name is
				// still stored.
				string fromPath = @"c:\XMLFiles\"+strFileName;
				string toPath = @"c:\XMLFiles\ApprovedFiles\"+strFileName;
				moveXML(fromPath,toPath);

				// This opens the connection that CreateXML created, not the one used for the
				// transaction.
				Conn.Open();
				string strSql2=@"update ZALVITRO_COMPANY_FACTSHEET_TEST set XML_FILE_NAME = @fileName  where FILING_ID="+intFilingid;
				SqlCommand fileNameCommand = new SqlCommand(strSql2 ,Conn);
				fileNameCommand.Parameters.Add("@fileName", SqlDbType.VarChar).Value = strFileName;
				fileNameCommand.ExecuteNonQuery();

				 fileNameCommand.Dispose();
				Conn.Close();

			}
			catch(Exception cErr)
			{
				MessageBox.Show(cErr.Message);
			}

			finally{
				Conn.Close();
			}
		}
		/// <summary>
		/// Rejection sets the flags and reads the scrip ID in a transaction, sends the mails and
		/// commits last. The mails therefore go out before the commit, and any exception rolls back
		/// the flag change.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			strType="rejected";
			long scripid = 0;

			intFilingid=Convert.ToInt32(Request.QueryString["Filingid"]);
			// No comment is stored on rejection. The reviewer's text appears only in the mails
			// built by sendMail.
			string strSql="update ZALVITRO_COMPANY_FACTSHEET_TEST set Approved_By_ZALVITRO=0 , REJECTED_BY_ZALVITRO=1 where  FILING_ID="+intFilingid;
			try
			{	 
				Conn.Open();
				trans=Conn.BeginTransaction();
				SqlCommand cmdC = new SqlCommand(strSql,Conn);
				cmdC.Transaction =trans;
				cmdC.ExecuteNonQuery();
				ConnectionString="";
				ConnectionString="select scrip_id from zalvitro_company_factsheet_TEST where filing_id ="+intFilingid;
				cmdC=new SqlCommand(ConnectionString,Conn);
				cmdC.Transaction=trans;
				rs=cmdC.ExecuteReader();
				if(rs.Read())
					scripid=(long)rs.GetSqlDecimal(0);
				rs.Close();
				
				cmdApprove.Enabled=false;
				cmdReject.Enabled=false;

				// The admin mail uses strType, set to "rejected" above, and the company name from
				// errLabel.
				SendMailAdmin();
				// Status 0 selects the rejection text in sendMail. Any status other than 1 gives
				// the rejection wording.
				sendMailToMakerAndChecker(0,scripid);
			
				MessageBox.Show("Company Factsheet Has Been Rejected");
				trans.Commit();

			}
			catch(Exception cErr)
			{
				MessageBox.Show(cErr.Message);
				// Rolls back the flag update if anything in the try block fails, including a
				// failure while sending the mails.
				trans.Rollback();
			}

			finally{
				Conn.Close();
			}
		}

		/// <summary>
		/// Sends one mail to each active user tied to the scrip. It uses its own connection from
		/// Connection, outside the rejection transaction, and the local Conn and cmd hide the
		/// fields of the same names.
		/// </summary>
		public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
		{
						
			SqlConnection Conn=new SqlConnection(Connection);
			string strSQL = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID="+scrip_ID;

			SqlCommand cmd = new SqlCommand (strSQL,Conn);
			Conn.Open();
			SqlDataReader drMailList=null;
			drMailList = cmd.ExecuteReader();
			// sendMail reports its own failures and does not throw, so one failed address does not
			// stop the rest of the list.
			while(drMailList.Read())
			{
				string strName=drMailList["NAME"].ToString();
				string strEmailID=drMailList["EMAIL_ID"].ToString();
				sendMail(strName, strEmailID, intStatus);
			}

		}
		/// <summary>
		/// Builds an HTML mail with the recipient's name HTML-encoded. Status 1 gives the
		/// verification text. Any other value gives the rejection text, which includes the
		/// reviewer's comment, encoded.
		/// </summary>
		public void sendMail(string strUserName, string strEmailID, int intStatus )
		{
			string strName = HttpUtility.HtmlEncode(strUserName);
			string strSub, strMessage;
			if(intStatus==1) 
			{
				strMessage="Dear "+ strName +",<br><br>";
				strMessage+="The company factsheet filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				strMessage+="Regards<br>";
				strMessage+="Admin<br><br>";
				strSub="CorpFiling Admin - Verification of Company Factsheet";
			}
			else
			{
				strMessage="Dear "+ strName +",<br><br>";
				strMessage+="The company factsheet filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				strMessage+="Reason for rejection :"+HttpUtility.HtmlEncode(txtComment.Text.Replace("'","''"))+"<br>";
				strMessage+="Regards<br>";
				strMessage+="Admin<br><br>";
				strSub="CorpFilinf Admin - Rejection of Company Factsheet";

			}

			
			try 
			{

				MailMessage msg =new MailMessage();

				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];

				msg.From="corpfilingadmin@corpfiling.example";
				msg.To= strEmailID;
				msg.Subject =strSub;
				msg.Body= strMessage;



				msg.Priority=MailPriority.High;
				msg.BodyFormat=MailFormat.Html;
				SmtpMail.Send(msg); 
			}
			catch (Exception err1)
			{

				// Send errors are written into the page response instead of being rethrown.
				Response.Write (err1.Message);

			}
		}
		
		/// <summary>
		/// Sends a notice to the address stored in session under zalvitroEmailID. The body holds
		/// strType, the company name from errLabel.Text, which is already encoded, and the server's
		/// current date and time.
		/// </summary>
		public void SendMailAdmin()
		{

			string To=Session["zalvitroEmailID"].ToString();
			string subject="CorpFiling Admin - Approve Filing.";
			string mailBody="";
			mailBody+="Dear Admin ,<br>"; 
			mailBody+="Following Company Factsheet has been "+strType+"  for display on Exchange site.<br>";
			mailBody+="The details are as follows.<br><br>";
			mailBody+="Company Name : "+ errLabel.Text+"<br>";
			mailBody+="Date : "+ System.DateTime.Now+"<br><br>";
			mailBody+=" Regards<br>";
			mailBody+=" Admin<br>";
			SendMail(To,subject,mailBody);
		}

		/// <summary>
		/// Returns 1 after a successful send and 0 on failure. On failure it also writes the
		/// exception's stack trace into the response.
		/// </summary>
		public int SendMail(string to, string subject, string body)
		{
			try
			{

				MailMessage msg =new MailMessage();
				SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				msg.From="corpfilingadmin@corpfiling.example";
				msg.To= to;
				msg.Subject =subject;
				msg.Body= body;
				msg.Priority=MailPriority.High;
				msg.BodyFormat=MailFormat.Html;
				SmtpMail.Send(msg); 
				return 1;
			}
			catch(Exception e)
			{

				Response.Write("Exception Occured while sending mails : " + e.StackTrace); 
				return 0;
			}
		}

		/// <summary>
		/// Looks up the scrip code and symbol for the filing, stamps the current time into dtDate
		/// and dtFileDate, reloads the factsheet through download on a new Conn, and writes the XML
		/// through createXMLFile. The item fields are read by fixed array position, so CFItemList
		/// must hold at least 84 entries in ITEM_ID order. A shorter list throws an exception,
		/// which reaches the approve handler's catch.
		/// </summary>
		public void CreateXML(int Filingid,long scripid)
		{
			//Get the scrip Code
            long scripCode = 0;
            string nsesymbol = "";
            string strbsecode = "";
            SqlConnection Conn1 = new SqlConnection(Connection);
            Conn1.Open();
            // Joins the user, company and factsheet tables on the intFilingid field, which the
            // approve handler has set to the same value as the Filingid parameter.
            string strSql1 = "select b.Zalvitro_Scrip_Code,b.NSE_SYMBOL from Zalvitro_User_Master as a ,Zalvitro_Company_Master as b,Zalvitro_company_factsheet_Test as c where a.User_ID = c.User_ID and b.scrip_ID = c.scrip_ID and c.filing_id = '" + intFilingid + "' ";
            SqlCommand cmd1 = new SqlCommand(strSql1, Conn1);
            SqlDataReader dr1 = cmd1.ExecuteReader();
            try
            {
                if (dr1.Read())
                {
                    if (!dr1.IsDBNull(0))
                        strbsecode = dr1.GetString(0);
                    if (!dr1.IsDBNull(1))
                        nsesymbol = dr1.GetString(1);
                }
            }
            catch (Exception exp1)
            {
                lblmsg.Text = exp1.Message;
            }
            dr1.Close();
            Conn1.Close();

            // If the code is empty or not numeric, TryParse leaves scripCode at 0. The XML uses
            // the raw text strbsecode instead.
            long.TryParse(strbsecode, out scripCode); 

			Company_Factsheet cf = new Company_Factsheet();
			DateTime today;
			today = DateTime.Now;
			int d = today.Day;
			int m = today.Month;
			int y = today.Year;
			int hour = today.Hour;
			int minute = today.Minute;
			int second = today.Second;

			// Each part is padded to two digits. For example, day 5 and minute 7 become "05" and
			// "07".
			string sd = today.Day.ToString();
			if(d <= 9)
				sd = "0"+sd;
			string sm = today.Month.ToString();
			if(m <= 9)
				sm = "0"+sm;
			string sy = today.Year.ToString();

			string shr = today.Hour.ToString();
			if(hour <= 9)
				shr = "0"+shr;

			string smin = today.Minute.ToString();
			if(minute <= 9)
				smin = "0"+smin;

			string ssec = today.Second.ToString();
			if(second <= 9)
				ssec = "0"+ssec;
			
			// Gives the display form dd-MM-yyyy HH:mm:ss for the SystemDatetime element.
			this.dtDate = sd+"-"+sm+"-"+sy+" "+shr+":"+smin+":"+ssec;
			// Gives ddMMyyHHmm for the file name, keeping the last two digits of the four-digit
			// year. Day 5, month 3, hour 9 and minute 7 give "0503", the year digits, then "0907".
			// Two approvals of the same scrip within one minute get the same name.
			this.dtFileDate = sd+sm+sy.Substring(2,2)+shr+smin;
			// Decodes the connection string again and replaces Conn, because download opens Conn
			// and the approve handler has already closed the previous one.
			byte[] b=System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(b);
			Conn = new SqlConnection(ConnectionString);


			cf = download(Filingid); 
			string xmlString = "";
			// Every Item_id attribute is written as the item ID with spaces around it inside
			// single quotes. For ItemID 5 this gives Item_id =  '  5  ' and an attribute value of
			// "  5  ".
			string pre = " ' ";
			//Code to Create the XML File
			xmlString+= "<?xml version='1.0' encoding='utf-8' ?> ";
			xmlString+="<FactSheet>";
			xmlString+="<Identifiers>";
			// Position 0 is treated as the company identification number. Its value is wrapped in
			// CDATA so that markup characters in it are not parsed.
			xmlString+=" <CompanyIdentificationNumber Item_id = "+pre+" "+(cf.CFItemList[0]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[0]).ItemValue+"]]>";
			xmlString+="</CompanyIdentificationNumber> ";
			xmlString +=" <ScripCode>"+strbsecode+"</ScripCode> ";
			xmlString +="<NSESymbol>"+System.Security.SecurityElement.Escape(nsesymbol)+"</NSESymbol>";
			xmlString+=" <CompanyName> ";
			xmlString+="<![CDATA["+cf.scripName+"]]>";
			xmlString +="</CompanyName> ";
			xmlString +="<SystemDatetime>" + dtDate + "</SystemDatetime>";
			xmlString +="<FileStatus>N</FileStatus>";
			xmlString +=" </Identifiers>";
			xmlString +=" <Particulars> ";
			// Positions 1 to 14 make up the registered address: one heading item followed by
			// thirteen value items.
			xmlString+=" <RegistredAddressOfTheCompany Item_id = "+pre+" "+(cf.CFItemList[1]).ItemID+" "+pre+">";
			xmlString+=" <AddressLine1 Item_id = "+pre+" "+(cf.CFItemList[2]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[2]).ItemValue+"]]>";
			xmlString+="</AddressLine1> ";
			
			xmlString+=" <AddressLine2 Item_id = "+pre+" "+(cf.CFItemList[3]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[3]).ItemValue+"]]>";
			xmlString+="</AddressLine2> ";
			
			
			xmlString +="<AddressLine3 Item_id = "+pre+" "+(cf.CFItemList[4]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[4]).ItemValue+"]]>";
			xmlString +="</AddressLine3> ";
			
			
			xmlString+=" <City Item_id = "+pre+" "+(cf.CFItemList[5]).ItemID+" "+pre+"> ";
			xmlString +="<![CDATA["+(cf.CFItemList[5]).ItemValue+"]]>";
			xmlString +="</City> ";
			
			xmlString+=" <State Item_id = "+pre+" "+(cf.CFItemList[6]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[6]).ItemValue+"]]>";
			xmlString +="</State> ";

			xmlString+=" <PinNo Item_id = "+pre+" "+(cf.CFItemList[7]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[7]).ItemValue+"]]>";
			xmlString +="</PinNo> ";
			
			xmlString+=" <TelephoneNo1 Item_id = "+pre+" "+(cf.CFItemList[8]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[8]).ItemValue+"]]>";
			xmlString +="</TelephoneNo1> ";
			
			
			xmlString+=" <TelephoneNo2 Item_id = "+pre+" "+(cf.CFItemList[9]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[9]).ItemValue+"]]>";
			xmlString +="</TelephoneNo2> ";
			
			
			xmlString +=" <TelephoneNo3 Item_id = "+pre+" "+(cf.CFItemList[10]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[10]).ItemValue+"]]>";
			xmlString +="</TelephoneNo3> ";
			
			xmlString +=" <FaxNo1 Item_id = "+pre+" "+(cf.CFItemList[11]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[11]).ItemValue+"]]>";
			xmlString +="</FaxNo1> ";
			
			
			xmlString +=" <FaxNo2 Item_id = "+pre+" "+(cf.CFItemList[12]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[12]).ItemValue+"]]>";
			xmlString +="</FaxNo2> ";

			
			xmlString+=" <FaxNo3 Item_id = "+pre+" "+(cf.CFItemList[13]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[13]).ItemValue+"]]>";
			xmlString +="</FaxNo3> ";
			
			xmlString+=" <STDCode Item_id = "+pre+" "+(cf.CFItemList[14]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[14]).ItemValue+"]]>";
			xmlString +="</STDCode> ";
			xmlString +=" </RegistredAddressOfTheCompany> ";

			// Positions 15 to 28 repeat the same layout for the correspondence address.
			xmlString+=" <CorrespondenceAddressOfTheCompany Item_id = "+pre+" "+(cf.CFItemList[15]).ItemID+" "+pre+"> ";
			xmlString+=" <AddressLine1 Item_id = "+pre+" "+(cf.CFItemList[16]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[16]).ItemValue+"]]>";
			xmlString+="</AddressLine1> ";
			
			xmlString+=" <AddressLine2 Item_id = "+pre+" "+(cf.CFItemList[17]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[17]).ItemValue+"]]>";
			xmlString+="</AddressLine2> ";
			
			
			xmlString +="<AddressLine3 Item_id = "+pre+" "+(cf.CFItemList[18]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[18]).ItemValue+"]]>";
			xmlString +="</AddressLine3> ";
			
			
			xmlString+=" <City Item_id = "+pre+" "+(cf.CFItemList[19]).ItemID+" "+pre+"> ";
			xmlString +="<![CDATA["+(cf.CFItemList[19]).ItemValue+"]]>";
			xmlString +="</City> ";
			
			xmlString+=" <State Item_id = "+pre+" "+(cf.CFItemList[20]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[20]).ItemValue+"]]>";
			xmlString +="</State> ";

			xmlString+=" <PinNo Item_id = "+pre+" "+(cf.CFItemList[21]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[21]).ItemValue+"]]>";
			xmlString +="</PinNo> ";
			
			xmlString+=" <TelephoneNo1 Item_id = "+pre+" "+(cf.CFItemList[22]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[22]).ItemValue+"]]>";
			xmlString +="</TelephoneNo1> ";
			
			
			xmlString+=" <TelephoneNo2 Item_id = "+pre+" "+(cf.CFItemList[23]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[23]).ItemValue+"]]>";
			xmlString +="</TelephoneNo2> ";
			
			
			xmlString +=" <TelephoneNo3 Item_id = "+pre+" "+(cf.CFItemList[24]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[24]).ItemValue+"]]>";
			xmlString +="</TelephoneNo3> ";
			
			xmlString +=" <FaxNo1 Item_id = "+pre+" "+(cf.CFItemList[25]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[25]).ItemValue+"]]>";
			xmlString +="</FaxNo1> ";
			
			
			xmlString +=" <FaxNo2 Item_id = "+pre+" "+(cf.CFItemList[26]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[26]).ItemValue+"]]>";
			xmlString +="</FaxNo2> ";

			
			xmlString+=" <FaxNo3 Item_id = "+pre+" "+(cf.CFItemList[27]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[27]).ItemValue+"]]>";
			xmlString +="</FaxNo3> ";
			
			xmlString+=" <STDCode Item_id = "+pre+" "+(cf.CFItemList[28]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[28]).ItemValue+"]]>";
			xmlString +="</STDCode> ";
			xmlString +=" </CorrespondenceAddressOfTheCompany> ";
						
			// Positions 29 to 34 cover the chairman block and positions 35 to 40 the
			// managing-director block, each a heading item followed by five values.
			xmlString+="<DetailsOfChairman Item_id = "+pre+" "+(cf.CFItemList[29]).ItemID+" "+pre+"> ";
			xmlString+="<ChairmanName Item_id = "+pre+" "+(cf.CFItemList[30]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[30]).ItemValue+"]]>";
			xmlString+="</ChairmanName> ";
			
			xmlString+="<ChairmanTelephoneNo Item_id = "+pre+" "+(cf.CFItemList[31]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[31]).ItemValue+"]]>";
			xmlString+="</ChairmanTelephoneNo> ";
			
			xmlString+="<ChairmanMobileNo Item_id = "+pre+" "+(cf.CFItemList[32]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[32]).ItemValue+"]]>";
			xmlString+="</ChairmanMobileNo> ";
			
			xmlString+="<ChairmanFaxNo Item_id = "+pre+" "+(cf.CFItemList[33]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[33]).ItemValue+"]]>";
			xmlString+="</ChairmanFaxNo> ";

			xmlString+="<ChairmanEMailID Item_id = "+pre+" "+(cf.CFItemList[34]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[34]).ItemValue+"]]>";
			xmlString+="</ChairmanEMailID> ";
			xmlString+="</DetailsOfChairman> ";

			xmlString+="<DetailsOfManagingDirector Item_id = "+pre+" "+(cf.CFItemList[35]).ItemID+" "+pre+"> ";
			
			xmlString+="<ManagingDirectorName Item_id = "+pre+" "+(cf.CFItemList[36]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[36]).ItemValue+"]]>";
			xmlString+="</ManagingDirectorName> ";
			
			xmlString+="<ManagingDirectorTelephoneNo Item_id = "+pre+" "+(cf.CFItemList[37]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[37]).ItemValue+"]]>";
			xmlString+="</ManagingDirectorTelephoneNo> ";
			
			xmlString+="<ManagingDirectorMobileNo Item_id = "+pre+" "+(cf.CFItemList[38]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[38]).ItemValue+"]]>";
			xmlString+="</ManagingDirectorMobileNo> ";
			
			xmlString+="<ManagingDirectorFaxNo Item_id = "+pre+" "+(cf.CFItemList[39]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[39]).ItemValue+"]]>";
			xmlString+="</ManagingDirectorFaxNo> ";

			xmlString+="<ManagingDirectorEMailID Item_id = "+pre+" "+(cf.CFItemList[40]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[40]).ItemValue+"]]>";
			xmlString+="</ManagingDirectorEMailID> ";
			xmlString+="</DetailsOfManagingDirector> ";

			// Position 41 is the director heading. Positions 42 to 44 supply only the Item_id
			// attributes for each Director's Name, Category and DIN, while the values come from
			// listOfDirectors.
			xmlString+="<DetailsOfDirectors Item_id = "+pre+" "+(cf.CFItemList[41]).ItemID+" "+pre+">";
			
			// Writes one Director element per entry. In the no-director case the single
			// placeholder produces one Director element with empty CDATA.
			for(int i=0;i<cf.listOfDirectors.Length;i++)
			{
				xmlString+="<Director>";
				xmlString+="<Name Item_id = "+pre+" "+(cf.CFItemList[42]).ItemID+" "+pre+">";
				xmlString+="<![CDATA["+(cf.listOfDirectors[i]).directorName+"]]>";
				xmlString+="</Name>";
				xmlString+="<Category Item_id = "+pre+" "+(cf.CFItemList[43]).ItemID+" "+pre+">";
				xmlString+="<![CDATA["+(cf.listOfDirectors[i]).directorCategory+"]]>";
				xmlString+="</Category>";
				xmlString+="<DIN Item_id = "+pre+" "+(cf.CFItemList[44]).ItemID+" "+pre+">";
				xmlString+="<![CDATA["+(cf.listOfDirectors[i]).DIN+"]]>";
				xmlString+="</DIN>";			
				xmlString+="</Director>";
			}
			xmlString +="</DetailsOfDirectors>";
			// Positions 45 to 53 form the company secretary block. The value at position 53 is
			// written as plain text without CDATA.
			xmlString+=" <DetailsOfCompanySecretary Item_id = "+pre+" "+(cf.CFItemList[45]).ItemID+" "+pre+">";
			xmlString+=" <CompanySecretaryName Item_id = "+pre+" "+(cf.CFItemList[46]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[46]).ItemValue+"]]>";
			xmlString +="</CompanySecretaryName >" ;

			xmlString +=" <CompanySecretaryTelephoneNo1 Item_id = "+pre+" "+(cf.CFItemList[47]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[47]).ItemValue+"]]>";
			xmlString +="</CompanySecretaryTelephoneNo1>";
			
			xmlString +=" <CompanySecretaryTelephoneNo2 Item_id = "+pre+" "+(cf.CFItemList[48]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[48]).ItemValue+"]]>";
			xmlString +="</CompanySecretaryTelephoneNo2>";
			
			xmlString+="<CompanySecretaryTelephoneNo3 Item_id = "+pre+" "+(cf.CFItemList[49]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[49]).ItemValue+"]]>";
			xmlString +="</CompanySecretaryTelephoneNo3 >";
			
			xmlString+="<CompanySecretaryMobileNo Item_id = "+pre+" "+(cf.CFItemList[50]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[50]).ItemValue+"]]>";
			xmlString+="</CompanySecretaryMobileNo>";
			
			xmlString+="<CompanySecretaryFaxNo Item_id = "+pre+" "+(cf.CFItemList[51]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[51]).ItemValue+"]]>";
			xmlString+="</CompanySecretaryFaxNo>";

			xmlString+="<CompanySecretaryEMailID Item_id = "+pre+" "+(cf.CFItemList[52]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[52]).ItemValue+"]]>";
			xmlString +="</CompanySecretaryEMailID >";
			
			xmlString+="<IsComplianceOfficer Item_id = "+pre+" "+(cf.CFItemList[53]).ItemID+" "+pre+">"+(cf.CFItemList[53]).ItemValue+"</IsComplianceOfficer>";
			xmlString +="</DetailsOfCompanySecretary>";

			xmlString+=" <DetailsOfComplianceOfficer Item_id = "+pre+" "+(cf.CFItemList[54]).ItemID+" "+pre+"> ";
			xmlString+=" <ComplianceOfficerName Item_id = "+pre+" "+(cf.CFItemList[55]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[55]).ItemValue+"]]>";
			xmlString +="</ComplianceOfficerName >" ;

			xmlString +=" <ComplianceOfficerTelephoneNo1 Item_id = "+pre+" "+(cf.CFItemList[56]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[56]).ItemValue+"]]>";
			xmlString +="</ComplianceOfficerTelephoneNo1>" ;
			
			xmlString +=" <ComplianceOfficerTelephoneNo2 Item_id = "+pre+" "+(cf.CFItemList[57]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[57]).ItemValue+"]]>";
			xmlString +="</ComplianceOfficerTelephoneNo2>" ;
			
			xmlString+="<ComplianceOfficerTelephoneNo3 Item_id = "+pre+" "+(cf.CFItemList[58]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[58]).ItemValue+"]]>";
			xmlString +="</ComplianceOfficerTelephoneNo3>";
			
			xmlString+="<ComplianceOfficerMobileNo Item_id = "+pre+" "+(cf.CFItemList[59]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[59]).ItemValue+"]]>";
			xmlString+="</ComplianceOfficerMobileNo>";
			
			xmlString+="<CompanySecretaryFaxNo Item_id = "+pre+" "+(cf.CFItemList[60]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[60]).ItemValue+"]]>";
			xmlString+="</CompanySecretaryFaxNo>";

			xmlString+="<ComplianceOfficerEMailID Item_id = "+pre+" "+(cf.CFItemList[61]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[61]).ItemValue+"]]>";
			xmlString +="</ComplianceOfficerEMailID>";
			xmlString +="</DetailsOfComplianceOfficer>";

			xmlString+=" <RegistrarAndTransferAgentDetails Item_id = "+pre+" "+(cf.CFItemList[62]).ItemID+" "+pre+"> ";
			xmlString+=" <RegistrarAndTransferAgentName Item_id = "+pre+" "+(cf.CFItemList[63]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[63]).ItemValue+"]]>";
			xmlString +="</RegistrarAndTransferAgentName>" ;
			
			xmlString +=" <RegistrarAndTransferAgentAddressLine1 Item_id = "+pre+" "+(cf.CFItemList[64]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[64]).ItemValue+"]]>";
			xmlString +="</RegistrarAndTransferAgentAddressLine1>" ;
			
			xmlString +=" <RegistrarAndTransferAgentAddressLine2 Item_id = "+pre+" "+(cf.CFItemList[65]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[65]).ItemValue+"]]>";
			xmlString +="</RegistrarAndTransferAgentAddressLine2>" ;
			
			xmlString+="<RegistrarAndTransferAgentCity Item_id = "+pre+" "+(cf.CFItemList[66]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[66]).ItemValue+"]]>";
			xmlString +="</RegistrarAndTransferAgentCity>";
			
			xmlString+="<RegistrarAndTransferAgentState Item_id = "+pre+" "+(cf.CFItemList[67]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[67]).ItemValue+"]]>";
			xmlString+="</RegistrarAndTransferAgentState>";
			
			xmlString+="<RegistrarAndTransferAgentTelephoneNo Item_id = "+pre+" "+(cf.CFItemList[68]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[68]).ItemValue+"]]>";
			xmlString+="</RegistrarAndTransferAgentTelephoneNo>";
			
			xmlString+="<RegistrarAndTransferAgentFaxNo Item_id = "+pre+" "+(cf.CFItemList[69]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[69]).ItemValue+"]]>";
			xmlString +="</RegistrarAndTransferAgentFaxNo>";
			xmlString +="</RegistrarAndTransferAgentDetails>";

			xmlString+=" <DetailsOfCommonAgency Item_id = "+pre+" "+(cf.CFItemList[70]).ItemID+" "+pre+"> ";
			xmlString+=" <CommonAgencyAppointed Item_id = "+pre+" "+(cf.CFItemList[71]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[71]).ItemValue+"]]>";
			xmlString +="</CommonAgencyAppointed>" ;
			
			xmlString +=" <CommonAgencyName Item_id = "+pre+" "+(cf.CFItemList[72]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[72]).ItemValue+"]]>";
			xmlString +="</CommonAgencyName>";
			
			xmlString +=" <CommonAgencyAddressLine1 Item_id = "+pre+" "+(cf.CFItemList[73]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[73]).ItemValue+"]]>";
			xmlString +="</CommonAgencyAddressLine1>";
			
			xmlString+="<CommonAgencyAddressLine2 Item_id = "+pre+" "+(cf.CFItemList[74]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[74]).ItemValue+"]]>";
			xmlString +="</CommonAgencyAddressLine2>" ;
			
			xmlString+="<CommonAgencyCity Item_id = "+pre+" "+(cf.CFItemList[75]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[75]).ItemValue+"]]>";
			xmlString +="</CommonAgencyCity>";
			
			xmlString+="<CommonAgencyState Item_id = "+pre+" "+(cf.CFItemList[76]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[76]).ItemValue+"]]>";
			xmlString+="</CommonAgencyState>";
			
			xmlString+="<CommonAgencyTelephoneNo Item_id = "+pre+" "+(cf.CFItemList[77]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[77]).ItemValue+"]]>";
			xmlString+="</CommonAgencyTelephoneNo>";
			
			xmlString+="<CommonAgencyFaxNo Item_id = "+pre+" "+(cf.CFItemList[78]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[78]).ItemValue+"]]>";
			xmlString+="</CommonAgencyFaxNo>";
			xmlString+="</DetailsOfCommonAgency>";
			
			xmlString+="<ISINNo Item_id = "+pre+" "+(cf.CFItemList[79]).ItemID+" "+pre+">";
			xmlString+="<![CDATA["+(cf.CFItemList[79]).ItemValue+"]]>";
			xmlString +="</ISINNo>";

			xmlString+="<DetailsOfAccountingYear Item_id = "+pre+" "+(cf.CFItemList[80]).ItemID+" "+pre+">";
			xmlString+="<StartOfFinancialYear Item_id = "+pre+" "+(cf.CFItemList[81]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[81]).ItemValue+"]]>";
			xmlString +="</StartOfFinancialYear> ";
			
			xmlString+="<EndOfFinancialYear Item_id = "+pre+" "+(cf.CFItemList[82]).ItemID+" "+pre+"> ";
			xmlString+="<![CDATA["+(cf.CFItemList[82]).ItemValue+"]]>";
			xmlString +="</EndOfFinancialYear> ";
			xmlString +="</DetailsOfAccountingYear>";

			
			// Position 83 is the last one read, which is why at least 84 items are needed. Its
			// value is written as plain text without CDATA.
			xmlString+="<DesignatedEMailAddressAsPerClause47C Item_id = "+pre+" "+(cf.CFItemList[83]).ItemID+" "+pre+">"+(cf.CFItemList[83]).ItemValue+"</DesignatedEMailAddressAsPerClause47C>";
			
			xmlString +="</Particulars>";
			xmlString +="</FactSheet>";
			
			// createXMLFile builds the file name from the scrip_ID field and dtFileDate, so both
			// must be set before this call.
			createXMLFile(xmlString);
		}

		/// <summary>
		/// Replaces every occurrence of "True" with "Yes" and "False" with "No", including
		/// occurrences inside longer words. For example, "True" becomes "Yes".
		/// </summary>
		public string xmlReplaceWithYESNO(string myStr)
		{
			myStr=myStr.Replace("True","Yes");
			myStr=myStr.Replace("False","No");
			return myStr;
		}

		public void createXMLFile(string xmlString)
		{
			// Scrip IDs below 500000 are shifted by 400000 and mark boolIsLiveServer false. For
			// example, 12345 gives Cfs_412345_ followed by dtFileDate and ".xml". IDs of 500000 or
			// more are used unchanged and mark it true.
			if(scrip_ID<500000)
			{
				this.strFileName="Cfs_" + (scrip_ID+400000)+"_"+ dtFileDate+".xml";
				boolIsLiveServer=false;
			}
			else
			{
				this.strFileName="Cfs_" + scrip_ID+"_"+ dtFileDate+".xml";
				boolIsLiveServer=true;
			}

			StreamWriter sw;
			try
			{
				// Writes into c:\XMLFiles, creating or overwriting the file. StreamWriter's
				// default encoding is UTF-8, which matches the declaration in the XML text, and
				// WriteLine adds a trailing line break.
				sw= new StreamWriter(@"c:\XMLFiles\"+strFileName);
				sw.WriteLine(xmlString);
				sw.Close();
				MessageBox.Show("Company Factsheet Approved. File Created Successfully");
			}
			catch(Exception exp)
			{
				// Shows the full exception on the page and rethrows it, so the approve handler
				// skips the move and the file-name update.
				lblmsg.Text=exp.ToString();
				throw;
			}
 
		}

		/// <summary>
		/// Moves the generated file from path to path2, first deleting any file already at path2,
		/// because File.Move fails when the destination exists. Errors are written to the response
		/// and not rethrown, so the caller carries on.
		/// </summary>
		public void moveXML(string path,string path2)
		{
			try 
			{

				if (!File.Exists(path)) 
				{
					// Nothing was written: publish no empty file in its place.
					throw new FileNotFoundException("XML file not created: " + path);
				}

				// A file with the same name already in ApprovedFiles is replaced by the new one.
				if (File.Exists(path2))
					File.Delete(path2);
				File.Move(path, path2);
			}
			catch (Exception e)
			{
				// Only the message is written here. The file-name update in the approve handler
				// still runs after this.
				Response.Write(e.Message);
			}
	    
		}    
	}
}
