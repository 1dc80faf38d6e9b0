/*
 * Shows one shareholding-pattern filing, picked by the Filling_ID query value, so it can be
 * checked before approval or rejection. Page_Load first checks the session and a rotating
 * salt-hash cookie. It then reads the filer's scrip, company name and quarter-end date with direct
 * SQL and fetches the structured filing through getverifiedDetails. Each of the nine headline
 * sections in that result becomes a DataTable bound to its own DataGrid, with the headline code
 * and name in paired labels. All cell text passes through HtmlText before any bold tags are added,
 * and InitializeComponent wires the approve and reject buttons and the Load handler.
 */
namespace EvroTra.approveFilings
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Text;
	using System.Diagnostics;
	using CryptoSysAPI;
	using GeneratingSaltlb;
	using System.Web.Mail;

     
	//-------------------------------------------------------------------------------------------
	//PROGRAM   :ShareholdingPattern
	//
	//OBJECTIVE :To verify and approve filings of ShareholdingPattern.
	//-------------------------------------------------------------------------------------------


	public partial class ShareholdingPattern : System.Web.UI.Page
	{
		
		/// <summary>
		/// Shared by every query in Page_Load; it is opened once, closed before getverifiedDetails
		/// runs, and closed again in the finally block.
		/// </summary>
		SqlConnection Conn=null;

		SqlCommand scmdShareholding;

		SqlDataAdapter daShareholding;

		/// <summary>
		/// Reused for each lookup, and each reader is closed before the next command runs on the
		/// same connection, because a SqlConnection allows only one open reader at a time by
		/// default.
		/// </summary>
		SqlDataReader drShareholding;

		/// <summary>
		/// Stays 0 when no user row matches the filing, and the company-name query then runs with
		/// scrip_id 0.
		/// </summary>
		long scripID;

		/// <summary>
		/// Connection holds the decoded connection string; ConnectionString, despite its name,
		/// holds the SQL text of the current query.
		/// </summary>
		string Connection, ConnectionString;

		SqlTransaction trans=null;

		public string dtDate, dtFileDate, strFileName;
		
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblcompName;
		protected System.Web.UI.WebControls.Label lblscripCode;
		protected System.Web.UI.WebControls.Label lblquarterEnded;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Holds the incoming "testvalue" cookie during the check and is then replaced by the new
		/// cookie sent back to the browser.
		/// </summary>
		HttpCookie cookie;
		protected System.Web.UI.WebControls.Label lblheadlinecode1;
		protected System.Web.UI.WebControls.Label lblheadline1;
		protected System.Web.UI.WebControls.DataGrid dgShareholding1;
		protected System.Web.UI.WebControls.Label lblheadlinecode2;
		protected System.Web.UI.WebControls.Label lblheadline2;
		protected System.Web.UI.WebControls.DataGrid dgshareholding2;
		protected System.Web.UI.WebControls.Label lblheadlinecode3;
		protected System.Web.UI.WebControls.Label lblheadline3;
		protected System.Web.UI.WebControls.DataGrid dgShareholding;
		protected System.Web.UI.WebControls.DataGrid dgshareholding3;
		protected System.Web.UI.WebControls.Label lblheadlinecode4;
		protected System.Web.UI.WebControls.Label lblheadline4;
		protected System.Web.UI.WebControls.DataGrid dgshareholding4;
		protected System.Web.UI.WebControls.Label lblheadlinecode5;
		protected System.Web.UI.WebControls.Label lblheadline5;
		protected System.Web.UI.WebControls.DataGrid dgshareholding5;
		protected System.Web.UI.WebControls.Button cmdApprove;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.Button cmdReject;
		protected System.Web.UI.WebControls.Label lblheadlinecode;
		protected System.Web.UI.WebControls.Label lblheadline;
		protected System.Web.UI.WebControls.Label lblheadlinecode6;
		protected System.Web.UI.WebControls.Label lblheadline6;
		protected System.Web.UI.WebControls.DataGrid dgshareholding6;
		protected System.Web.UI.WebControls.Label lblheadlinecode7;
		protected System.Web.UI.WebControls.Label lblheadline7;
		protected System.Web.UI.WebControls.Label lblheadlinecode8;
		protected System.Web.UI.WebControls.Label lblheadline8;
		protected System.Web.UI.WebControls.DataGrid dgshareholding7;
		protected System.Web.UI.WebControls.DataGrid dgshareholding8;

		/// <summary>
		/// Runs the steps in order: session guard, cookie check and salt rotation, header lookups,
		/// then nine grids. Every grid-building step indexes fixed positions (headlines 0 to 8,
		/// records 0 to 7), so the filing must have at least that shape.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// With no evroTraID in the session the user is sent to the login page;
			// Response.Redirect ends the request, so nothing below runs.
			if(System.Web.HttpContext.Current.Session["evroTraID"] == null)
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			else
			{
				string salt;
				Md5 md5Obj;
				string hash;
				// The salt saved in the session on the previous request is hashed here. The
				// browser must present the same uppercase hex MD5 in its cookie to prove it holds
				// the latest token.
				salt = Session["saltvalue"].ToString();
				md5Obj = Md5.Instance();
				md5Obj.Init();
				md5Obj.AddData(salt);
				// HexDigest gives lowercase or mixed hex, so ToUpper makes it match the uppercase
				// value written to the cookie below.
				hash = md5Obj.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				// A missing cookie gives null, which never equals the hash, so that case also
				// falls into the logout branch.
				string storedvalue =cookie == null ? null : cookie.Value;
				if(!hash.Equals(storedvalue))
				{
					// Abandoning the session before redirecting means the stale salt cannot be
					// tried again.
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// On success the token is rotated: a fresh random salt replaces the old one in
					// the session, and its uppercase MD5 goes back in the cookie. The cookie from
					// this request is therefore accepted only once.
					GeneratingSaltlb.generatingsalt saltGenerator;
					saltGenerator = new generatingsalt();
					string newSalt;
					newSalt =saltGenerator.returnrandomstring();
					// The session must be updated together with the cookie below, or the next
					// request would compare against the wrong salt and log the user out.
					Session["saltvalue"]=newSalt;
					Md5 newMd5Obj;
					newMd5Obj = Md5.Instance();
					newMd5Obj.Init();
					newMd5Obj.AddData(newSalt);
					string newHash;
					newHash = newMd5Obj.HexDigest().ToUpper();
					// A new HttpCookie with the same name overwrites the browser's previous value;
					// no expiry is set, so it is a session cookie.
					cookie = new HttpCookie("testvalue");
					cookie.Value=newHash;
					Response.Cookies.Add(cookie);
				}
			}

			//Put user code to initialize the page here
			byte[] conb;
			// The app setting is stored Base64-encoded and is turned back into text with ASCII
			// decoding before use.
			conb = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			Connection = System.Text.Encoding.ASCII.GetString(conb);

			// The connection object is created here but only opened inside the try block, so an
			// open failure is shown in lblmsg.
			Conn = new SqlConnection(Connection);

			// Convert.ToInt32 returns 0 for a missing query value, which then matches no filing in
			// the lookups below.
			intfillingID=Convert.ToInt32(Request.QueryString["Filling_ID"]);

			int intPosition = 0;
			try
			{
				Conn.Open();
				ConnectionString="";
				// The scrip is found through the user who made the filing: the inner query gives
				// that user, the outer one gives their SCRIP_ID.
				ConnectionString="SELECT SCRIP_ID FROM ZALVITRO_USER_MASTER WHERE USER_ID IN (SELECT USER_ID FROM ZALVITRO_SHAREHOLDING_MASTER WHERE FILLING_ID ="+intfillingID+")";
				scmdShareholding= new SqlCommand(ConnectionString , Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				// Only the first matching row is read. The SQL decimal is cast to long, which
				// drops any fractional part.
				if(drShareholding.Read())
					scripID = (long) drShareholding.GetSqlDecimal(0);
				drShareholding.Close();
				lblscripCode.Text = scripID.ToString();
				ConnectionString="";
				// The name label keeps its markup default when no company row matches.
				ConnectionString="select scrip_name from zalvitro_company_master where scrip_id=" + scripID;
				scmdShareholding= new SqlCommand(ConnectionString , Conn);
				drShareholding=scmdShareholding.ExecuteReader();
				if(drShareholding.Read())
					lblcompName.Text = drShareholding.GetString(0);
				
				drShareholding.Close();

				ConnectionString="";
				// SQL Server style 106 formats the date as day, abbreviated month and year, for
				// example "31 Mar 2010".
				ConnectionString="select convert(varchar,Quarter_Ended,106)  from zalvitro_shareholding_master where filling_id =" + intfillingID;
				scmdShareholding= new SqlCommand(ConnectionString , Conn);
				drShareholding = scmdShareholding.ExecuteReader();
				// If more than one row came back, the label would keep the last one.
				while(drShareholding.Read())
					lblquarterEnded.Text = drShareholding.GetString(0);
				drShareholding.Close();

				// Keeps the formatted quarter-end text in a field so other members of the page can
				// use it.
				quarter_end = lblquarterEnded.Text;

				// This empty instance is replaced at once by the result of getverifiedDetails.
				Shareholding_Details shareholdingDetails=new Shareholding_Details();
				// The connection is closed before the filing details are fetched. Closing an
				// already closed SqlConnection in the finally block does no harm.
				Conn.Close();
				shareholdingDetails=getverifiedDetails(intfillingID);

				// Headline 0 builds a seven-column table: six headers named after records 0 to 5
				// of its first category, plus a fixed percentage header.
				lblheadlinecode.Text=shareholdingDetails.headlineDetails[0].headlineCode;
				lblheadline.Text=shareholdingDetails.headlineDetails[0].headlineName;

				// Column names come from record names, so two records with the same name would
				// make Columns.Add throw DuplicateNameException and drop into the catch block.
				DataColumn dtColumn = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[0].recordName);
				dtTable.Columns.Add(dtColumn);
						
				DataColumn dtColumn1 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[1].recordName);
				dtTable.Columns.Add(dtColumn1);

				DataColumn dtColumn2 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[2].recordName);
				dtTable.Columns.Add(dtColumn2);

				DataColumn dtColumn3 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[3].recordName);
				dtTable.Columns.Add(dtColumn3);

				DataColumn dtColumn4 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[4].recordName);
				dtTable.Columns.Add(dtColumn4);

				DataColumn dtColumn5 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[5].recordName);
				dtTable.Columns.Add(dtColumn5);

				// The seventh column has a literal name, so it cannot clash with the record names.
				DataColumn dtColumn6 = new DataColumn("Total Shareholding as a Percentage of total number of shares");
				dtTable.Columns.Add(dtColumn6);

				// Extra sub-header row that fills only the last two cells, with the names of
				// records 6 and 7. The column headed by record 5's name therefore shows record 6's
				// values.
				DataRow drNew = dtTable.NewRow();
				drNew[5]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[6].recordName;
				drNew[6]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[7].recordName;
				dtTable.Rows.Add(drNew);
				// Every category becomes a data row, including category 0, whose record names also
				// supplied the headers.
				for(int i=0;i<shareholdingDetails.headlineDetails[0].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable.NewRow();

					// Only the codes "(A)", "(B)" and "(C)" mark group rows, which show their code
					// and name in bold.
					if(shareholdingDetails.headlineDetails[0].categoryDetails[i].categoryCode == "(A)" ||  shareholdingDetails.headlineDetails[0].categoryDetails[i].categoryCode == "(B)" ||  shareholdingDetails.headlineDetails[0].categoryDetails[i].categoryCode == "(C)")
					{
						// The text is encoded first and the bold tags are added afterwards, so the
						// tags are the only markup that reaches the grid.
						dr[0]= "<b>" + HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].categoryCode) + "</b>";
						dr[1]= "<b>" + HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].CategoryName) + "</b>";
					}
					else
					{
						dr[0]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].categoryCode);
						dr[1]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].CategoryName);
					}
							// Cells 2 to 4 take records 2 to 4, and cells 5 and 6 take records 6
							// and 7; record 5's value is not placed in any cell.
							dr[2]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].recordDetails[2].recordValue);
							dr[3]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].recordDetails[3].recordValue);
							dr[4]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].recordDetails[4].recordValue);
							dr[5]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].recordDetails[6].recordValue);
							dr[6]= HtmlText(shareholdingDetails.headlineDetails[0].categoryDetails[i].recordDetails[7].recordValue);
							dtTable.Rows.Add(dr);

				}
				// dtTable has no constructor call in this method, so it must already exist as a
				// member before this code runs.
				dgShareholding.DataSource=dtTable;
				dgShareholding.DataBind();


				// Headlines 1 to 3 share one four-column layout: a serial number, the category
				// name, and records 2 and 3.
				DataTable dtTable1 = new DataTable("newsharedoldingS");

				lblheadlinecode1.Text=shareholdingDetails.headlineDetails[1].headlineCode;
				lblheadline1.Text=shareholdingDetails.headlineDetails[1].headlineName;

				DataColumn dtColumn10 = new DataColumn(shareholdingDetails.headlineDetails[1].categoryDetails[0].recordDetails[0].recordName);
				dtTable1.Columns.Add(dtColumn10);
						
				DataColumn dtColumn11 = new DataColumn(shareholdingDetails.headlineDetails[1].categoryDetails[0].recordDetails[1].recordName);
				dtTable1.Columns.Add(dtColumn11);

				DataColumn dtColumn12 = new DataColumn(shareholdingDetails.headlineDetails[1].categoryDetails[0].recordDetails[2].recordName);
				dtTable1.Columns.Add(dtColumn12);

				DataColumn dtColumn13 = new DataColumn(shareholdingDetails.headlineDetails[1].categoryDetails[0].recordDetails[3].recordName);
				dtTable1.Columns.Add(dtColumn13);

				// The serial counter restarts at 0 for each headline.
				int SrNo=0;
				for(int i=0;i<shareholdingDetails.headlineDetails[1].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable1.NewRow();
					// Only rows whose record 1 value is empty get the next number. Rows with an
					// empty name or named "Total" have their number blanked, but the counter has
					// still moved. For example, names "X", "", "Y" with empty record 1 values show
					// 1, blank, 3.
					if(shareholdingDetails.headlineDetails[1].categoryDetails[i].recordDetails[1].recordValue == "")
					{
						SrNo++;
						dr[0]=SrNo;
					}
					dr[1]=HtmlText(shareholdingDetails.headlineDetails[1].categoryDetails[i].CategoryName);
					// The name has already been HTML-encoded, but empty text and the word "Total"
					// are unchanged by encoding, so these tests still work.
					if(dr[1].ToString()=="")
						dr[0]="";
					// The total row is shown in bold and never carries a serial number.
					if(dr[1].ToString()=="Total")
					{
						dr[1]="<b>" +HtmlText(shareholdingDetails.headlineDetails[1].categoryDetails[i].CategoryName)+ "</b>";
						dr[0]="";
					}
					dr[2]= HtmlText(shareholdingDetails.headlineDetails[1].categoryDetails[i].recordDetails[2].recordValue);
					dr[3]= HtmlText(shareholdingDetails.headlineDetails[1].categoryDetails[i].recordDetails[3].recordValue);
					dtTable1.Rows.Add(dr);
				}
				dgShareholding1.DataSource=dtTable1;
				dgShareholding1.DataBind();



				// Same pattern as headline 1, using headline 2's labels and records.
				DataTable dtTable2 = new DataTable("newsharedoldingS1");

				lblheadlinecode2.Text=shareholdingDetails.headlineDetails[2].headlineCode;
				lblheadline2.Text=shareholdingDetails.headlineDetails[2].headlineName;

				DataColumn dtColumn20 = new DataColumn(shareholdingDetails.headlineDetails[2].categoryDetails[0].recordDetails[0].recordName);
				dtTable2.Columns.Add(dtColumn20);
						
				DataColumn dtColumn21 = new DataColumn(shareholdingDetails.headlineDetails[2].categoryDetails[0].recordDetails[1].recordName);
				dtTable2.Columns.Add(dtColumn21);

				DataColumn dtColumn22 = new DataColumn(shareholdingDetails.headlineDetails[2].categoryDetails[0].recordDetails[2].recordName);
				dtTable2.Columns.Add(dtColumn22);

				DataColumn dtColumn23 = new DataColumn(shareholdingDetails.headlineDetails[2].categoryDetails[0].recordDetails[3].recordName);
				dtTable2.Columns.Add(dtColumn23);
				SrNo=0;
				for(int i=0;i<shareholdingDetails.headlineDetails[2].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable2.NewRow();
					if(shareholdingDetails.headlineDetails[2].categoryDetails[i].recordDetails[1].recordValue == "")
					{
						SrNo++;
						dr[0]=SrNo;
					}
					dr[1]=HtmlText(shareholdingDetails.headlineDetails[2].categoryDetails[i].CategoryName);
					if(dr[1].ToString()=="")
						dr[0]="";
					if(dr[1].ToString()=="Total")
					{
						dr[1]="<b>" +HtmlText(shareholdingDetails.headlineDetails[2].categoryDetails[i].CategoryName)+ "</b>";
						dr[0]="";
					}
					dr[2]= HtmlText(shareholdingDetails.headlineDetails[2].categoryDetails[i].recordDetails[2].recordValue);
					dr[3]= HtmlText(shareholdingDetails.headlineDetails[2].categoryDetails[i].recordDetails[3].recordValue);
					dtTable2.Rows.Add(dr);
				}
				dgshareholding2.DataSource=dtTable2;
				dgshareholding2.DataBind();

				// Same pattern as headline 1, using headline 3's labels and records.
				DataTable dtTable3 = new DataTable("newsharedoldingS2");

				lblheadlinecode3.Text=shareholdingDetails.headlineDetails[3].headlineCode;
				lblheadline3.Text=shareholdingDetails.headlineDetails[3].headlineName;

				DataColumn dtColumn30= new DataColumn(shareholdingDetails.headlineDetails[3].categoryDetails[0].recordDetails[0].recordName);
				dtTable3.Columns.Add(dtColumn30);
						
				DataColumn dtColumn31 = new DataColumn(shareholdingDetails.headlineDetails[3].categoryDetails[0].recordDetails[1].recordName);
				dtTable3.Columns.Add(dtColumn31);

				DataColumn dtColumn32 = new DataColumn(shareholdingDetails.headlineDetails[3].categoryDetails[0].recordDetails[2].recordName);
				dtTable3.Columns.Add(dtColumn32);

				DataColumn dtColumn33 = new DataColumn(shareholdingDetails.headlineDetails[3].categoryDetails[0].recordDetails[3].recordName);
				dtTable3.Columns.Add(dtColumn33);
				SrNo=0;
				for(int i=0;i<shareholdingDetails.headlineDetails[3].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable3.NewRow();
					if(shareholdingDetails.headlineDetails[3].categoryDetails[i].recordDetails[1].recordValue == "")
					{
						SrNo++;
						dr[0]=SrNo;
					}
					dr[1]=HtmlText(shareholdingDetails.headlineDetails[3].categoryDetails[i].CategoryName);
					if(dr[1].ToString()=="")
						dr[0]="";
					if(dr[1].ToString()=="Total")
					{
						dr[1]="<b>" +HtmlText(shareholdingDetails.headlineDetails[3].categoryDetails[i].CategoryName)+ "</b>";
						dr[0]="";
					}
					dr[2]= HtmlText(shareholdingDetails.headlineDetails[3].categoryDetails[i].recordDetails[2].recordValue);
					dr[3]= HtmlText(shareholdingDetails.headlineDetails[3].categoryDetails[i].recordDetails[3].recordValue);
					dtTable3.Rows.Add(dr);
				}
				dgshareholding3.DataSource=dtTable3;
				dgshareholding3.DataBind();
		
				// Headlines 4 and 5 follow the numbered pattern of headline 1 but add a fifth
				// column holding record 4.
				DataTable dtTable4 = new DataTable("newsharedoldingS3");

				lblheadlinecode4.Text=shareholdingDetails.headlineDetails[4].headlineCode;
				lblheadline4.Text=shareholdingDetails.headlineDetails[4].headlineName;

				// Record 4 of the first category names the extra fifth column.
				DataColumn dtColumn41 = new DataColumn(shareholdingDetails.headlineDetails[4].categoryDetails[0].recordDetails[0].recordName);
				dtTable4.Columns.Add(dtColumn41);

				DataColumn dtColumn42 = new DataColumn(shareholdingDetails.headlineDetails[4].categoryDetails[0].recordDetails[1].recordName);
				dtTable4.Columns.Add(dtColumn42);

				DataColumn dtColumn43 = new DataColumn(shareholdingDetails.headlineDetails[4].categoryDetails[0].recordDetails[2].recordName);
				dtTable4.Columns.Add(dtColumn43);

				DataColumn dtColumn44 = new DataColumn(shareholdingDetails.headlineDetails[4].categoryDetails[0].recordDetails[3].recordName);
				dtTable4.Columns.Add(dtColumn44);

				DataColumn dtColumn45 = new DataColumn(shareholdingDetails.headlineDetails[4].categoryDetails[0].recordDetails[4].recordName);
				dtTable4.Columns.Add(dtColumn45);

				SrNo=0;			
				for(int i=0;i<shareholdingDetails.headlineDetails[4].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable4.NewRow();
					if(shareholdingDetails.headlineDetails[4].categoryDetails[i].recordDetails[1].recordValue == "")
					{
						SrNo++;
						dr[0]=SrNo;
					}
					dr[1]=HtmlText(shareholdingDetails.headlineDetails[4].categoryDetails[i].CategoryName);
					if(dr[1].ToString()=="")
						dr[0]="";
					if(dr[1].ToString()=="Total")
					{
						dr[1]="<b>" +HtmlText(shareholdingDetails.headlineDetails[4].categoryDetails[i].CategoryName)+ "</b>";
						dr[0]="";
					}
					dr[2]= HtmlText(shareholdingDetails.headlineDetails[4].categoryDetails[i].recordDetails[2].recordValue);
					dr[3]= HtmlText(shareholdingDetails.headlineDetails[4].categoryDetails[i].recordDetails[3].recordValue);
					dr[4]= HtmlText(shareholdingDetails.headlineDetails[4].categoryDetails[i].recordDetails[4].recordValue);
					dtTable4.Rows.Add(dr);
				}
				dgshareholding4.DataSource=dtTable4;
				dgshareholding4.DataBind();

				// Uses the same table name as the previous table; that does not matter, because
				// each table stands alone and is not added to a DataSet.
				DataTable dtTable5 = new DataTable("newsharedoldingS3");

				lblheadlinecode5.Text=shareholdingDetails.headlineDetails[5].headlineCode;
				lblheadline5.Text=shareholdingDetails.headlineDetails[5].headlineName;

				DataColumn dtColumn50= new DataColumn(shareholdingDetails.headlineDetails[5].categoryDetails[0].recordDetails[0].recordName);
				dtTable5.Columns.Add(dtColumn50);
						
				DataColumn dtColumn51 = new DataColumn(shareholdingDetails.headlineDetails[5].categoryDetails[0].recordDetails[1].recordName);
				dtTable5.Columns.Add(dtColumn51);

				DataColumn dtColumn52 = new DataColumn(shareholdingDetails.headlineDetails[5].categoryDetails[0].recordDetails[2].recordName);
				dtTable5.Columns.Add(dtColumn52);

				DataColumn dtColumn53 = new DataColumn(shareholdingDetails.headlineDetails[5].categoryDetails[0].recordDetails[3].recordName);
				dtTable5.Columns.Add(dtColumn53);

				DataColumn dtColumn54 = new DataColumn(shareholdingDetails.headlineDetails[5].categoryDetails[0].recordDetails[4].recordName);
				dtTable5.Columns.Add(dtColumn54);

				SrNo=0;			
				for(int i=0;i<shareholdingDetails.headlineDetails[5].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable5.NewRow();
					if(shareholdingDetails.headlineDetails[5].categoryDetails[i].recordDetails[1].recordValue == "")
					{
						SrNo++;
						dr[0]=SrNo;
					}
					dr[1]=HtmlText(shareholdingDetails.headlineDetails[5].categoryDetails[i].CategoryName);
					if(dr[1].ToString()=="")
						dr[0]="";
					if(dr[1].ToString()=="Total")
					{
						dr[1]="<b>" +HtmlText(shareholdingDetails.headlineDetails[5].categoryDetails[i].CategoryName)+ "</b>";
						dr[0]="";
					}
					dr[2]= HtmlText(shareholdingDetails.headlineDetails[5].categoryDetails[i].recordDetails[2].recordValue);
					dr[3]= HtmlText(shareholdingDetails.headlineDetails[5].categoryDetails[i].recordDetails[3].recordValue);
					dr[4]= HtmlText(shareholdingDetails.headlineDetails[5].categoryDetails[i].recordDetails[4].recordValue);
					dtTable5.Rows.Add(dr);
				}
				dgshareholding5.DataSource=dtTable5;
				dgshareholding5.DataBind();

				
				// Headlines 6 to 8 reuse headline 0's seven-column layout: the headers and the
				// sub-header row come from headline 0, while only the labels and data come from
				// their own headline.
				DataTable dtTable6 = new DataTable("newsharedoldingS");

				lblheadlinecode6.Text=shareholdingDetails.headlineDetails[6].headlineCode;
				lblheadline6.Text=shareholdingDetails.headlineDetails[6].headlineName;

				// Column names are read from headline 0, not headline 6, so these grids always
				// carry headline 0's headings.
				DataColumn dtColumn60 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[0].recordName);
				dtTable6.Columns.Add(dtColumn60);
						
				DataColumn dtColumn61 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[1].recordName);
				dtTable6.Columns.Add(dtColumn61);

				DataColumn dtColumn62 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[2].recordName);
				dtTable6.Columns.Add(dtColumn62);

				DataColumn dtColumn63 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[3].recordName);
				dtTable6.Columns.Add(dtColumn63);

				DataColumn dtColumn64 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[4].recordName);
				dtTable6.Columns.Add(dtColumn64);

				DataColumn dtColumn65 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[5].recordName);
				dtTable6.Columns.Add(dtColumn65);

				DataColumn dtColumn66 = new DataColumn("Total Shareholding as a Percentage of total number of shares");
				dtTable6.Columns.Add(dtColumn66);

				// Repeats headline 0's sub-header row, so this grid lines up with the first one.
				DataRow drNew1 = dtTable6.NewRow();
				drNew1[5]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[6].recordName;
				drNew1[6]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[7].recordName;
				dtTable6.Rows.Add(drNew1);
				for(int i=0;i<shareholdingDetails.headlineDetails[6].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable6.NewRow();
					// Unlike headline 0, these rows take their code and name from record values 0
					// and 1, not from the category fields.
					dr[0]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[0].recordValue);
					// The "Total" test runs on the raw record value with Equals, so record 1 must
					// not be null. A null here throws, and the remaining grids are not built.
					if(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[1].recordValue.Equals("Total"))
						dr[1]= "<b>" + HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[1].recordValue) + "</b>";
					else	
						dr[1]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[1].recordValue);
							dr[2]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[2].recordValue);
							dr[3]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[3].recordValue);
							dr[4]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[4].recordValue);
							dr[5]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[6].recordValue);
							dr[6]= HtmlText(shareholdingDetails.headlineDetails[6].categoryDetails[i].recordDetails[7].recordValue);
							dtTable6.Rows.Add(dr);

				}
				dgshareholding6.DataSource=dtTable6;
				dgshareholding6.DataBind();

				// Same layout as headline 6, filled from headline 7.
				DataTable dtTable7 = new DataTable("newsharedoldingS");

				lblheadlinecode7.Text=shareholdingDetails.headlineDetails[7].headlineCode;
				lblheadline7.Text=shareholdingDetails.headlineDetails[7].headlineName;

				DataColumn dtColumn70 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[0].recordName);
				dtTable7.Columns.Add(dtColumn70);
						
				DataColumn dtColumn71 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[1].recordName);
				dtTable7.Columns.Add(dtColumn71);

				DataColumn dtColumn72 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[2].recordName);
				dtTable7.Columns.Add(dtColumn72);

				DataColumn dtColumn73 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[3].recordName);
				dtTable7.Columns.Add(dtColumn73);

				DataColumn dtColumn74 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[4].recordName);
				dtTable7.Columns.Add(dtColumn74);

				DataColumn dtColumn75 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[5].recordName);
				dtTable7.Columns.Add(dtColumn75);

				DataColumn dtColumn76 = new DataColumn("Total Shareholding as a Percentage of total number of shares");
				dtTable7.Columns.Add(dtColumn76);

				DataRow drNew2 = dtTable7.NewRow();
				drNew2[5]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[6].recordName;
				drNew2[6]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[7].recordName;
				dtTable7.Rows.Add(drNew2);
				for(int i=0;i<shareholdingDetails.headlineDetails[7].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable7.NewRow();
					dr[0]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[0].recordValue);
					if(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[1].recordValue.Equals("Total") )
						dr[1]= "<b>" + HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[1].recordValue) + "</b>";
					else
						dr[1]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[1].recordValue);
							dr[2]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[2].recordValue);
							dr[3]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[3].recordValue);
							dr[4]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[4].recordValue);
							dr[5]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[6].recordValue);
							dr[6]= HtmlText(shareholdingDetails.headlineDetails[7].categoryDetails[i].recordDetails[7].recordValue);
							dtTable7.Rows.Add(dr);

				}
				dgshareholding7.DataSource=dtTable7;
				dgshareholding7.DataBind();

				
				// Same layout as headline 6, filled from headline 8.
				DataTable dtTable8 = new DataTable("newsharedoldingS");

				lblheadlinecode8.Text=shareholdingDetails.headlineDetails[8].headlineCode;
				lblheadline8.Text=shareholdingDetails.headlineDetails[8].headlineName;

				DataColumn dtColumn80 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[0].recordName);
				dtTable8.Columns.Add(dtColumn80);
						
				DataColumn dtColumn81 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[1].recordName);
				dtTable8.Columns.Add(dtColumn81);

				DataColumn dtColumn82 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[2].recordName);
				dtTable8.Columns.Add(dtColumn82);

				DataColumn dtColumn83 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[3].recordName);
				dtTable8.Columns.Add(dtColumn83);

				DataColumn dtColumn84 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[4].recordName);
				dtTable8.Columns.Add(dtColumn84);

				DataColumn dtColumn85 = new DataColumn(shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[5].recordName);
				dtTable8.Columns.Add(dtColumn85);

				DataColumn dtColumn86 = new DataColumn("Total Shareholding as a Percentage of total number of shares");
				dtTable8.Columns.Add(dtColumn86);

				DataRow drNew3 = dtTable8.NewRow();
				drNew3[5]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[6].recordName;
				drNew3[6]=shareholdingDetails.headlineDetails[0].categoryDetails[0].recordDetails[7].recordName;
				dtTable8.Rows.Add(drNew3);
				for(int i=0;i<shareholdingDetails.headlineDetails[8].categoryDetails.Length;i++)
				{
					DataRow dr = dtTable8.NewRow();
					dr[0]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[0].recordValue);
					if(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[1].recordValue.Equals("Total") )
						dr[1]= "<b>" + HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[1].recordValue) + "</b>";
					else
						dr[1]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[1].recordValue);
							dr[2]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[2].recordValue);
							dr[3]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[3].recordValue);
							dr[4]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[4].recordValue);
							dr[5]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[6].recordValue);
							dr[6]= HtmlText(shareholdingDetails.headlineDetails[8].categoryDetails[i].recordDetails[7].recordValue);
							dtTable8.Rows.Add(dr);

				}
				dgshareholding8.DataSource=dtTable8;
				dgshareholding8.DataBind();

			}
			catch(Exception ex)
			{
				// Any failure in the lookups or grid building lands here, for example a filing
				// with fewer than nine headlines or fewer than eight records. The grids after that
				// point stay unbound, and the message and stack trace are shown in lblmsg.
				lblmsg.Text= ex.Message + ex.StackTrace;
			}
			finally
			{
				// Runs on success and on failure alike.
				Conn.Close();
			}
		}

		/// <summary>
		/// Convert.ToString turns null into an empty string, so a missing value shows as a blank
		/// cell; HtmlEncode then escapes characters such as angle brackets and ampersands.
		/// </summary>
		private static string HtmlText(object value)
		{
			return HttpUtility.HtmlEncode(Convert.ToString(value));
		}


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and button handlers are
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Leaving out the base call would stop the page's own Init processing.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdApprove.Click += new System.EventHandler(this.cmdApprove_Click);
			this.cmdReject.Click += new System.EventHandler(this.cmdReject_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
