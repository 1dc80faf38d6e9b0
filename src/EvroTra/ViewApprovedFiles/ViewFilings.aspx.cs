/*
 * Shows one stored filing as a grid for a logged-in user: Page_Load checks the session, takes a
 * filing id from the query string and asks getPrevFiling for everything about it. getPrevFiling
 * opens its own SQL connection and walks a chain of queries: the filing master row, the company
 * behind the filing's user, the notes, then each record and segment record with its lookups and
 * entity values. The value tables it reads are named after the company's scrip id. It reports the
 * outcome through errorCode on the returned Filing_Details instead of throwing. Page_Load then
 * pivots that object into a DataTable whose columns are periods and whose rows are attributes and
 * entities, binds it to DataGrid1 and fills the labels, while getQtrCode is a separate
 * parameterized lookup of a quarter code by exact start and end dates.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace EvroTra.ViewApprovedFiles
{
	/// <summary>
	/// A page instance serves one request, so the instance fields below start fresh each time,
	/// while the static fields do not.
	/// </summary>
	public class ViewFilings : System.Web.UI.Page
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

		/// <summary>
		/// Static, so one value is shared by all requests and sessions in the application domain,
		/// not kept per user.
		/// </summary>
		static public string strType="";

		/// <summary>
		/// Taken from the Filingid query value; Convert.ToInt32 yields 0 when that key is absent.
		/// </summary>
		private long intFilingid;
		private string dtFileDate;
		public string strFileName;

		string ConnectionString="";
		/// <summary>
		/// Set by getPrevFiling to the scrip id found for the filing's user; stays 0 if none is
		/// found.
		/// </summary>
		private long lngScripId = 0;
		/// <summary>
		/// Filing id that Page_Load passes to getPrevFiling, parsed from the first query-string
		/// value whatever its key.
		/// </summary>
		private long filingID=0;

		/// <summary>
		/// Static like strType; Page_Load overwrites it with the company name of the filing shown
		/// by whichever request ran last.
		/// </summary>
		static public string strcompName="";
		private bool boolIsLiveServer=false;

		/// <summary>
		/// Pivot table that Page_Load fills with one label column plus one column per record, then
		/// adds rows top to bottom.
		/// </summary>
		System.Data.DataTable dtTable=new System.Data.DataTable("ViewFilingDet");
		System.Data.SqlClient.SqlConnection Conn;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.Label lblmsg2;
		protected System.Web.UI.WebControls.Label lbluploaded;
    protected System.Web.UI.WebControls.Label lbldispaly;
        /// <summary>
        /// Last quarter code read by getQtrCode, which returns this field, so a missed lookup
        /// returns the earlier value, 0 at first.
        /// </summary>
        Double qtrCode = 0;
	
		/// <summary>
		/// Response.Redirect with its default arguments ends the response, so nothing below runs
		/// for a request without evroTraID in session.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// get the connection string from web.config
				if (Context.Session["evroTraID"] == null)
			Context.Response.Redirect("../exchangeLogin/login.aspx");
			// The appSetting holds the connection string Base64-encoded; it is decoded and read as
			// ASCII text.
			byte [] encodedDataAsBytes =System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(encodedDataAsBytes);  
			Conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
			// Convert.ToInt32 gives 0 when the key is absent and throws FormatException for
			// non-numeric text.
			this.intFilingid = Convert.ToInt32(Request.QueryString["Filingid"]);
			// Reads the first query value by position, not by name, so ?Filingid=12 gives 12 here;
			// a request with no query values throws before any query runs.
			this.filingID = Convert.ToInt64(Request.QueryString[0].ToString());		
			Filing_Details filingDet=new Filing_Details();
			filingDet=this.getPrevFiling(this.filingID);
			// errorCode 0 is getPrevFiling's success code; 109 (no filing) and 1000 (exception)
			// fall to the else branch, which shows errorDescription.
			if(filingDet.errorCode==0)
			{
				// The label gets the encoded name while the static field keeps the raw text.
				errLabel.Text=HttpUtility.HtmlEncode(filingDet.cmpDet.companyName);
				strcompName=filingDet.cmpDet.companyName;
				// tot is the number of records, i.e. Period columns; nrows counts segment records,
				// whose values are placed in the same Period columns by position.
				long tot=filingDet.recDet.Length;
				long nrows=filingDet.segDet.Length;
				// getPrevFiling gives at least one record and one segment record. The entity row
				// counts are taken from the first of each; a later one with fewer shows blanks.
				long rrows=filingDet.recDet[0].entyDet.Length;
				long srows = filingDet.segDet[0].entyDet.Length;
				
				// This makes tot+1 columns: a label column headed blank, then one per record.
				// For example, tot=3 gives "&nbsp;", "Period 1", "Period 2" and "Period 3".
				for(int i=0;i<=tot;i++)
				{	
					if(i==0)
					{
						System.Data.DataColumn dc1=new System.Data.DataColumn("&nbsp;");
						this.dtTable.Columns.Add(dc1);
					}
					else
					{
						System.Data.DataColumn dc=new System.Data.DataColumn("Period "+i);
						this.dtTable.Columns.Add(dc);
					}
				}
		
				// Column 0 carries the bold italic label as markup, and each record's value is
				// HtmlEncoded into column j+1, so only the label's own tags act as HTML.
				System.Data.DataRow dr5=dtTable.NewRow();
				dr5[0]="<b><i>Result Status</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr5[j+1] = HttpUtility.HtmlEncode(filingDet.recDet[j].resultStatus);
				}
				dtTable.Rows.Add(dr5);

				System.Data.DataRow dr2=dtTable.NewRow();
				dr2[0]="<b><i>Result Type</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr2[j+1] = HttpUtility.HtmlEncode(filingDet.recDet[j].record_result_type); 
				}
				dtTable.Rows.Add(dr2);
				
				
				System.Data.DataRow dr7=dtTable.NewRow();
				dr7[0]="<b><i>Date From</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr7[j+1]=HttpUtility.HtmlEncode(filingDet.recDet[j].dateFrom);
				}
				dtTable.Rows.Add(dr7);
				
				System.Data.DataRow dr8=dtTable.NewRow();
				dr8[0]="<b><i>Date To</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr8[j+1]=HttpUtility.HtmlEncode(filingDet.recDet[j].dateTo);
				}
				dtTable.Rows.Add(dr8);
	
			
				System.Data.DataRow dr9=dtTable.NewRow();
				dr9[0]="<b><i>Period</i></b>";
				for(int j=0;j<tot;j++)
				{
					// periodAsOn is a number, so it goes in without encoding.
					dr9[j+1]=filingDet.recDet[j].periodAsOn;
				}
				dtTable.Rows.Add(dr9);
				
				
				System.Data.DataRow dr4=dtTable.NewRow();
				dr4[0]="<b><i>Units</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr4[j+1]=HttpUtility.HtmlEncode(filingDet.recDet[j].units);
				}
				dtTable.Rows.Add(dr4);

				System.Data.DataRow dr6=dtTable.NewRow();
				dr6[0]="<b><i>Currency</i></b>";
				for(int j=0;j<tot;j++)
				{
					dr6[j+1]=HttpUtility.HtmlEncode(filingDet.recDet[j].currdesc);
				}
				dtTable.Rows.Add(dr6);
				
				// Spacer rows are filled with empty strings in every column, including the label
				// column.
				System.Data.DataRow dr10=dtTable.NewRow();
				for(int i=0;i<=tot;i++)
				{
					dr10[i]="";
				}
				dtTable.Rows.Add(dr10);

				// Section header: red Particulars in column 0, blanks in the Period columns.
				System.Data.DataRow drp=dtTable.NewRow();
				drp[0]="<b><font color=Red>Particulars</font></b>";
				for(int i=1;i<=tot;i++)
				{
					drp[i]="";
				}
				dtTable.Rows.Add(drp);
				
				System.Data.DataRow dr20=dtTable.NewRow();
				for(int i=0;i<=tot;i++)
				{
					dr20[i]="";
				}
				dtTable.Rows.Add(dr20);
				
				int k=0;
				// One grid row per entity of the first record, named from recDet[0]; value i of
				// each record is taken by position, so with tot=2 row i gets recDet[0].entyDet[i]
				// in Period 1 and recDet[1].entyDet[i] in Period 2.
				for(int i=0;i<rrows;i++)
				{
					    
					System.Data.DataRow dr1=this.dtTable.NewRow();
					dr1[0]=HttpUtility.HtmlEncode(filingDet.recDet[0].entyDet[i].entityName); 
					// k walks the records in step with j, so k equals j throughout this loop.
					k=0;
					for(int j=0;j<tot;j++)
					{
						// Null values, and items a record does not have, show as a single space so
						// the cell stays blank, not 0.
						if(i>=filingDet.recDet[k].entyDet.Length || filingDet.recDet[k].entyDet[i].isNull)
							dr1[j+1] = " ";
						else
							dr1[j+1] = filingDet.recDet[k].entyDet[i].entityValue;
						k++;
					}
					this.dtTable.Rows.Add(dr1);
				}

				// Two spacer rows separate the particulars from the segment section.
				System.Data.DataRow dr11=dtTable.NewRow();
				for(int i=0;i<=tot;i++)
				{
					dr11[i]="";
				}
				dtTable.Rows.Add(dr11);		
				
				System.Data.DataRow dr30=dtTable.NewRow();
				for(int i=0;i<=tot;i++)
				{
					dr30[i]="";
				}
				dtTable.Rows.Add(dr30);
				
				System.Data.DataRow drs=dtTable.NewRow();
				drs[0]="<b><font color=Red>Segment Breakup</font></b>";
				for(int i=1;i<=tot;i++)
				{
					drs[i]="";
				}
				dtTable.Rows.Add(drs);

				// Segment entity rows follow the same scheme: names come from segDet[0], and
				// segment record j fills column j+1.
				for(int i=0;i<srows;i++)
				{
					System.Data.DataRow dr3=this.dtTable.NewRow();
					dr3[0]=HttpUtility.HtmlEncode(filingDet.segDet[0].entyDet[i].entityName); 
					k=0;
					for(int j=0;j<nrows;j++)
					{	
						if(i>=filingDet.segDet[k].entyDet.Length || filingDet.segDet[k].entyDet[i].isNull)
							dr3[j+1] = " ";
						else
							dr3[j+1] = filingDet.segDet[k].entyDet[i].entityValue;
						k++;
					      
					}
					this.dtTable.Rows.Add(dr3);
				}

				// Binding happens once after all rows exist; the table is rebuilt on every
				// request, postbacks included.
				this.DataGrid1.DataSource=this.dtTable;
				this.DataGrid1.DataBind();

								
				// Notes go into the text boxes as raw text, while the labels below get HtmlEncoded
				// values.
				notesRes.Text = filingDet.notes;
				notesSeg.Text = filingDet.seg_notes;
				filingDate.Text=HttpUtility.HtmlEncode(filingDet.dateOfFiling);
				filingFor.Text=HttpUtility.HtmlEncode(filingDet.for1);
				filingPlace.Text=HttpUtility.HtmlEncode(filingDet.place);
				designation.Text=HttpUtility.HtmlEncode(filingDet.designation);
				// Shows only the first 11 characters of dateOfFiling; a shorter string throws
				// ArgumentOutOfRangeException.
				lbluploaded.Text=HttpUtility.HtmlEncode(filingDet.dateOfFiling.Substring(0,11));
			}
			else
			{
				// Only the error text is shown and the grid stays unbound.
				errLabel.Text=HttpUtility.HtmlEncode(filingDet.errorDescription);
			}
		}

		/// <summary>
		/// Loads the whole filing on a connection it opens and closes itself, filling filDet step
		/// by step; errorCode is 0 on success, 109 with no master row and 1000 on any exception,
		/// while codes 301/302 on records and 201/202 on entities mark empty parts.
		/// </summary>
		public Filing_Details getPrevFiling(long filingID)
		{
			Filing_Details filDet=new Filing_Details();
			Error_Details err=new Error_Details();
			string strQuery, sqlCmd;
			SqlConnection myConn;
			SqlCommand myComm;
			SqlDataReader myRd,resRd,statRd,unitsRd,curRd;
			string sqlCmdResType,sqlCmdResStat,sqlCmdUnits,sqlCmdCur;
			
			string notes="";
			// Decodes the connection string as Page_Load does and overwrites the ConnectionString
			// field with it.
			byte [] encodedDataAsBytes =System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(encodedDataAsBytes);  
			myConn = new SqlConnection(ConnectionString);

			// enCnt is reused for the record and then segment-record counts, entCnt for each
			// record's entity count; i indexes entities, j records, rIndex array slots while
			// reading ids.
			int enCnt = 0;
			int entCnt =0;
			int i=0;
			int j = 0;
			int rIndex = 0;
			
			try
			{
				// Each reader below is closed before the next command runs, since a SqlConnection
				// allows only one open reader unless MARS is enabled.
				myConn.Open();
				strQuery = "select FILING_ID,REGROUP,DATE_OF_FILING,FILING_FOR,PLACE_OF_FILING,DESIGNATION from ZALVITRO_FILING_MASTER where filing_id="+filingID;
				myComm = new SqlCommand(strQuery, myConn);
				myRd = myComm.ExecuteReader();
				// Without a master row nothing else is loaded and the result carries code 109.
				if(myRd.Read())
				{
					filDet.filingID=(long)myRd.GetSqlDecimal(0); 
					filDet.reGroup=myRd.GetBoolean(1);
					// When DATE_OF_FILING is NULL, dateOfFiling keeps the value Filing_Details
					// starts with.
					if(!myRd.IsDBNull(2))
						if (!myRd.IsDBNull(2))
							filDet.dateOfFiling = myRd.GetSqlString(2).ToString();
						else
							filDet.dateOfFiling = "";
					if(!myRd.IsDBNull(3))
						filDet.for1 =myRd.GetString(3); 
					if(!myRd.IsDBNull(4))
						filDet.place =myRd.GetString(4); 
					if(!myRd.IsDBNull(5))
						filDet.designation =myRd.GetString(5); 

					myRd.Close();
					long scripID=0;
					string cmpName="";
					// The filing's user_id leads to that user's scrip id and company name; scripID
					// stays 0 and the name empty when no row comes back.
					sqlCmd = "select a.scrip_id,scrip_name from zalvitro_user_master a,zalvitro_company_master b where a.scrip_id=b.scrip_id and a.user_id=(select user_id from zalvitro_filing_master where filing_id='"+filDet.filingID+"')";
					myComm = new SqlCommand(sqlCmd,myConn);
					myRd=myComm.ExecuteReader();
					if(myRd.Read())
					{
						if(!myRd.IsDBNull(0)){
							scripID=(long) myRd.GetSqlDecimal(0);
							// Kept on the page as well; the local scripID is what names the
							// per-company value tables below.
							this.lngScripId = scripID;
						}
						if(!myRd.IsDBNull(1))
							cmpName =myRd.GetString(1); 
						filDet.cmpDet.companyName = cmpName;
					}
					myRd.Close();

					// NOTES_1 to NOTES_5 are joined in order and joining stops at the first NULL,
					// so NOTES_1 and NOTES_2 set with NOTES_3 NULL gives NOTES_1+NOTES_2 even if
					// NOTES_4 is set; no row or a NULL NOTES_1 leaves notes empty.
					strQuery="select FILING_ID,NOTES_1,NOTES_2,NOTES_3,NOTES_4,NOTES_5 from zalvitro_notes where filing_id='"+filDet.filingID+"'";
					myComm=new SqlCommand(strQuery,myConn);
					myRd=myComm.ExecuteReader();
					if(myRd.Read())
					{
						if(!myRd.IsDBNull(1))
						{
							notes =myRd.GetString(1);
							if(!myRd.IsDBNull(2))
							{
								notes += myRd.GetString(2);
								if(!myRd.IsDBNull(3))
								{
									notes += myRd.GetString(3);
									if(!myRd.IsDBNull(4))
									{
										notes += myRd.GetString(4);
										if(!myRd.IsDBNull(5))
											notes += myRd.GetString(5);
									}
								}
							}
						}
					}
					filDet.notes = notes;
					myRd.Close();
					
					//get the record details for this filing id
					strQuery="select count(record_id) from zalvitro_filing_record_master where filing_id='"+filDet.filingID+"'";
					myComm=new SqlCommand(strQuery,myConn);
					myRd = myComm.ExecuteReader(); 
					if(myRd.Read())
						enCnt = myRd.GetInt32(0);
					myRd.Close();

					strQuery="select record_id from zalvitro_filing_record_master where filing_id='"+filDet.filingID+"'";
					myComm=new SqlCommand(strQuery,myConn);
					myRd = myComm.ExecuteReader(); 
					filDet.recDet = new Record_Details[enCnt]; 
					rIndex = 0;
					if(enCnt!=0)
						while(myRd.Read())
						{
							filDet.recDet[rIndex]=new Record_Details();
							filDet.recDet[rIndex].recID = (long)myRd.GetSqlDecimal(0);
							rIndex++;
						}
					else
					{
						// No records: one placeholder with code 301; the loop below runs zero
						// times because enCnt is still 0, so the placeholder gets no lookups or
						// entities.
						filDet.recDet = new Record_Details[1];
						filDet.recDet[0] = new Record_Details();
						filDet.recDet[0].errorCode=301;
						filDet.recDet[0].errorDescription="No record items found.";
					}
					myRd.Close();
					
					for(j=0;j < enCnt;j++)
					{
						//for filing period,date,units,currency main table
						strQuery = "select RECORD_ID,RESULT_TYPE_ID,PERIOD, Replace(CONVERT(VARCHAR,"
							+" DATE_FROM , 106) , ' ' , '-') As DATE_FROM ,"
							+ "Replace(CONVERT(VARCHAR, DATE_TO , 106) , ' ' , '-') As  DATE_TO ,"
							+"CURRENCY_ID,UNITS_ID"
							+",RESULT_STAT_ID,COMMENTS,RECORD_RANK"
							+" from zalvitro_record_master where record_id='"+filDet.recDet[j].recID+"'";

						
						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader(); 
						// Fields whose column is NULL keep their default values on the record.
						if(myRd.Read())
						{
							if(!myRd.IsDBNull(8))
								filDet.recDet[j].comments = myRd.GetString(8);
							if(!myRd.IsDBNull(5))
								filDet.recDet[j].currencyID=(long)myRd.GetSqlDecimal(5);
                            
							if(!myRd.IsDBNull(3))
								filDet.recDet[j].dateFrom=myRd.GetString(3).ToString(); ;
							if(!myRd.IsDBNull(4))
								filDet.recDet[j].dateTo=myRd.GetString(4).ToString(); ;
							if(!myRd.IsDBNull(2))
								filDet.recDet[j].periodAsOn=(long)myRd.GetSqlDecimal(2);
							if(!myRd.IsDBNull(0))
								filDet.recDet[j].recID=(long)myRd.GetSqlDecimal(0);
							if(!myRd.IsDBNull(1))
								filDet.recDet[j].recordResultID=(long)myRd.GetSqlDecimal(1);
							if(!myRd.IsDBNull(9))
								filDet.recDet[j].recRank=(long)myRd.GetSqlDecimal(9);
							if(!myRd.IsDBNull(7))
								filDet.recDet[j].resultStatusID=(long)myRd.GetSqlDecimal(7);
							if(!myRd.IsDBNull(6))
								filDet.recDet[j].unitsID=(long)myRd.GetSqlDecimal(6);
						}
						myRd.Close();

						// Each id is turned into its description from its master table (result
						// type, result status, units, currency), one query per lookup.
						sqlCmdResType = "select result_type_desc from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '"+filDet.recDet[j].recordResultID+"'";
						myComm = new SqlCommand(sqlCmdResType, myConn);
						resRd = myComm.ExecuteReader();
						if(resRd.Read())
							if(!resRd.IsDBNull(0))
								filDet.recDet[j].record_result_type = resRd.GetString(0);
					
						resRd.Close();

						sqlCmdResStat="select result_stat_desc from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='"+filDet.recDet[j].resultStatusID+"'";
						myComm=new SqlCommand(sqlCmdResStat,myConn);
						statRd = myComm.ExecuteReader();
						if(statRd.Read())
							if(!statRd.IsDBNull(0))
								filDet.recDet[j].resultStatus=statRd.GetString(0);
						statRd.Close();
					
						sqlCmdUnits="select units_desc from ZALVITRO_UNITS_MASTER where units_id='"+filDet.recDet[j].unitsID+"'";
						myComm=new SqlCommand(sqlCmdUnits,myConn);
						unitsRd=myComm.ExecuteReader();
						if(unitsRd.Read())
							filDet.recDet[j].units=unitsRd.GetString(0);
						unitsRd.Close();
		

						sqlCmdCur = "select currency_desc from ZALVITRO_CURRENCY_MASTER where currency_id='"+filDet.recDet[j].currencyID+"'";
						myComm=new SqlCommand(sqlCmdCur,myConn);
						curRd=myComm.ExecuteReader();
						if(curRd.Read())
							filDet.recDet[j].currdesc=curRd.GetString(0);
						curRd.Close();
					

		  

						//get the entity count for this record 
                        strQuery = "select count(entity_id) from zalvitro_" + scripID + " where record_id='" + filDet.recDet[j].recID + "'";
						// Value tables are named from scripID, so scrip id 500 reads zalvitro_500
						// here and zalvitro_500_segment for segments.
						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader();
						if(myRd.Read())
							entCnt = myRd.GetInt32(0);
						myRd.Close();
						// Values are ordered by entity_id, so index i means the same entity in
						// every record holding the same entity set; Page_Load relies on this
						// alignment.
						strQuery="select ENTITY_ID,ENTITY_VALUE,RECORD_ID,COMMENTS from zalvitro_"+ scripID + " where record_id='"+filDet.recDet[j].recID+"' order by entity_id";
						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader(); 
						i = 0;
						// A record with no values gets one placeholder entity with code 201 and
						// isNull set, which Page_Load shows as a blank cell.
						if(entCnt != 0)
						{
							filDet.recDet[j].entyDet = new Entity_Details[entCnt];
							while(myRd.Read())
							{
								filDet.recDet[j].entyDet[i]=new Entity_Details();
								filDet.recDet[j].entyDet[i].entityID=(long)myRd.GetSqlDecimal(0);
								// A NULL value is flagged by isNull instead of stored, so
								// Page_Load can tell it apart from a real 0.
								if (myRd.IsDBNull(1))
									filDet.recDet[j].entyDet[i].isNull=true;
								else
									filDet.recDet[j].entyDet[i].entityValue=myRd.GetDouble(1);
								if (!myRd.IsDBNull(3))
									filDet.recDet[j].entyDet[i].entityValueComments = myRd.GetString(3);
								i++;
							}
						}
						else
						{
							filDet.recDet[j].entyDet=new Entity_Details[1];
							filDet.recDet[j].entyDet[0]=new Entity_Details();
							filDet.recDet[j].entyDet[0].errorCode=201;
							filDet.recDet[j].entyDet[0].errorDescription="No Entity items found.";
							filDet.recDet[j].entyDet[0].isNull=true;
						}
						myRd.Close();
 	

						// Name, rank, comments and XBRL tag come from the entity master, one query
						// per entity; the loop bound is entCnt, so an empty record's placeholder
						// gets no lookup.
						for(i=0;i<entCnt;i++)
						{
							strQuery="select ENTITY_NAME,ENTITY_RANK,COMMENTS,XBRL_TAG from zalvitro_entity_master where entity_id='"+filDet.recDet[j].entyDet[i].entityID+"'";
							myComm = new SqlCommand(strQuery, myConn);
							myRd = myComm.ExecuteReader();
							if(myRd.Read())
							{
								filDet.recDet[j].entyDet[i].entityName=myRd.GetString(0);
								filDet.recDet[j].entyDet[i].XBRLtag=myRd.GetString(3);
								if(!myRd.IsDBNull(1))
									filDet.recDet[j].entyDet[i].entityRank=(long)myRd.GetSqlDecimal(1);
								if(!myRd.IsDBNull(2))
									filDet.recDet[j].entyDet[i].entityComments=myRd.GetString(2);
							}
							myRd.Close();
						}
					}


					// notes is reset so the segment notes are joined by the same first-NULL rule
					// without carrying over the filing notes.
					notes="";
					strQuery="select FILING_ID,NOTES_1,NOTES_2,NOTES_3,NOTES_4,NOTES_5 from zalvitro_segment_notes where filing_id='"+filDet.filingID+"'";
					myComm=new SqlCommand(strQuery,myConn);
					myRd=myComm.ExecuteReader();
					if(myRd.Read())
					{
						if(!myRd.IsDBNull(1))
						{
							notes =myRd.GetString(1);
							if(!myRd.IsDBNull(2))
							{
								notes += myRd.GetString(2);
								if(!myRd.IsDBNull(3))
								{
									notes += myRd.GetString(3);
									if(!myRd.IsDBNull(4))
									{
										notes += myRd.GetString(4);
										if(!myRd.IsDBNull(5))
											notes += myRd.GetString(5);
									}
								}
							}
						}
					}
					filDet.seg_notes = notes;
					myRd.Close();

					//get the segment records for this filing id
					strQuery="select count(record_seg_id) from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='"+filDet.filingID+"'";
					myComm=new SqlCommand(strQuery,myConn);
					myRd=myComm.ExecuteReader();
					if(myRd.Read())
						enCnt = myRd.GetInt32(0);
					myRd.Close();

					// Segment record ids are read in record_seg_id order, which fixes their Period
					// column order.
					strQuery = "select record_seg_id from ZALVITRO_FILING_REC_SEG_MASTER where filing_id='"+filDet.filingID+"' order by record_seg_id";
					myComm=new SqlCommand(strQuery,myConn);
					myRd=myComm.ExecuteReader();
					rIndex = 0;
					filDet.segDet = new Record_Details[enCnt];
					if(enCnt!=0)
						while(myRd.Read())
						{
							filDet.segDet[rIndex]=new Record_Details();
							if(!myRd.IsDBNull(0))
								filDet.segDet[rIndex].recID =(long)myRd.GetSqlDecimal(0); 
							rIndex++;
						}
					else
					{
						// No segment records: a placeholder with code 302, and the loop below does
						// not run.
						filDet.segDet = new Record_Details[1];
						filDet.segDet[0] = new Record_Details();
						filDet.segDet[0].errorCode=302;
						filDet.segDet[0].errorDescription="No segment records found.";
					}
					myRd.Close();

					for(j=0;j<enCnt;j++)
					{
						//for filing period,date,units,currency main table
						strQuery = "select  RECORD_SEG_ID,RESULT_TYPE_SEG_ID,PERIOD_SEG, "
							+"Replace(CONVERT(VARCHAR, DATE_FROM_SEG , 106) , ' ' , '-') As DATE_FROM_SEG ,"
							+"Replace(CONVERT(VARCHAR, DATE_TO_SEG , 106) , ' ' , '-') As DATE_TO_SEG ,"
							+" CURRENCY_ID_SEG,UNITS_ID_SEG,RESULT_STAT_ID_SEG,COMMENTS_SEG,RECORD_SEG_RANK"
							+" from zalvitro_segment_rec_master where record_seg_id='"+filDet.segDet[j].recID+"'";
						

						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader(); 
						if(myRd.Read())
						{
							if(!myRd.IsDBNull(8))
								filDet.segDet[j].comments = myRd.GetString(8);
							if(!myRd.IsDBNull(5))
								filDet.segDet[j].currencyID=(long)myRd.GetSqlDecimal(5);
                            
							if(!myRd.IsDBNull(3))
								filDet.segDet[j].dateFrom=myRd.GetString(3).ToString(); ;
							if(!myRd.IsDBNull(4))
								filDet.segDet[j].dateTo=myRd.GetString(4).ToString(); ;
							if(!myRd.IsDBNull(2))
								filDet.segDet[j].periodAsOn=(long)myRd.GetSqlDecimal(2);
							if(!myRd.IsDBNull(0))
								filDet.segDet[j].recID=(long)myRd.GetSqlDecimal(0);
							if(!myRd.IsDBNull(1))
								filDet.segDet[j].recordResultID=(long)myRd.GetSqlDecimal(1);
							if(!myRd.IsDBNull(9))
								filDet.segDet[j].recRank=(long)myRd.GetSqlDecimal(9);
							if(!myRd.IsDBNull(7))
								filDet.segDet[j].resultStatusID=(long)myRd.GetSqlDecimal(7);
							if(!myRd.IsDBNull(6))
								filDet.segDet[j].unitsID=(long)myRd.GetSqlDecimal(6);
						}
						myRd.Close();

						sqlCmdResType = "select result_type_desc from ZALVITRO_RESULT_TYPE_MASTER where result_type_id = '"+filDet.segDet[j].recordResultID+"'";
						myComm = new SqlCommand(sqlCmdResType, myConn);
						resRd = myComm.ExecuteReader();
						if(resRd.Read())
							if(!resRd.IsDBNull(0))
								filDet.segDet[j].record_result_type = resRd.GetString(0);
					
						resRd.Close();

						sqlCmdResStat="select result_stat_desc from ZALVITRO_RESULT_STAT_MASTER where result_stat_id='"+filDet.segDet[j].resultStatusID+"'";
						myComm=new SqlCommand(sqlCmdResStat,myConn);
						statRd = myComm.ExecuteReader();
						if(statRd.Read())
							if(!statRd.IsDBNull(0))
								filDet.segDet[j].resultStatus=statRd.GetString(0);
						statRd.Close();
					
						sqlCmdUnits="select units_desc from ZALVITRO_UNITS_MASTER where units_id='"+filDet.segDet[j].unitsID+"'";
						myComm=new SqlCommand(sqlCmdUnits,myConn);
						unitsRd=myComm.ExecuteReader();
						if(unitsRd.Read())
							filDet.segDet[j].units=unitsRd.GetString(0);
						unitsRd.Close();
		

						sqlCmdCur = "select currency_desc from ZALVITRO_CURRENCY_MASTER where currency_id='"+filDet.segDet[j].currencyID+"'";
						myComm=new SqlCommand(sqlCmdCur,myConn);
						curRd=myComm.ExecuteReader();
						if(curRd.Read())
							filDet.segDet[j].currdesc=curRd.GetString(0);
						curRd.Close();
					

		  

						//get the entity count for this record 
                        strQuery = "select count(segment_entity_id) from zalvitro_" + scripID + "_segment where record_seg_id='" + filDet.segDet[j].recID + "'";
						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader();
						if(myRd.Read())
							entCnt = myRd.GetInt32(0);
						myRd.Close();
						// Segment values are read in segment_entity_id order, giving the same
						// index alignment across segment records as the record values.
						strQuery="select SEGMENT_ENTITY_ID,SEGMENT_ENTITY_VALUE,COMMENTS from zalvitro_"+ scripID +"_segment where record_seg_id='"+filDet.segDet[j].recID+"'order by segment_entity_id";
						myComm = new SqlCommand(strQuery, myConn);
						myRd = myComm.ExecuteReader(); 
						i = 0;
						if(entCnt != 0)
						{
							filDet.segDet[j].entyDet = new Entity_Details[entCnt];
							while(myRd.Read())
							{
								filDet.segDet[j].entyDet[i]=new Entity_Details();
								filDet.segDet[j].entyDet[i].entityID=(long)myRd.GetSqlDecimal(0);
								if (myRd.IsDBNull(1))
									filDet.segDet[j].entyDet[i].isNull=true;
								else
									filDet.segDet[j].entyDet[i].entityValue=myRd.GetDouble(1);

								if (!myRd.IsDBNull(2))
									filDet.segDet[j].entyDet[i].entityValueComments = myRd.GetString(2);
								i++;
							}
						}
						else
						{
							// Empty segment record: one placeholder entity with code 202 and
							// isNull set.
							filDet.segDet[j].entyDet=new Entity_Details[1];
							filDet.segDet[j].entyDet[0]=new Entity_Details();
							filDet.segDet[j].entyDet[0].errorCode=202;
							filDet.segDet[j].entyDet[0].errorDescription="No segment entity items found.";
							filDet.segDet[j].entyDet[0].isNull=true;
						}
						myRd.Close();

						for(i=0;i<entCnt;i++)
						{
							// Segment entity name, comments and rank come from the segment master,
							// one query per entity.
							strQuery="select SEGMENT_ENTITY_DESC,COMMENTS,SEGMENT_ENTITY_RANK from zalvitro_segment_master where segment_entity_id='"+filDet.segDet[j].entyDet[i].entityID+"'";
							myComm = new SqlCommand(strQuery, myConn);
							myRd = myComm.ExecuteReader();
							if(myRd.Read())
							{
								if(!myRd.IsDBNull(1))
									filDet.segDet[j].entyDet[i].entityComments = myRd.GetString(1);
								if(!myRd.IsDBNull(0))
									filDet.segDet[j].entyDet[i].entityName=myRd.GetString(0);
								filDet.segDet[j].entyDet[i].entityRank=(long)myRd.GetSqlDecimal(2);
							}
							myRd.Close();
						}
					}
					// Reached only after every record and segment record loaded without an
					// exception.
					filDet.errorCode=0;
					filDet.errorDescription="You have successfully fetched the Previous Filing.";
				}
				else
				{
					filDet.errorCode=109;
					filDet.errorDescription="No Previous Filing found.";
				}
				myConn.Close();
			}

			catch(Exception ex)
			{
				filDet.errorCode=1000;
				// The description carries the exception's stack trace and message; Page_Load
				// HtmlEncodes it into errLabel.
				filDet.errorDescription="In chkuser try-catch."+"An exception has occurred at the application level,please click here for details"+ex.StackTrace +";"+ex.Message;
				myConn.Close();

			}

			return filDet;
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before the base Init handling
		/// runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Returns the quarter code whose Date_bgn and Date_end equal the given strings exactly,
		/// passed as parameters; no row or an error returns the qtrCode field unchanged (0 on a
		/// fresh page).
		/// </summary>
		public double getQtrCode(string startDate,string endDate)
		{ 
			string strQuery="";
			strQuery="select QtrCode from ZALVITRO_QTR_CODES where Date_bgn =@startDate and Date_end =@endDate";
			byte [] encodedDataAsBytes =System.Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(encodedDataAsBytes);  
			SqlConnection myConn = new SqlConnection(ConnectionString); 
			try
			{
				myConn.Open();
				SqlCommand myComm = new SqlCommand(strQuery, myConn);
				// A null string is sent as DBNull; under the default ANSI_NULLS setting an
				// equality test against NULL matches no row.
				myComm.Parameters.AddWithValue("@startDate", (object)startDate ?? DBNull.Value);
				myComm.Parameters.AddWithValue("@endDate", (object)endDate ?? DBNull.Value);
				SqlDataReader myRd = myComm.ExecuteReader();
				
				if(myRd.Read())
					this.qtrCode = (Double)myRd.GetSqlDouble(0);
				myRd.Close();
			}
			catch(Exception ex)
			{
				// Errors are written HtmlEncoded into the page output, and the method still
				// returns normally.
				this.Response.Write(HttpUtility.HtmlEncode(ex.Message+ex.StackTrace));
			}
			finally
			{
				// The connection closes in finally whether the query succeeded or not.
				myConn.Close();
			}
			return qtrCode;
		}
	}
}
