/*
 * Shows one submitted result filing to a logged-in reviewer, who then approves or rejects it. On
 * each request Page_Load checks a rotating cookie token against the session. getPrevFiling then
 * loads the filing, its result records, its segment records and their entity values through a
 * chain of queries, and Page_Load lays these out as a grid with one column per record.
 * getPrevFiling also sets page fields (scrip code, symbol, scrip id, segment name) that later
 * handlers read, so the click handlers depend on Page_Load running first in the same request.
 * Approving updates the filing row, writes an XML export of the same data, moves it to an approved
 * folder and stores its name; rejecting flags the filing for refiling and sends mails.
 */
namespace EvroTra.ApproveList
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Page class whose state is rebuilt on every request: the fields below are filled by Page_Load
	/// and getPrevFiling and read later in the same request by the click handlers, CreateXML and
	/// the mail methods.
	/// </summary>
	public class dummyFiling : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label errLabel;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox notesRes;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox notesSeg;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label filingPlace;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label filingFor;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label designation;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label filingDate;
		private long intFilingid;
		/// <summary>
		/// Timestamp part of the XML file name, set by CreateXML before createXMLFile reads it.
		/// </summary>
		private string dtFileDate;
		/// <summary>
		/// Segment id from the filing master row, set by getPrevFiling and written as the
		/// SegmentName attribute when the filing names a segment.
		/// </summary>
		private decimal seg_id;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Label lblmsg;
		/// <summary>
		/// Name of the XML export, set by createXMLFile; it stays null when no file was named, and
		/// cmdApprove_Click then stores an empty string in the database.
		/// </summary>
		public string strFileName;
		/// <summary>
		/// Created in Page_Load, opened by whichever click handler runs, and disposed by that
		/// handler when it is done.
		/// </summary>
		private SqlConnection Conn;
		/// <summary>
		/// Holds the incoming token cookie first, then the freshly issued one.
		/// </summary>
		protected HttpCookie cookie;

		/// <summary>
		/// Static, so one value is held for all instances of this page in the application; the
		/// click handlers set it just before the admin mail text reads it.
		/// </summary>
		public static string strType="";
		/// <summary>
		/// Also static; Page_Load stores the company name here and SendMailAdmin puts it in the
		/// mail.
		/// </summary>
		public static string strcompName="";
		/// <summary>
		/// Plain connection string, decoded from the Base64 app setting by Page_Load, getPrevFiling
		/// and getQtrCode before use.
		/// </summary>
		private string ConnectionString="";
		/// <summary>
		/// Numeric scrip code from the company row; it becomes ScripCode in the XML and picks the
		/// file name prefix in createXMLFile.
		/// </summary>
		private long lngScripId=0;
		/// <summary>
		/// Scrip id of the filing user; it is spliced into the per-company table names
		/// zalvitro_&lt;id&gt; and zalvitro_&lt;id&gt;_segment, and it selects the users that
		/// sendMailToMakerAndChecker mails.
		/// </summary>
		private long scripID=0;
		private string Nse_symbol="";
		private long Zalvitro_Scrip_Code=0;
		private long filingID=0;
		/// <summary>
		/// Result of getQtrCode; it keeps its earlier value when no matching quarter row exists.
		/// </summary>
		private double qtrCode=0;
		private int reGroupStatus=0;
		/// <summary>
		/// Empty unless the filing master row names a segment. Empty means segment breakup rows are
		/// shown and exported; non-empty means only the name is shown.
		/// </summary>
		private string Segment_name="";

		private bool boolIsLiveServer=false;
		
		/// <summary>
		/// Grid source built by Page_Load: the first column holds row labels and each remaining
		/// column holds one result record.
		/// </summary>
		private System.Data.DataTable dtTable = new System.Data.DataTable("ViewFilingDet");

		// get file previewable filing details from db
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//filing mechanism
			if (Session["evroTraID"]==null)
			{
				// Response.Redirect with one argument ends the response by aborting the request,
				// so nothing below runs for a caller without an evroTraID session value.
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				// Token check: the MD5 of the session's salt, as uppercase hex, must equal the
				// testvalue cookie issued by the previous response.
				string saltValue=Session["saltvalue"].ToString();

				// Create a new instance of the object and initialise it
				CryptoSysAPI.Md5  md5 = CryptoSysAPI.Md5.Instance() ;
				md5.Init() ;

				md5.AddData(saltValue) ;
					
				string strvalue=md5.HexDigest().ToUpper();
				cookie=Request.Cookies["testvalue"];

				string strcookievalue=cookie.Value;
							
				// A mismatch ends the session and sends the user back to the login page.
				if (!strvalue.Equals(strcookievalue))
				{
					Session.Abandon();
					HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// On a match the salt is rotated: a new random salt goes into the session and
					// its uppercase MD5 hex goes into a new testvalue cookie. The next request
					// must carry this response's cookie, and a cookie from any older response
					// fails the check.
					GeneratingSaltlb.generatingsalt saltGenerator=new GeneratingSaltlb.generatingsalt();
					string newSalt=saltGenerator.returnrandomstring();
								
					Session["saltvalue"]=newSalt;

					// Create a new instance of the object and initialise it
					CryptoSysAPI.Md5  md=  CryptoSysAPI.Md5.Instance() ;
					md.Init() ;

					md.AddData(newSalt) ;
					
					string hashedNewSalt=md.HexDigest().ToUpper();
							
					cookie=new HttpCookie("testvalue");
					cookie.Value=hashedNewSalt;

					Response.Cookies.Add(cookie);
					//end of filing mech
				}
			}
		
			// The app setting stores the connection string Base64-encoded; it is decoded here as
			// ASCII text.
			string strEncrypt=System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			Byte[] b64_bytes=Convert.FromBase64String(strEncrypt);
			ConnectionString=System.Text.Encoding.ASCII.GetString(b64_bytes);
		
			Conn= new SqlConnection(ConnectionString);
			intFilingid = System.Convert.ToInt32(Request.QueryString["Filingid"]);
			
			// The filing id used by everything below is the first query-string value, taken by
			// position rather than by key; a value that is not a number makes Convert throw.
			filingID = System.Convert.ToInt64(Request.QueryString[0].ToString());
			Filing_Details ret_val = new Filing_Details();
			// Besides the returned details, getPrevFiling sets seg_id, Segment_name, lngScripId,
			// Nse_symbol and scripID on this page.
			ret_val = getPrevFiling(filingID);
			
				// Any non-zero errorCode (109 when the filing row is missing, 1000 after an
				// exception) skips the grid and shows the description instead.
				if(ret_val.errorCode==0)
				
				{
					errLabel.Text = HttpUtility.HtmlEncode(ret_val.cmpDet.companyName);
					// Saved for SendMailAdmin, which runs later in a reject postback.
					strcompName = ret_val.cmpDet.companyName;
					long recAr = ret_val.recDet.Length;
					long segAr = ret_val.segDet.Length;
					// Entity counts come from the first record and the first segment record only.
					// Both arrays hold at least one element. A record with fewer entities (one
					// filed without any holds a single placeholder) shows blank cells past its end.
					long entAr = ret_val.recDet[0].entyDet.Length;
					long entsegAr = ret_val.segDet[0].entyDet.Length;
					
					// The table gets recAr + 1 columns: a label column named "&nbsp;" (a blank
					// header; Mono's data binding refuses a blank column name), then "Period 1"
					// to "Period n". Three records give &nbsp;, Period 1, Period 2, Period 3.
					for(int i=0;i<=recAr;i++)
					{
						if(i==0)
						{
							System.Data.DataColumn dtcol = new System.Data.DataColumn("&nbsp;");
							dtTable.Columns.Add(dtcol);
						}
						else
						{
							System.Data.DataColumn dtcol = new System.Data.DataColumn("Period "+i);
							dtTable.Columns.Add(dtcol);
						}
		
					}
		
					// Created ahead of the other header rows but added last, so Currency stays the
					// seventh row.
					System.Data.DataRow dtrow7 = dtTable.NewRow();
		
					#region adding results status,type.period and currency row
					System.Data.DataRow dtrow1 = dtTable.NewRow();
					System.Data.DataRow dtrow2 = dtTable.NewRow();
					System.Data.DataRow dtrow3 = dtTable.NewRow();
					System.Data.DataRow dtrow4 = dtTable.NewRow();
					System.Data.DataRow dtrow5 = dtTable.NewRow();
					System.Data.DataRow dtrow6 = dtTable.NewRow();
					// Label cells carry bold and italic markup, while the data cells beside them
					// are HtmlEncoded.
					dtrow1[0]="<b><i>Result Status</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow1[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].resultStatus);
					dtTable.Rows.Add(dtrow1);
		
					dtrow2[0]="<b><i>Result Type</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow2[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].record_result_type);
					dtTable.Rows.Add(dtrow2);
		
					dtrow3[0]="<b><i>Date From</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow3[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].dateFrom);
					dtTable.Rows.Add(dtrow3);
		
					dtrow4[0]="<b><i>Date To</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow4[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].dateTo);
					dtTable.Rows.Add(dtrow4);
		
					// periodAsOn is a number, so it goes into the cell without encoding.
					dtrow5[0]="<b><i>Period</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow5[i+1] = ret_val.recDet[i].periodAsOn;
					dtTable.Rows.Add(dtrow5);
		
					dtrow6[0]="<b><i>Units</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow6[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].units);
					dtTable.Rows.Add(dtrow6);
		
					dtrow7[0]="<b><i>Currency</i></b>";
					for(int i=0;i<recAr;i++)
						dtrow7[i+1] = HttpUtility.HtmlEncode(ret_val.recDet[i].currdesc);
					dtTable.Rows.Add(dtrow7);
					#endregion
		
					#region adding blank row
					// Blank and heading rows put an empty string in every column so the grid
					// renders a full row.
					System.Data.DataRow dtrownull = dtTable.NewRow();
					for(int i=0;i<=recAr;i++)
						dtrownull[i]="";	
					dtTable.Rows.Add(dtrownull);
					#endregion
		
					#region adding particulars row
					System.Data.DataRow particular_row=dtTable.NewRow();
					particular_row[0]="<b><font color=Red>Particulars</font></b>";
					for(int i=1;i<=recAr;i++)
						particular_row[i]="";
					dtTable.Rows.Add(particular_row);
		
					System.Data.DataRow blank_row=dtTable.NewRow();
					for(int i=0;i<=recAr;i++)
						blank_row[i]="";
					dtTable.Rows.Add(blank_row);
					#endregion
		
					#region adding standalone,consolidated data
					int count=0;
					#region standalone data
					// One grid row per entity index of the first record. Column j+1 takes entity i
					// of record j, indexed through count, which advances with j.
					for(int i=0;i<entAr;i++)
					{
						System.Data.DataRow dtrow_entity = dtTable.NewRow();
						dtrow_entity[0]=HttpUtility.HtmlEncode(ret_val.recDet[0].entyDet[i].entityName);
		
						count=0;
						#region entity loop
						for(int j=0;j<recAr;j++)
						{
							// The Length check comes first so a shorter record is never indexed
							// past its array. Missing cells and NULL values both show a single
							// space, and present values are rounded to two places, so 3.14159
							// shows as 3.14.
							if(i>=ret_val.recDet[count].entyDet.Length || ret_val.recDet[count].entyDet[i].isNull==true)
								dtrow_entity[j+1]=" ";
							else
								dtrow_entity[j+1]=Math.Round(ret_val.recDet[count].entyDet[i].entityValue,2);
							count++;
						}
						#endregion
		
						dtTable.Rows.Add(dtrow_entity);
					}
					#endregion
					
					#region blank row
					// Two blank rows separate the standalone block from the segment block.
					System.Data.DataRow dtrowblank = dtTable.NewRow();
					for(int i=0;i<=recAr;i++)
						dtrowblank[i]="";
					dtTable.Rows.Add(dtrowblank);
					#endregion
		
					#region blank row
					System.Data.DataRow dtrowblank2 = dtTable.NewRow();
					for(int i=0;i<=recAr;i++)
						dtrowblank2[i]="";
					dtTable.Rows.Add(dtrowblank2);
					#endregion
					
					#region segements
					// With no segment name on the filing master, the segment records are laid out
					// the same way as the result records; otherwise only the name is shown.
					if(Segment_name.Equals(""))
					{
		
						#region adding segments row
						System.Data.DataRow segment_row=dtTable.NewRow();
						segment_row[0]="<b><font color=Red>Segment Breakup</font></b>";
						for(int i=1;i<=recAr;i++)
							segment_row[i]="";
						dtTable.Rows.Add(segment_row);
						#endregion
						
						#region segment result
						// Segment rows follow the first segment record's entity list and fill one
						// column per segment record.
						for(int i=0;i<entsegAr;i++)
						{
							System.Data.DataRow dtrow_segentity = dtTable.NewRow();
							dtrow_segentity[0]=HttpUtility.HtmlEncode(ret_val.segDet[0].entyDet[i].entityName);
			
							count=0;
							#region sege,ment
							for(int j=0;j<segAr;j++)
							{
								if(i>=ret_val.segDet[count].entyDet.Length || ret_val.segDet[count].entyDet[i].isNull==true)
									dtrow_segentity[j+1]=" ";
								else
									dtrow_segentity[j+1]=Math.Round(ret_val.segDet[count].entyDet[i].entityValue,2);
								count++;
							}
							#endregion
			
							dtTable.Rows.Add(dtrow_segentity);
						}
						#endregion
					}
					else
					{
						#region segment name
						System.Data.DataRow dtrow_seg = dtTable.NewRow();
						// Only the label in front is markup; the segment name itself is encoded.
						dtrow_seg[0] = "<b><font color=Red>Report Segment Name:</font></b>   " + HttpUtility.HtmlEncode(Segment_name);
						dtTable.Rows.Add(dtrow_seg);
						#endregion
					}
					#endregion
					#endregion
		
					// Binding happens once, after every row is in the table.
					DataGrid1.DataSource=dtTable;
					DataGrid1.DataBind();
		
					notesRes.Text=ret_val.notes;
					notesSeg.Text=ret_val.seg_notes;
					filingDate.Text=HttpUtility.HtmlEncode(ret_val.dateOfFiling);
					filingFor.Text=HttpUtility.HtmlEncode(ret_val.for1);
					filingPlace.Text=HttpUtility.HtmlEncode(ret_val.place);
					designation.Text=HttpUtility.HtmlEncode(ret_val.designation);
				}
				else
					errLabel.Text = ret_val.errorDescription;
		}
		
		/// <summary>
		/// Loads one filing with all its records and entity values, using one connection and many
		/// sequential queries. It returns errorCode 0 on success, 109 when no filing master row
		/// matches, and 1000 with the exception's stack trace and message when anything throws.
		/// Besides the return value it sets the page fields seg_id, Segment_name, lngScripId,
		/// Nse_symbol, scripID and ConnectionString.
		/// </summary>
		public Filing_Details getPrevFiling(long filingID)
		{
			Filing_Details filing_det = new Filing_Details();
			Error_Details error_det = new Error_Details();
			SqlConnection myConnection;
			SqlCommand myCommand;
			SqlDataReader myReader;
			SqlDataReader myReader1;
			SqlDataReader myReader2;
			SqlDataReader myReader3;
			string sqlStr;
			string sqlStr2;
			string notes="";
			int rowCount=0;
			int entCount=0;
			int i;
			int j;
			
			string strEncrypt=System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			Byte[] b64_bytes=Convert.FromBase64String(strEncrypt);
			ConnectionString=System.Text.Encoding.ASCII.GetString(b64_bytes);
			myConnection = new SqlConnection(ConnectionString);

			try{
				myConnection.Open();
		
				//Retrieving the details of previous filing
				sqlStr = "select FILING_ID,REGROUP,DATE_OF_FILING,FILING_FOR,PLACE_OF_FILING,DESIGNATION,SEGMENT_ID,SEGMENT_NAME,Filingtype,Reasonbyissuer from ZALVITRO_FILING_MASTER where filing_id="+filingID;
				// Every reader below is closed before the next command runs, because a
				// SqlConnection without multiple active result sets allows only one open reader at
				// a time.
				myCommand = new SqlCommand(sqlStr, myConnection);
				myReader = myCommand.ExecuteReader();
			
				if(myReader.Read())
				{
					filing_det.filingID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
					filing_det.reGroup=myReader.GetBoolean(1);
					if(!myReader.IsDBNull(2))
					{
						if(!myReader.IsDBNull(2))
						{
							filing_det.dateOfFiling=myReader.GetSqlString(2).ToString();
						}
						else
							filing_det.dateOfFiling="";
					}
					if(!myReader.IsDBNull(3))
						filing_det.for1=myReader.GetString(3);
					if(!myReader.IsDBNull(4))
						filing_det.place=myReader.GetString(4);
					if(!myReader.IsDBNull(5))
						filing_det.designation=myReader.GetString(5);
					if(!myReader.IsDBNull(6))
						seg_id = Convert.ToDecimal(myReader["Segment_id"].ToString());
					if(!myReader.IsDBNull(7))
						Segment_name = myReader.GetString(7);
					// Filingtype becomes resType. CreateXML treats 0 as a plain filing and any
					// other value as one carrying the issuer's reason.
					if(!myReader.IsDBNull(8))
						filing_det.resType = Convert.ToInt64(myReader.GetDecimal(8));
					if(!myReader.IsDBNull(9))
						filing_det.reason = myReader.GetString(9);
					myReader.Close();
		
					//retrieving scrip code,nse_symbol.
					long scripCode=0;
					string CompName="";
					// Company data is reached through the user who made the filing: the filing
					// master gives user_id, the user master gives scrip_id, and the company master
					// gives the code, symbol and name.
					sqlStr = "select b.ZALVITRO_SCRIP_CODE,b.NSE_SYMBOL,scrip_name,a.scrip_id from zalvitro_user_master a,zalvitro_company_master b where a.scrip_id=b.scrip_id and a.user_id=(select user_id from zalvitro_filing_master where filing_id='"+filing_det.filingID+"')";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					if(myReader.Read())
					{
						if(!myReader.IsDBNull(0))
						{
							// The scrip code column is read as a string and parsed to long.
							scripCode = Convert.ToInt64(myReader.GetString(0));
							lngScripId = scripCode;
						}
						if(!myReader.IsDBNull(1))
							Nse_symbol = myReader.GetString(1);
						if(!myReader.IsDBNull(2))
							CompName = myReader.GetString(2);
						// scrip_id names the per-company value tables queried further down.
						scripID = (long) myReader.GetSqlDecimal(3);
		
						filing_det.cmpDet.companyName = CompName;
					}
					myReader.Close();
		
					//Retrieving result notes if any
					sqlStr = "select FILING_ID,NOTES_1 from zalvitro_notes where filing_id='"+filing_det.filingID+"'";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					if(myReader.Read())
						if(!myReader.IsDBNull(1))
							notes = myReader.GetString(1);
					filing_det.notes = notes;
					myReader.Close();
		
					//count record master and knowing the number of result column
					sqlStr = "select count(record_id) from zalvitro_filing_record_master where filing_id='"+filing_det.filingID+"'";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					if(myReader.Read())
						rowCount = myReader.GetInt32(0);
					myReader.Close();
		
					//Retrieving the record id of records in filing
					sqlStr = "select record_id from zalvitro_filing_record_master where filing_id='"+filing_det.filingID+"'";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					i=0;
					if(rowCount!=0)
					{
						filing_det.recDet=new Record_Details[rowCount];
						while(myReader.Read())
						{
							filing_det.recDet[i]=new Record_Details();
							filing_det.recDet[i].recID = Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
							i++;
						}
					}
					else
					{
						filing_det.recDet[0].errorCode = 301;
						filing_det.recDet[0].errorDescription = "No record items found.";
						filing_det.recDet[0].entyDet[0].isNull = true;
					}
					myReader.Close();
		
		
					//Retrieving record details for a particular filing
					for(i=0;i<rowCount;i++)
					{
						// DATE_FROM and DATE_TO are formatted with SQL Server style 106 (day,
						// abbreviated month and year separated by spaces), and the spaces are then
						// replaced by hyphens. CreateXML later parses these strings back with
						// Convert.ToDateTime.
						sqlStr2 = "select RECORD_ID,RESULT_TYPE_ID,PERIOD, Replace(CONVERT(VARCHAR, DATE_FROM , 106) , ' ' , '-') As DATE_FROM ,"+	
							      "Replace(CONVERT(VARCHAR, DATE_TO , 106) , ' ' , '-') As  DATE_TO , CURRENCY_ID,UNITS_ID,RESULT_STAT_ID,COMMENTS,RECORD_RANK from zalvitro_record_master where record_id='"+filing_det.recDet[i].recID+"'";
						myCommand = new SqlCommand(sqlStr2, myConnection);
						myReader = myCommand.ExecuteReader();
						if(myReader.Read())
						{
							if(!myReader.IsDBNull(8))
								filing_det.recDet[i].comments=myReader.GetString(8);
							if(!myReader.IsDBNull(5))
								filing_det.recDet[i].currencyID=Convert.ToInt64(myReader.GetSqlDecimal(5).Value);
							if(!myReader.IsDBNull(3))
								filing_det.recDet[i].dateFrom = myReader.GetString(3);
							if(!myReader.IsDBNull(4))
								filing_det.recDet[i].dateTo = myReader.GetString(4);
							if(!myReader.IsDBNull(2))
								filing_det.recDet[i].periodAsOn=Convert.ToInt64(myReader.GetSqlDecimal(2).Value);
							if(!myReader.IsDBNull(0))
								filing_det.recDet[i].recID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
							if(!myReader.IsDBNull(1))
								filing_det.recDet[i].recordResultID=Convert.ToInt64(myReader.GetSqlDecimal(1).Value);
							if(!myReader.IsDBNull(9))
								filing_det.recDet[i].recRank=Convert.ToInt64(myReader.GetSqlDecimal(9).Value);
							if(!myReader.IsDBNull(7))
								filing_det.recDet[i].resultStatusID=Convert.ToInt64(myReader.GetSqlDecimal(7).Value);
							if(!myReader.IsDBNull(6))
								filing_det.recDet[i].unitsID=Convert.ToInt64(myReader.GetSqlDecimal(6).Value);
						}
						myReader.Close();
		
						//Mapping result type
						sqlStr = "select result_type_desc,Result_type_id from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '"+filing_det.recDet[i].recordResultID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader1 = myCommand.ExecuteReader();
						if(myReader1.Read())
						{
							if(!myReader1.IsDBNull(0))
								filing_det.recDet[i].record_result_type = myReader1.GetString(0);
							if(!myReader1.IsDBNull(1))
								filing_det.recDet[i].recordResultID = Convert.ToInt64(myReader1.GetDecimal(1));
						}
						myReader1.Close();
		
						//Mapping result status
						sqlStr = "select result_stat_desc,Result_Stat_Id from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='"+filing_det.recDet[i].resultStatusID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader2 = myCommand.ExecuteReader();
						if(myReader2.Read())
						{
							if(!myReader2.IsDBNull(0))
								filing_det.recDet[i].resultStatus = myReader2.GetString(0);
							if(!myReader2.IsDBNull(1))
								filing_det.recDet[i].resultStatusID = Convert.ToInt64(myReader2.GetDecimal(1));
						}
						myReader2.Close();
		
						//Mapping units
						sqlStr = "select units_desc,units_id from ZALVITRO_UNITS_MASTER where units_id='"+filing_det.recDet[i].unitsID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader3 = myCommand.ExecuteReader();
						if(myReader3.Read())
						{
							filing_det.recDet[i].units = myReader3.GetString(0);
							filing_det.recDet[i].unitsID = Convert.ToInt64(myReader3.GetDecimal(1));
						}
						myReader3.Close();
		
						//Mapping currency
						sqlStr = "select currency_desc,currency_id from ZALVITRO_CURRENCY_MASTER where currency_id='"+filing_det.recDet[i].currencyID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader3 = myCommand.ExecuteReader();
						if(myReader3.Read())
						{
							filing_det.recDet[i].currdesc = myReader3.GetString(0);
							filing_det.recDet[i].currencyID = Convert.ToInt64(myReader3.GetDecimal(1));
						}
						myReader3.Close();
		
						//count result master and knowing the number of entity in each record
						sqlStr = "select count(entity_id) from zalvitro_"+scripID+" where record_id='"+filing_det.recDet[i].recID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader = myCommand.ExecuteReader();
						if(myReader.Read())
							entCount = myReader.GetInt32(0);
						myReader.Close();
		
						//Retrieving the entity id and value of each record id
						sqlStr = "select ENTITY_ID,ENTITY_VALUE,RECORD_ID,COMMENTS from zalvitro_"+scripID+" where record_id='"+filing_det.recDet[i].recID+"' order by entity_id";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader = myCommand.ExecuteReader();
						j=0;
						if(entCount!=0)
						{
							filing_det.recDet[i].entyDet = new Entity_Details[entCount];
							while(myReader.Read())
							{
								filing_det.recDet[i].entyDet[j] = new Entity_Details();
								filing_det.recDet[i].entyDet[j].entityID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
								// A NULL value is kept as isNull rather than as 0, so the grid and
								// the XML can show it blank.
								if(myReader.IsDBNull(1))
									filing_det.recDet[i].entyDet[j].isNull = true;
								else
									filing_det.recDet[i].entyDet[j].entityValue = myReader.GetDouble(1);
								if(!myReader.IsDBNull(3))
									filing_det.recDet[i].entyDet[j].entityValueComments=myReader.GetString(3);
								j++;
							}
						}
						else
						{
							// With no entity rows, a single placeholder with error 201 and isNull
							// set stands in, so entyDet[0] exists for the callers that read it.
							filing_det.recDet[i].entyDet = new Entity_Details[1];
							filing_det.recDet[i].entyDet[0] = new Entity_Details();
							filing_det.recDet[i].entyDet[0].errorCode = 201;
							filing_det.recDet[i].entyDet[0].errorDescription = "No Entity items found.";
							filing_det.recDet[i].entyDet[0].isNull = true;
						}
						myReader.Close();
		
		
						//Retrieving Entity name
						for(j=0;j<entCount;j++)
						{
							sqlStr2 = "select ENTITY_NAME,ENTITY_RANK,COMMENTS,XBRL_TAG from zalvitro_entity_master where entity_id='"+filing_det.recDet[i].entyDet[j].entityID+"'";
							myCommand = new SqlCommand(sqlStr2, myConnection);
							myReader = myCommand.ExecuteReader();
							if(myReader.Read())
							{
								filing_det.recDet[i].entyDet[j].entityName = myReader.GetString(0);
								filing_det.recDet[i].entyDet[j].XBRLtag = myReader.GetString(3);
								if(!myReader.IsDBNull(1))
									filing_det.recDet[i].entyDet[j].entityRank=Convert.ToInt64(myReader.GetSqlDecimal(1).Value);
								if(!myReader.IsDBNull(2))
									filing_det.recDet[i].entyDet[j].entityComments = myReader.GetString(2);
							}
							myReader.Close();
						}	
					}
		
					//Retrieving segment notes if any
					notes = "";
					sqlStr = "select FILING_ID,NOTES_1 from zalvitro_segment_notes where filing_id='"+filing_det.filingID+"'";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					if(myReader.Read())
						if(!myReader.IsDBNull(1))
							notes = myReader.GetString(1);
					filing_det.seg_notes = notes;
					myReader.Close();
		
					//count segment record master and knowing the number of result column
					sqlStr = "select count(record_seg_id) from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='"+filing_det.filingID+"'";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					if(myReader.Read())
						rowCount = myReader.GetInt32(0);
					myReader.Close();
		
					//Retrieving the  record id's of segment records
					sqlStr = "select record_seg_id from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='"+filing_det.filingID+"' order by record_seg_id";
					myCommand = new SqlCommand(sqlStr, myConnection);
					myReader = myCommand.ExecuteReader();
					j=0;
					if(rowCount!=0)
					{
						filing_det.segDet=new Record_Details[rowCount];
						while(myReader.Read())
						{
							filing_det.segDet[j]=new Record_Details();
							if(!myReader.IsDBNull(0))
								filing_det.segDet[j].recID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
							j++;
						}
					}
					else
					{
						filing_det.segDet[0].errorCode = 302;
						filing_det.segDet[0].errorDescription = "No segment records found.";
						filing_det.segDet[0].entyDet[0].isNull = true;
					}
					myReader.Close();
		
					//Retrieving the segment records
					for(i=0;i<rowCount;i++)
					{
						sqlStr2 = "select  RECORD_SEG_ID,RESULT_TYPE_SEG_ID,PERIOD_SEG , Replace(CONVERT(VARCHAR, DATE_FROM_SEG , 106) , ' ' , '-') As DATE_FROM_SEG ,"+	
							      "Replace(CONVERT(VARCHAR, DATE_TO_SEG , 106) , ' ' , '-') As DATE_TO_SEG , CURRENCY_ID_SEG,UNITS_ID_SEG,RESULT_STAT_ID_SEG,COMMENTS_SEG,RECORD_SEG_RANK from zalvitro_segment_rec_master where record_seg_id='"+filing_det.segDet[i].recID+"'";
						myCommand = new SqlCommand(sqlStr2, myConnection);
						myReader = myCommand.ExecuteReader();
						if(myReader.Read())
						{
							if(!myReader.IsDBNull(8))
								filing_det.segDet[i].comments=myReader.GetString(8);
							if(!myReader.IsDBNull(5))
								filing_det.segDet[i].currencyID=Convert.ToInt64(myReader.GetSqlDecimal(5).Value);
							if(!myReader.IsDBNull(3))
								filing_det.segDet[i].dateFrom=myReader.GetString(3);
							if(!myReader.IsDBNull(4))
								filing_det.segDet[i].dateTo=myReader.GetString(4);
							if(!myReader.IsDBNull(2))
								filing_det.segDet[i].periodAsOn=Convert.ToInt64(myReader.GetSqlDecimal(2).Value);
							if(!myReader.IsDBNull(0))
								filing_det.segDet[i].recID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
							if(!myReader.IsDBNull(1))
								filing_det.segDet[i].recordResultID=Convert.ToInt64(myReader.GetSqlDecimal(1).Value);
							if(!myReader.IsDBNull(9))
								filing_det.segDet[i].recRank=Convert.ToInt64(myReader.GetSqlDecimal(9).Value);
							if(!myReader.IsDBNull(7))
								filing_det.segDet[i].resultStatusID=Convert.ToInt64(myReader.GetSqlDecimal(7).Value);
							if(!myReader.IsDBNull(6))
								filing_det.segDet[i].unitsID=Convert.ToInt64(myReader.GetSqlDecimal(6).Value);
						}
						myReader.Close();
		
						//Mapping result type
						sqlStr = "select result_type_desc from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '"+filing_det.segDet[i].recordResultID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader1 = myCommand.ExecuteReader();
						if(myReader1.Read())
							if(!myReader1.IsDBNull(0))
								filing_det.segDet[i].record_result_type = myReader1.GetString(0);
						myReader1.Close();
		
						//Mapping result status
						sqlStr = "select result_stat_desc from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='"+filing_det.segDet[i].resultStatusID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader2 = myCommand.ExecuteReader();
						if(myReader2.Read())
							if(!myReader2.IsDBNull(0))
								filing_det.segDet[i].resultStatus = myReader2.GetString(0);
						myReader2.Close();
		
						//Mapping units
						sqlStr = "select units_desc from ZALVITRO_UNITS_MASTER where units_id='"+filing_det.segDet[i].unitsID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader3 = myCommand.ExecuteReader();
						if(myReader3.Read())
							filing_det.segDet[i].units = myReader3.GetString(0);
						myReader3.Close();
		
						//Mapping currency
						sqlStr = "select currency_desc from ZALVITRO_CURRENCY_MASTER where currency_id='"+filing_det.segDet[i].currencyID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader3 = myCommand.ExecuteReader();
						if(myReader3.Read())
							filing_det.segDet[i].currdesc = myReader3.GetString(0);
						myReader3.Close();
		
						//count segment result master and knowing the number of entity in each record
						sqlStr = "select count(segment_entity_id) from zalvitro_"+scripID+"_segment where record_seg_id='"+filing_det.segDet[i].recID+"'";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader = myCommand.ExecuteReader();
						if(myReader.Read())
							entCount = myReader.GetInt32(0);
						myReader.Close();
		
						//Retrieving the entity id and value of each record id
						sqlStr = "select SEGMENT_ENTITY_ID,SEGMENT_ENTITY_VALUE,COMMENTS from zalvitro_"+scripID+"_segment where record_seg_id='"+filing_det.segDet[i].recID+"'order by segment_entity_id";
						myCommand = new SqlCommand(sqlStr, myConnection);
						myReader = myCommand.ExecuteReader();
						j=0;
						if(entCount!=0)
						{
							filing_det.segDet[i].entyDet = new Entity_Details[entCount];
							while(myReader.Read())
							{
								filing_det.segDet[i].entyDet[j] = new Entity_Details();
								filing_det.segDet[i].entyDet[j].entityID=Convert.ToInt64(myReader.GetSqlDecimal(0).Value);
								if(myReader.IsDBNull(1))
									filing_det.segDet[i].entyDet[j].isNull = true;
								else
									filing_det.segDet[i].entyDet[j].entityValue = myReader.GetDouble(1);
								if(!myReader.IsDBNull(2))
									filing_det.segDet[i].entyDet[j].entityValueComments=myReader.GetString(2);
								j++;
							}
						}
						else
						{
							// Placeholder as for result records, here with error 202.
							filing_det.segDet[i].entyDet = new Entity_Details[1];
							filing_det.segDet[i].entyDet[0] = new Entity_Details();
							filing_det.segDet[i].entyDet[0].errorCode = 202;
							filing_det.segDet[i].entyDet[0].errorDescription = "No segment entity items found.";
							filing_det.segDet[i].entyDet[0].isNull = true;
						}
						myReader.Close();
		
		
						//Retrieving entity name
						for(j=0;j<entCount;j++)
						{
							sqlStr2 = "select SEGMENT_ENTITY_DESC,COMMENTS,SEGMENT_ENTITY_RANK from zalvitro_segment_master where segment_entity_id='"+filing_det.segDet[i].entyDet[j].entityID+"'";
							myCommand = new SqlCommand(sqlStr2, myConnection);
							myReader = myCommand.ExecuteReader();
							if(myReader.Read())
							{
								if(!myReader.IsDBNull(1))
									filing_det.segDet[i].entyDet[j].entityComments= myReader.GetString(1);
								if(!myReader.IsDBNull(0))
									filing_det.segDet[i].entyDet[j].entityName = myReader.GetString(0);
								filing_det.segDet[i].entyDet[j].entityRank=Convert.ToInt64(myReader.GetSqlDecimal(2).Value);
							}
							myReader.Close();
						}
					}
		
					// Success is set only after both record sets have loaded without throwing.
					filing_det.errorCode=0;
					filing_det.errorDescription ="You have successfully fetched the Previous Filing.";
				}
				else
				{
					filing_det.errorCode=109;
					filing_det.errorDescription="No Previous Filing found.";
				}
			myConnection.Close();
			}
			catch(Exception ex)
			{
				// The description carries the stack trace and message, and Page_Load shows it in
				// errLabel.
				filing_det.errorCode=1000;
				filing_det.errorDescription ="In chkuser try-catch."+
					"An exception has occurred at the application level,"+
					"please click here for details" + ex.StackTrace + ";" + ex.Message;
			}		
			return filing_det;
		}

		/// <summary>
		/// Handlers are attached during Init, ahead of the Load event and the postback events they
		/// serve.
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
		/// Page_Load is attached to Load here, so on a postback it runs before a button's Click
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.notesRes.TextChanged += new System.EventHandler(this.notesRes_TextChanged);
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		

		/// <summary>
		/// Marks the filing approved with the reviewer's comment, builds the XML export, moves it
		/// to the approved folder and records its name. It relies on Page_Load having set filingID,
		/// Conn and the fields CreateXML reads, all in this same postback.
		/// </summary>
		private void cmdApprove_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objActivityLog = new logUtility.IcerslogUtility();
			objActivityLog.Activity(32);
			strType="approved";
			// The comment text is passed as a parameter; the filing id is a long concatenated into
			// the SQL.
			string sqlA = "update ZALVITRO_FILING_MASTER set Approved_By_ZALVITRO=1 , REJECTED_BY_ZALVITRO=0 , ZALVITRO_COMMENTS=@comments   where  FILING_ID="+filingID+"";
			Conn.Open();
			SqlCommand cmdA = new SqlCommand(sqlA, Conn);
			cmdA.Parameters.Add(new SqlParameter("@comments", txtComment.Text));
			cmdA.ExecuteNonQuery();
			cmdA.Dispose();

			//when filing is approved
			lblmsg.Text="Result has been approved successfully";
			// Both buttons are disabled once either action has run in this response.
			cmdApprove.Enabled=false;
			cmdReject.Enabled=false;
			
			//CreateXML Of Approved Filing
			CreateXML();
			string strPath="c:\\XMLFiles\\"+strFileName;
			string strPath1="c:\\XMLFiles\\ApprovedFiles\\"+strFileName;
			// File.Move needs the ApprovedFiles folder to exist; moveXML writes any failure to the
			// response.
			moveXML(strPath,strPath1);

			string sqlxml = "update ZALVITRO_FILING_MASTER set XML_FILE_NAME = @fileName   where  FILING_ID="+filingID+"";
			SqlCommand sqlCmdXML = new SqlCommand(sqlxml, Conn);
			// A null strFileName is stored as an empty string.
			sqlCmdXML.Parameters.Add(new SqlParameter("@fileName", strFileName == null ? "" : strFileName));
			sqlCmdXML.ExecuteNonQuery();
			sqlCmdXML.Dispose();
			// Conn is disposed here rather than just closed; it is not used again in the request.
			Conn.Dispose();
		}

		#region move XML
		/// <summary>
		/// Moves the written XML from path to path2, replacing any file already at path2. File.Move
		/// does not overwrite an existing destination, hence the delete first. Any exception,
		/// including the missing-source one thrown below, is written to the response as its message
		/// instead of being raised.
		/// </summary>
		public void moveXML(string path,string path2)
		{
            try
            {
                // If the source is missing (the file was not written), nothing is moved: no empty
                // file is published under the approved name.
                if (!System.IO.File.Exists(path))
                {
                    throw new System.IO.FileNotFoundException("XML file not created: " + path);
                }
                if (System.IO.File.Exists(path2))
                {
                    System.IO.File.Delete(path2);
                }
                System.IO.File.Move(path, path2);
            }
            catch (Exception ex_file)
            {
                Response.Write(ex_file.Message);
            }
        }
		#endregion
		
		
		#region Send Mail - Exchange admin exists
		/// <summary>
		/// Reads ConnectionString, which getPrevFiling decoded earlier in the request, so it must
		/// run after Page_Load. Status 1 selects the verification text and any other value selects
		/// the rejection text; cmdReject_Click passes 0.
		/// </summary>
		public void sendMailToMakerAndChecker(int intResultStatus)
		{
			// This mails every active user of the filing company (SCRIP_ID), one message each.
			string sqlconn="SELECT NAME,EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE  IS_ACTIVE=1 AND SCRIP_ID="+scripID;
			SqlConnection myconn = new SqlConnection(ConnectionString);
			SqlCommand mycmd = new SqlCommand(sqlconn,myconn);
			myconn.Open();
			SqlDataReader dr= mycmd.ExecuteReader();
			while (dr.Read())
			{
				string strUserName = dr["NAME"].ToString();
				string strEmailID = dr["EMAIL_ID"].ToString();

				// sendMail catches its own send errors, so one bad address does not stop the loop.
				sendMail(strUserName,strEmailID,intResultStatus);
			}
			dr.Close();
			myconn.Close();
		}
		/// <summary>
		/// Builds an HTML mail for one user and sends it through the SMTP server named in
		/// appSettings. Only the value 1 gives the verification text; every other value gives the
		/// rejection text, with the reviewer's comment as the reason.
		/// </summary>
		public void sendMail(string strUserName,string strEmailID,int intResultStatus)
		{
			string body;
			string subject;
			if(intResultStatus==1)
			{
				body = "Dear "+HttpUtility.HtmlEncode(strUserName)+",<br><br>";
				body = body + "The result filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				body = body + "Regards<br>";
				body = body + "Admin<br><br>";
				subject = "CorpFiling Admin - Verification of result";
			}
			else
			{
				body = "Dear "+HttpUtility.HtmlEncode(strUserName)+",<br><br>";
				body = body + "The result filed by you has been rejected by Exchange Administrator. <br>Please refile the same. <br>";
				// Single quotes in the comment are doubled before encoding, so it's is mailed as
				// it''s.
				body = body + "Reason for rejection :" +HttpUtility.HtmlEncode(txtComment.Text.Replace("'","''"))+"<br>";
				body = body + "Regards<br>";
				body = body + "Admin<br><br>";
				subject = "CorpFiling Admin - Rejection of result";
			}
		
			try
			{
				// SmtpServer is a static setting on SmtpMail, set again before each send.
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				System.Web.Mail.MailMessage msgMail = new System.Web.Mail.MailMessage();
				msgMail.From = "corpfilingadmin@filing-admin.example";
				msgMail.To = strEmailID;
				msgMail.Subject = subject;
				msgMail.Body = body;
				msgMail.Priority = System.Web.Mail.MailPriority.High;
				msgMail.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(msgMail);
			}
			catch (Exception ex)
			{
				// A failed send is reported in the page output, and the method returns normally.
				Response.Write(ex.Message);
			}
		}
		#endregion
		
		#region GetQtr code
		/// <summary>
		/// Looks up the quarter code whose begin and end dates equal the given strings, which are
		/// passed as parameters so the server converts them. The result is stored in qtrCode and
		/// returned; with no matching row or after an error the field keeps its earlier value.
		/// Errors are written to the response, and the connection is closed in finally either way.
		/// </summary>
		public double getQtrCode(string startDate,string endDate)
		{
			string commandText ="";
			string strEncrypt=System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
			Byte[] b64_bytes=Convert.FromBase64String(strEncrypt);
			ConnectionString=System.Text.Encoding.ASCII.GetString(b64_bytes);
			SqlConnection myConnection = new SqlConnection(ConnectionString);
			
			commandText = "select QtrCode from ZALVITRO_QTR_CODES where Date_bgn =@startDate and Date_end =@endDate";
			try
			{
				myConnection.Open();
				SqlCommand myCommand = new SqlCommand(commandText, myConnection);
				myCommand.Parameters.Add(new SqlParameter("@startDate", startDate == null ? "" : startDate));
				myCommand.Parameters.Add(new SqlParameter("@endDate", endDate == null ? "" : endDate));
				SqlDataReader myReader = myCommand.ExecuteReader();

				if(myReader.Read())
					qtrCode = myReader.GetSqlDouble(0).Value;
				myReader.Close();
			}
			catch(Exception e)
			{
				Response.Write(e.Message+e.StackTrace);
			}
			finally
			{
				myConnection.Close();
			}
			return qtrCode;
		}

		#endregion
		//===========================================================
		#region create XML
		public void CreateXML()
		{		
			//for xml
			long otherEntityID=0;
			// _quoterly wraps attribute values in single quotes with a space on each side, so an
			// id of 5 is written as Status_ID = ' 5 '.
			string _quoterly=" ' ";
			string notes = "";
			string resFilingType="";
			string convert_to_xml="";

			#region filing details
			// The filing is loaded again rather than reusing Page_Load's copy, which also
			// refreshes the page fields read below.
			Filing_Details filing_det = getPrevFiling(filingID);
			//filing type
			SqlConnection myConnection = new SqlConnection(ConnectionString);
			// resType is a number, so it is spliced straight into the filing type lookup.
			string sqlFilingType="select FilingTypeDesc from zalvitro_filing_type_master where FilingTypeId = "+filing_det.resType+" ";
			myConnection.Open();
			SqlCommand myCommand = new SqlCommand(sqlFilingType, myConnection);
			SqlDataReader myReader = myCommand.ExecuteReader();
			if(myReader.Read())
				resFilingType = myReader["FilingTypeDesc"].ToString();
			myReader.Close();
			myCommand.Dispose();
			myConnection.Close();
			#endregion
			string sqlrenamexml="";
		
			//mapping result date format. for file name creation date format.
			SqlConnection myconn = new SqlConnection(ConnectionString);
			SqlCommand mycmd ;
			SqlDataReader myReader2=null;
			myconn.Open();

			#region to create xml for approved filings
			//xml for approved filings.
			//dtFileDate
			String _Result_Date_Code;
			DateTime edited;
			// One reading of the clock feeds both the XML timestamp and the file name.
			edited = DateTime.Now;
			int intday = edited.Day;
			int intmonth = edited.Month;
			int intyear = edited.Year;
			int intHour = edited.Hour;
			int intMin = edited.Minute;
			int intSec = edited.Second;
			string strDay = edited.Day.ToString();
			// Parts below 10 get a leading zero, so a day of 5 becomes 05; the timestamp reads
			// dd-MM-yyyy HH:mm:ss.
			if(intday<=9)
				strDay = "0" + strDay;
			string strMonth = edited.Month.ToString();
			if (intmonth <=9)
				strMonth = "0" + strMonth;
			string strYear = edited.Year.ToString();
			string strHour = edited.Hour.ToString();
			if(intHour <=9)
				strHour = "0" + strHour;
			string strMin = edited.Minute.ToString();
			if(intMin <= 9)
				strMin = "0" + strMin;
			string strSec = edited.Second.ToString();
			if(intSec <= 9)
				strSec = "0" + strSec;
				_Result_Date_Code = strDay + "-" + strMonth + "-" + strYear + " " + 
					strHour + ":" + strMin + ":" + strSec;

			// File name part: two-digit day, month and year, then hour and minute, with no
			// separators and no seconds.
			dtFileDate=strDay+strMonth+strYear.Substring(2,2)+strHour+strMin;
			#endregion
		
			// On a load error nothing is exported: createXMLFile is not called and strFileName
			// keeps its value.
			if(filing_det.errorCode==0)
			{
				errLabel.Text = HttpUtility.HtmlEncode(filing_det.cmpDet.companyName);
				long recAr = filing_det.recDet.Length;
				long segAr = filing_det.segDet.Length;
				// As in Page_Load, entity counts come from the first record and the first segment
				// record.
				long entAr = filing_det.recDet[0].entyDet.Length;
				long entsegAr = filing_det.segDet[0].entyDet.Length;
		
				#region adding other details
				int counter=0;
				//Identifiers
				//scrip code //company name//entity rank
				convert_to_xml+="<?xml version='1.0' encoding='utf-8' ?> ";
				convert_to_xml+="<Results>";
				convert_to_xml+="<Identifiers>";
				convert_to_xml+=" <ScripCode>"+ lngScripId + "</ScripCode> ";
				convert_to_xml+="<NSESymbol>" + System.Security.SecurityElement.Escape(Nse_symbol) + "</NSESymbol>";
				convert_to_xml+=" <CompanyName> ";		      
				// Free text goes into CDATA, with escapeCDataContent splitting any ]]> in it;
				// short values elsewhere go through SecurityElement.Escape.
				convert_to_xml+="<![CDATA["+ escapeCDataContent(filing_det.cmpDet.companyName) + "]]>";
				convert_to_xml+="</CompanyName> ";
				// Type takes the status of the first record only.
				convert_to_xml+="<Type>"+ System.Security.SecurityElement.Escape(filing_det.recDet[0].resultStatus) + "</Type>";
				#endregion
		
				#region qtr code for finding tarrif
				ArrayList periodAsOn =new ArrayList();
				ArrayList startDate = new ArrayList();
				ArrayList endDate = new ArrayList();
				for(int i=0;i<recAr;i++)
				{
					// Only records whose period value is 3 feed the QtrCode lookup. Without such
					// a record no code is looked up and qtrCode keeps its value, 0 on a fresh page.
					if(filing_det.recDet[i].periodAsOn==3)
					{
						periodAsOn.Add(filing_det.recDet[i].periodAsOn);
						startDate.Add(filing_det.recDet[i].dateFrom);
						endDate.Add(filing_det.recDet[i].dateTo);
					}
				}
				string strTemp_stdate;
				string strTemp_enddate;
				if(startDate.Count>0)
				{
					// Starts with the first period-3 record and switches to any later one with a
					// strictly later start date, so the latest start wins and a tie keeps the
					// earlier record. Start dates A then B, with B after A, pick B and B's end
					// date.
					strTemp_stdate = startDate[0].ToString();
					strTemp_enddate = endDate[0].ToString();
					for(int i=1;i<startDate.Count;i++)
					{
						if(Convert.ToDateTime(strTemp_stdate)<Convert.ToDateTime(startDate[i].ToString()))
						{
							strTemp_stdate = startDate[i].ToString();
							strTemp_enddate = endDate[i].ToString();
						}
					}
					// The chosen date strings reach getQtrCode as getPrevFiling formatted them.
					qtrCode = getQtrCode(strTemp_stdate,strTemp_enddate);
				}
				#endregion
		
				#region reGrouping
				if(filing_det.reGroup)
					reGroupStatus = 1;
				else
					reGroupStatus = 0;
		
				// qtrCode is written in double's default string form.
				convert_to_xml+="<QtrCode>"+qtrCode+"</QtrCode>";
				//edited on 18-11-2005 to have logic of reason by issuer
				if(filing_det.resType==0)
				{
					//for normal resulton/off
					if(reGroupStatus==0)
						convert_to_xml+="<FilingType>'"+System.Security.SecurityElement.Escape(resFilingType)+"'</FilingType>";
					else
						convert_to_xml+="<FilingType>Regroup</FilingType>";
				}
				else
				{
					// A non-zero resType writes the issuer's reason as an attribute and the filing
					// type description as text. A zero resType writes the description in single
					// quotes, or Regroup when the filing is marked for regrouping.
					convert_to_xml+="<FilingType ReasonByIssuer = "+_quoterly+" "+System.Security.SecurityElement.Escape(filing_det.reason)+" "+_quoterly+" >"+System.Security.SecurityElement.Escape(resFilingType)+"</FilingType>";
				}
				
				#endregion
		
				convert_to_xml+="<SystemDatetime>"+_Result_Date_Code+"</SystemDatetime> ";
				
				if(!Segment_name.Equals(""))
				{
					// SegmentName appears only for a filing that names a segment, which is also
					// the case in which no segment rows are exported below.
					convert_to_xml+="<SegmentName Segment_ID = "+_quoterly+" "+seg_id+" "+_quoterly+" >"+System.Security.SecurityElement.Escape(Segment_name)+"</SegmentName>";
				}
		
				convert_to_xml+=" </Identifiers>";
		
				#region header
				convert_to_xml+="<Header>";
				
				//Unconsolidated
				convert_to_xml+="<PeriodStandalone>";
				try
				{
					// Records are split by result type, compared after lower-casing and trimming,
					// so Standalone and Consolidated records go to separate Period lists in record
					// order.
					for(int i=0;i<recAr;i++)
					{
						if(filing_det.recDet[i].record_result_type.ToLower().Trim().Equals("standalone"))
						{
							convert_to_xml+="<Period>";
							convert_to_xml+="<Status Status_ID = "+_quoterly+" "+ filing_det.recDet[i].resultStatusID + " "+_quoterly+" >" + System.Security.SecurityElement.Escape(filing_det.recDet[i].resultStatus)+"</Status>";
							convert_to_xml+="<Group Group_ID = "+_quoterly+" "+ filing_det.recDet[i].recordResultID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].record_result_type)+"</Group>";
							convert_to_xml+="<resultType>"+ filing_det.recDet[i].periodAsOn + "</resultType>";
							convert_to_xml+="<startDate>"+ System.Security.SecurityElement.Escape(filing_det.recDet[i].dateFrom) + "</startDate>";
							convert_to_xml+="<endDate>"+ System.Security.SecurityElement.Escape(filing_det.recDet[i].dateTo) + "</endDate>";
							convert_to_xml+="<currency Currency_ID = "+_quoterly+" "+ filing_det.recDet[i].currencyID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].currdesc)+"</currency>";
							convert_to_xml+="<measure Measure_ID = "+_quoterly+" "+ filing_det.recDet[i].unitsID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].units)+"</measure>";
							convert_to_xml+="<Comments>" + System.Security.SecurityElement.Escape(filing_det.recDet[i].comments) + "</Comments>";
							convert_to_xml+="</Period>";
						}
					}
				}
				catch(Exception ex_enity)
				{
					// An exception in a section is written to the response, and the closing tag
					// below is still appended.
					Response.Write("Exception Standalone :"+ex_enity.StackTrace);
				}
				convert_to_xml+="</PeriodStandalone>";

				//Consolidated
				
				convert_to_xml+="<PeriodConsolidated>";
				try
				{
					for(int i=0;i<recAr;i++)
					{
						if(filing_det.recDet[i].record_result_type.ToLower().Trim().Equals("consolidated"))
						{
							convert_to_xml+="<Period>";
							convert_to_xml+="<Status Status_ID = "+_quoterly+" "+ filing_det.recDet[i].resultStatusID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].resultStatus)+"</Status>";
							convert_to_xml+="<Group Group_ID = "+_quoterly+" "+ filing_det.recDet[i].recordResultID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].record_result_type)+"</Group>";
							convert_to_xml+="<resultType>"+ filing_det.recDet[i].periodAsOn + "</resultType>";
							convert_to_xml+="<startDate>"+ System.Security.SecurityElement.Escape(filing_det.recDet[i].dateFrom) + "</startDate>";
							convert_to_xml+="<endDate>"+ System.Security.SecurityElement.Escape(filing_det.recDet[i].dateTo) + "</endDate>";
							convert_to_xml+="<currency Currency_ID = "+_quoterly+" "+ filing_det.recDet[i].currencyID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].currdesc)+"</currency>";
							convert_to_xml+="<measure Measure_ID = "+_quoterly+" "+ filing_det.recDet[i].unitsID + " "+_quoterly+">" + System.Security.SecurityElement.Escape(filing_det.recDet[i].units)+"</measure>";
							convert_to_xml+="<Comments>" + System.Security.SecurityElement.Escape(filing_det.recDet[i].comments) + "</Comments>";
							convert_to_xml+="</Period>";
						}
					}
				}
				catch(Exception ex_enity)
				{
					Response.Write("Exception Consolidated : "+ex_enity.StackTrace);
				}
				convert_to_xml+="</PeriodConsolidated>";

				convert_to_xml+="</Header>";
				#endregion
		
				#region result
				//for Standalone
				convert_to_xml+="<StandaloneResult>";
				try
				{
					// This emits one Row per entity index j. The label and Entity_id come from the
					// first standalone record holding entity j (break), and the inner loop adds one
					// PeriodN attribute per standalone record, blank where a record has no entity j.
					// With records Consolidated, Standalone, Standalone, Period1 comes from record 1
					// and Period2 from record 2.
					for(int j=0;j<entAr;j++)
					{
						for(int i=0;i<recAr;i++)
						{
							counter=0;
							if(j<filing_det.recDet[i].entyDet.Length && filing_det.recDet[i].record_result_type.ToLower().Trim().Equals("standalone"))
							{
								// The Label attribute goes through replaceInvalidCharsFromXML
								// because it sits inside single quotes.
								convert_to_xml+="<Row Label='"+ replaceInvalidCharsFromXML(filing_det.recDet[i].entyDet[j].entityName) + "' Entity_id = "+_quoterly+" " + filing_det.recDet[i].entyDet[j].entityID + " "+_quoterly+" " ;
								for(int k=0;k<recAr;k++)
								{
									if(filing_det.recDet[k].record_result_type.ToLower().Trim().Equals("standalone"))
									{
										counter++;
										if(j<filing_det.recDet[k].entyDet.Length && filing_det.recDet[k].entyDet[j].isNull==false)
											convert_to_xml+= "Period"+ counter.ToString() + "='" + Math.Round(filing_det.recDet[k].entyDet[j].entityValue,2) + "' " ;
										else
											convert_to_xml+= "Period"+ counter.ToString() + "=''    ";
									}
								}
								//xml for comments of other entity
								sqlrenamexml="select Entity_id  from zalvitro_entity_master where isOther = 1 and Entity_id = "+filing_det.recDet[i].entyDet[j].entityID+" ";
								// The lookup returns this entity's id when the entity is flagged
								// isOther; in that case its value comment is added as a Comments
								// attribute.
								mycmd=new SqlCommand(sqlrenamexml,myconn);
								myReader2=mycmd.ExecuteReader();
								if(myReader2.Read())
									otherEntityID=Int64.Parse(myReader2[0].ToString());
								myReader2.Close();
								if(otherEntityID==filing_det.recDet[i].entyDet[j].entityID)
									convert_to_xml+="Comments = "+_quoterly+" "+System.Security.SecurityElement.Escape(filing_det.recDet[i].entyDet[j].entityValueComments)+" "+_quoterly+" " ;
								
								convert_to_xml+="/>" ;
								// break stops after the first matching record, so each entity
								// index yields at most one Row.
								break;
							}
						}
					}
				}
				catch(Exception ex_enity)
				{
					Response.Write("Exception Standalone result : "+ex_enity.StackTrace);
				}
				convert_to_xml+="</StandaloneResult>";
				//End of For Unconsolidated
		
				//For Consolidated
				convert_to_xml+="<ConsolidatedResult>";
				try
				{
					// Consolidated rows follow the same scheme as the standalone ones, counting
					// only consolidated records for PeriodN.
					for(int j=0;j<entAr;j++)
					{
						for(int i=0;i<recAr;i++)
						{
							counter=0;
							if(j<filing_det.recDet[i].entyDet.Length && filing_det.recDet[i].record_result_type.ToLower().Trim().Equals("consolidated"))
							{
								convert_to_xml+="<Row Label='"+ replaceInvalidCharsFromXML(filing_det.recDet[i].entyDet[j].entityName) + "' Entity_id = "+_quoterly+" " + filing_det.recDet[i].entyDet[j].entityID +" "+_quoterly+"  " ;
								for(int k=0;k<recAr;k++)
								{
									if(filing_det.recDet[k].record_result_type.ToLower().Trim().Equals("consolidated"))
									{
										counter++;
										if(j<filing_det.recDet[k].entyDet.Length && filing_det.recDet[k].entyDet[j].isNull==false)
											convert_to_xml+= "Period"+ counter.ToString() + "='" + Math.Round(filing_det.recDet[k].entyDet[j].entityValue,2) + "'  " ;
										else
											convert_to_xml+= "Period"+ counter.ToString() + "=''    ";
									}
								}
								//xml for comments of other entity
								sqlrenamexml="select Entity_id  from zalvitro_entity_master where isOther = 1  and Entity_id = "+filing_det.recDet[i].entyDet[j].entityID+" ";
								mycmd=new SqlCommand(sqlrenamexml,myconn);
								myReader2=mycmd.ExecuteReader();
								if(myReader2.Read())
									otherEntityID=Int64.Parse(myReader2[0].ToString());
								myReader2.Close();
								if(otherEntityID==filing_det.recDet[i].entyDet[j].entityID)
									convert_to_xml+="Comments = "+_quoterly+" "+System.Security.SecurityElement.Escape(filing_det.recDet[i].entyDet[j].entityValueComments)+" "+_quoterly+" " ;
								
								convert_to_xml+="/>" ;
								break;
							}
						}
					}
				}
				catch(Exception ex_enity)
				{
					Response.Write("Exception Consolidated result :"+ex_enity.StackTrace);
				}
				convert_to_xml+="</ConsolidatedResult>";
		
				
				//for Standalone
				convert_to_xml+="<standaloneSegmentResult>";
				try
				{
					// Segment rows are exported only when the filing names no segment, matching
					// what Page_Load shows; they use segAr and entsegAr from the segment records.
					if(entsegAr>0 && segAr>0 && Segment_name.Equals(""))
					{
						for(int j=0;j<entsegAr;j++)
						{
							for(int i=0;i<segAr;i++)
							{
								counter=0;
								if(j<filing_det.segDet[i].entyDet.Length && filing_det.segDet[i].record_result_type.ToLower().Trim().Equals("standalone"))
								{
									convert_to_xml+="<Row Label='"+ replaceInvalidCharsFromXML(filing_det.segDet[i].entyDet[j].entityName) + "' Entity_id = "+_quoterly+" " + filing_det.segDet[i].entyDet[j].entityID +" "+_quoterly+" " ;
									for(int k=0;k<segAr;k++)
									{
										if(filing_det.segDet[k].record_result_type.ToLower().Trim().Equals("standalone"))
										{
											counter++;
											if(j<filing_det.segDet[k].entyDet.Length && filing_det.segDet[k].entyDet[j].isNull==false)
												convert_to_xml+= "Period"+ counter.ToString() + "='" + Math.Round(filing_det.segDet[k].entyDet[j].entityValue,2) + "'   " ;
											else
												convert_to_xml+= "Period"+ counter.ToString() + "=''  ";
										}
									}
									//xml for comments of other entity
									sqlrenamexml="select Segment_Name from  zalvitro_main_segment_master where isOther = 1 and Segment_Name = @segmentName ";
									// For segments the isOther check compares names: the first
									// matching Segment_Name from the main segment master, held in
									// notes, must equal the trimmed entity name.
									mycmd=new SqlCommand(sqlrenamexml,myconn);
									mycmd.Parameters.Add(new SqlParameter("@segmentName", filing_det.segDet[i].entyDet[j].entityName));
									myReader2=mycmd.ExecuteReader();
									if(myReader2.Read())
										notes=myReader2[0].ToString();
									myReader2.Close();
									if(notes==filing_det.segDet[i].entyDet[j].entityName.Trim())
										convert_to_xml+="Comments = "+_quoterly+" "+System.Security.SecurityElement.Escape(filing_det.segDet[i].entyDet[j].entityValueComments)+" "+_quoterly+" " ;
									
									convert_to_xml+="/>" ;
									break;
								}
							}
						}
					}
				}
				catch(Exception ex_enity)
				{
					Response.Write(ex_enity.StackTrace);
				}
				convert_to_xml+="</standaloneSegmentResult>";
				//End of For Unconsolidated
		
				//For Consolidated
				convert_to_xml+="<consolidatedSegmentResult>";
				try
				{
					// Consolidated segment rows mirror the standalone segment block.
					if(entsegAr>0 && segAr>0 && Segment_name.Equals(""))
					{
						for(int j=0;j<entsegAr;j++)
						{
							for(int i=0;i<segAr;i++)
							{
								counter=0;
								if(j<filing_det.segDet[i].entyDet.Length && filing_det.segDet[i].record_result_type.ToLower().Trim().Equals("consolidated"))
								{
									convert_to_xml+="<Row Label='"+ replaceInvalidCharsFromXML(filing_det.segDet[i].entyDet[j].entityName) + "' Entity_id = "+_quoterly+" " + filing_det.segDet[i].entyDet[j].entityID +" "+_quoterly+"  " ;
									for(int k=0;k<segAr;k++)
									{
										if(filing_det.segDet[k].record_result_type.ToLower().Trim().Equals("consolidated"))
										{
											counter++;
											if(j<filing_det.segDet[k].entyDet.Length && filing_det.segDet[k].entyDet[j].isNull==false)
												convert_to_xml+= "Period"+ counter.ToString() + "='" + Math.Round(filing_det.segDet[k].entyDet[j].entityValue,2) + "'  " ;
											else
												convert_to_xml+= "Period"+ counter.ToString() + "=''   ";
										}
									}
									//xml for comments of other entity
									sqlrenamexml="select Segment_Name from  zalvitro_main_segment_master where isOther = 1 and Segment_Name = @segmentName ";
									mycmd=new SqlCommand(sqlrenamexml,myconn);
									mycmd.Parameters.Add(new SqlParameter("@segmentName", filing_det.segDet[i].entyDet[j].entityName));
									myReader2=mycmd.ExecuteReader();
									if(myReader2.Read())
										notes=myReader2[0].ToString();
									myReader2.Close();
									if(notes==filing_det.segDet[i].entyDet[j].entityName.Trim())
										convert_to_xml+="Comments = "+_quoterly+" "+System.Security.SecurityElement.Escape(filing_det.segDet[i].entyDet[j].entityValueComments)+" "+_quoterly+" " ;
									
									convert_to_xml+="/>" ;
									break;
								}
							}
						}
					}
				}
				catch(Exception ex_enity)
				{
					Response.Write(ex_enity.StackTrace);
				}
				convert_to_xml+="</consolidatedSegmentResult>";
				#endregion
		
				#region notes
				// The main notes and the segment notes are each wrapped in one CDATA section.
				convert_to_xml+="<Notes>";
				convert_to_xml+="<MainNotes>";
				convert_to_xml+="<![CDATA[";
				convert_to_xml+=escapeCDataContent(filing_det.notes);
				convert_to_xml+="]]>";
				convert_to_xml+="</MainNotes>";
				convert_to_xml+="<SegmentNotes>";
				convert_to_xml+="<![CDATA[";
				convert_to_xml+=escapeCDataContent(filing_det.seg_notes);
				convert_to_xml+="]]>";
				convert_to_xml+="</SegmentNotes>";
				convert_to_xml+="</Notes>";
				convert_to_xml+="</Results>";
				#endregion
		
				//xml: complete copying to a file		
				createXMLFile(convert_to_xml);
			}
			// myconn is closed here on both paths, including when no XML was built.
			myconn.Close();
		}
		/// <summary>
		/// Names the export from lngScripId and dtFileDate and writes the XML text to c:\XMLFiles.
		/// A scrip code of 500000 or more gives Rst_&lt;code&gt;_&lt;stamp&gt;.xml; a lower code
		/// gets 400000 added and a TRst_ prefix, so code 123 gives TRst_400123_&lt;stamp&gt;.xml.
		/// The outcome, either the success text or the exception text, goes to lblmsg.
		/// </summary>
		public void createXMLFile(string xmlString)
		{
			if(lngScripId>=500000)
			{
				//real
				strFileName = "Rst_"+lngScripId+"_"+dtFileDate+".xml";
				boolIsLiveServer = true;
			}
			else
				//test
			{
				//Above 4 lakh code are for testing .
				strFileName = "TRst_"+(lngScripId+400000)+"_"+dtFileDate+".xml";
				boolIsLiveServer = false;
			}
			
			try
			{
				// A StreamWriter built from a path alone writes UTF-8 and replaces any existing
				// file of that name; WriteLine adds a line break after the document.
				StreamWriter sw = new StreamWriter("c:\\XMLFiles\\"+strFileName);
				sw.WriteLine(xmlString);
				sw.Close();
				lblmsg.Text="Result Approved. File Created Successfully";
			}
			catch(Exception ex_file)
			{
				lblmsg.Text=ex_file.ToString();
			}
		}
		#endregion	
		#region replace chars from xml tag
		/// <summary>
		/// Trims the text and replaces the five XML special characters with entity references so it
		/// fits in a single-quoted attribute; Men's becomes Men&amp;apos;s.
		/// </summary>
		private string replaceInvalidCharsFromXML(string strXMLTag)
		{
			strXMLTag=  strXMLTag.Trim();
			// "&" must be replaced first. Otherwise the ampersands of the entities added below
			// would be escaped a second time. "A&B<C" becomes "A&amp;B&lt;C".
			strXMLTag = strXMLTag.Replace("&","&amp;");
			strXMLTag = strXMLTag.Replace("\"","&quot;");
			strXMLTag = strXMLTag.Replace("'","&apos;");
			strXMLTag = strXMLTag.Replace("<","&lt;");
			strXMLTag = strXMLTag.Replace(">","&gt;");
			return strXMLTag;
		}

		/// <summary>
		/// Splits every ]]&gt; so the text cannot end its CDATA section early: a]]&gt;b becomes
		/// a]]]]&gt;&lt;![CDATA[&gt;b, which an XML reader joins back into a]]&gt;b. Null is
		/// returned as null, which string concatenation in CreateXML writes as nothing.
		/// </summary>
		private static string escapeCDataContent(string strText)
		{
			if(strText==null)
				return strText;
			return strText.Replace("]]>","]]]]><![CDATA[>");
		}
		#endregion

		/// <summary>
		/// Marks the filing rejected with the reviewer's comment and inserts a refiling row for it,
		/// then mails the admin and every active company user. The refiling insert runs before the
		/// status update, on the same connection.
		/// </summary>
		private void cmdReject_Click(object sender, System.EventArgs e)
		{
			logUtility.IcerslogUtility objActivityLog = new logUtility.IcerslogUtility();
			objActivityLog.Activity(33);
			// strType must be set before SendMailAdmin, which builds its subject and text from it.
			strType="rejected";
			string sqlB = "update ZALVITRO_FILING_MASTER set Approved_By_ZALVITRO=0 , REJECTED_BY_ZALVITRO=1 , ZALVITRO_COMMENTS=@comments  where FILING_ID="+filingID+"";
		 
			string sqlC = "Insert into ZALVITRO_REFILING_MASTER (filing_id,is_refile)values('"+ filingID +"',1 )";
			Conn.Open();
			SqlCommand cmdC = new SqlCommand(sqlC,Conn);
			cmdC.ExecuteNonQuery();
			SqlCommand cmdB = new SqlCommand(sqlB, Conn);
			cmdB.Parameters.Add(new SqlParameter("@comments", txtComment.Text));
			cmdB.ExecuteNonQuery();
			cmdB.Dispose();
			cmdC.Dispose();
			// Conn is disposed before the mails are sent; sendMailToMakerAndChecker opens its own
			// connection.
			Conn.Dispose();
			//email is send to admin
			SendMailAdmin();
			//mail is send to maker and checker(in compamny)
			sendMailToMakerAndChecker(0);//rejected.
			
			lblmsg.Text="Result has been rejected";
			cmdApprove.Enabled=false;
			cmdReject.Enabled=false;
		}
		
		#region Send Mail - Exchange admin exists
		/// <summary>
		/// Mails the address held in Session["zalvitroEmailID"] with the company name and the
		/// current time; the verb in the subject and text comes from strType, for example rejected.
		/// </summary>
		public void SendMailAdmin()
		{
			string uname = Session["zalvitroEmailID"].ToString();
			string subj = "CorpFiling Admin - Your Result has been "+ strType +".";
			string body = "";
		
			body += "Dear Admin ," + "<br>";
			body = body + "Following Result  has been "+strType +"  for display on Exchange site.<br>";
												
			body += "The details are as follows." +"<br><br>";
			body = body + "Company Name : " +HttpUtility.HtmlEncode(strcompName)+ "<br>";
			// DateTime.Now is formatted with the server's current culture.
			body = body + "Date : " + DateTime.Now + "<br><br>";
			body += " Regards" +"<br>";
			body += " Admin" +"<br>";
		
			SendMail(uname,subj,body);
		}
		/// <summary>
		/// Sends one HTML mail and returns 1, or 0 when anything throws; unlike sendMail, it writes
		/// nothing to the response.
		/// </summary>
		public int SendMail(string to,string subject,string body)
		{
			try
			{
				System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationSettings.AppSettings["smtpServer"];
				System.Web.Mail.MailMessage msgMail = new System.Web.Mail.MailMessage();
				msgMail.From = "corpfilingadmin@filing-admin.example";
				msgMail.To = to;
				msgMail.Subject = subject;
				msgMail.Body = body;
				msgMail.Priority = System.Web.Mail.MailPriority.High;
				msgMail.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(msgMail);
				return 1;
			}
			catch
			{
				return 0;
			}
		}
		#endregion
		private void notesRes_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
