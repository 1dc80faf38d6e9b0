/*
 * Lets a signed-in user pick a company, see its newest stored pair of financial-year periods and
 * save a new pair. Choosing a company prefills the previous-year boxes from the latest stored
 * period and proposes a current year starting one day later. Submitting validates the four dates,
 * then inserts two RESULT_QUATER_MASTER rows that share one creation timestamp. getData and
 * currentStatus both read only the rows with the scrip's maximum creation timestamp, so each saved
 * pair is what they read next. The chosen scrip ID is carried between requests in
 * Session["scrip"], and each querying method decodes the connection string from a Base64 app
 * setting.
 */
namespace ExchangeAdmin.UpdateFinancialYear
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Web;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class UpdateFinYear : System.Web.UI.Page
    {
        public string ConnectionString;
   

        protected System.Data.SqlClient.SqlDataAdapter da = null;
        /// <summary>
        /// cmd1/rdr1 serve getData, cmd2/rdr2 the symbol lookup in submit, and cmd3/rdr3
        /// currentStatus. A new page object is built per request, so none of these carry values
        /// from one request to the next.
        /// </summary>
        private System.Data.SqlClient.SqlCommand cmd1;
        private System.Data.SqlClient.SqlDataReader rdr1;
        private String str;
		private System.Data.SqlClient.SqlCommand cmd2;
        private System.Data.SqlClient.SqlDataReader rdr2;
		private System.Data.SqlClient.SqlCommand cmd3;
        private System.Data.SqlClient.SqlDataReader rdr3;
        private SqlDataAdapter da1= new SqlDataAdapter();
        private DataSet ds1 = new DataSet();
        private DataTable dt1= new DataTable();
        private SqlDataAdapter da2= new SqlDataAdapter();
        private DataSet ds2 = new DataSet();
        private DataTable dt2= new DataTable();
        private SqlDataAdapter da3= new SqlDataAdapter();
        private DataSet ds3 = new DataSet();
        private DataTable dt3= new DataTable();

		/// <summary>
		/// PS, PE, CS and CE hold the previous and current start and end dates after getDateFormat.
		/// They are assigned only when the matching text box is non-empty.
		/// </summary>
		public string PS;
		public string PE;
		public string CS;
		public string CE;
		public string zalvitroQTRSYB;
		public string zalvitroUser_id;
        protected System.Web.UI.WebControls.Panel NA_pnl;
        protected System.Web.UI.WebControls.Panel finPanel_pnl;
        protected System.Web.UI.WebControls.Label preFinYear_lbl;
        protected System.Web.UI.WebControls.Label currFinYear_lbl;
        public string scrip;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Panel currentFinYear_pnl;
        protected System.Web.UI.WebControls.Panel input_pnl;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox preFinStartDt_txt;
        protected System.Web.UI.WebControls.Image imgCalendar1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox preFinEndDt_txt;
        protected System.Web.UI.WebControls.Image imgCalendar2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox currFinStartDt_txt;
        protected System.Web.UI.WebControls.Image imgCalendar3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox currFinEndDt_txt;
        protected System.Web.UI.WebControls.Image imgCalendar4;
        protected System.Web.UI.WebControls.Button submit_btn;
        protected System.Web.UI.WebControls.Button reset_btn;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.DropDownList companyDet_ddl;

        /// <summary>
        /// Starts false on every request, since the page object is new each time. getData sets it
        /// true when the company has a stored row, and the selection handler reads it straight
        /// after.
        /// </summary>
        public bool showPanel=false;
        /// <summary>
        /// Holds at most two periods from currentStatus, with the earlier end date in slot 0.
        /// </summary>
        private finYear[] FY;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Each calendar image gets an onclick that passes its text box's client ID, unquoted,
            // and a day-first pattern to popUpCalendar, plus a postback script naming the same ID.
            // This runs on every request, postbacks included.
            imgCalendar1.Attributes.Add("onclick", "javascript:return popUpCalendar(this," + getClientID1() + ", 'dd/mm/yyyy', '__doPostBack(\\'" + getClientID1() + "\\')')");
            imgCalendar2.Attributes.Add("onclick", "javascript:return popUpCalendar(this," + getClientID2() + ", 'dd/mm/yyyy', '__doPostBack(\\'" + getClientID2() + "\\')')");
            imgCalendar3.Attributes.Add("onclick", "javascript:return popUpCalendar(this," + getClientID3() + ", 'dd/mm/yyyy', '__doPostBack(\\'" + getClientID3() + "\\')')");
            imgCalendar4.Attributes.Add("onclick", "javascript:return popUpCalendar(this," + getClientID4() + ", 'dd/mm/yyyy', '__doPostBack(\\'" + getClientID4() + "\\')')");

            // The else branches bind to the inner if, so both session checks and the dropdown fill
            // run only on the first request. Postbacks go straight past them.
            if(!Page.IsPostBack) if(System.Web.HttpContext.Current.Session["CorpLoginID"] == null || System.Web.HttpContext.Current.Session["CorpLoginID"] == ""){System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");}
            else if(System.Web.HttpContext.Current.Session["evroTraID"] == null || System.Web.HttpContext.Current.Session["evroTraID"] == ""){System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");}
            else
            {
                // Only this first-load path shows the input panel and hides both result panels.
                // After that, the selection and submit handlers change visibility.
                FillCompanyDet();
                input_pnl.Visible = true;
                finPanel_pnl.Visible = false;
                NA_pnl.Visible = false;
            }
        }
        /// <summary>
        /// These four getters give the rendered client IDs used in the calendar scripts. The
        /// CalendarDate properties read and write the same four boxes.
        /// </summary>
        public string getClientID1()
        {
            return preFinStartDt_txt.ClientID;
        }
        public string getClientID2()
        {
            return preFinEndDt_txt.ClientID;
        }
        public string getClientID3()
        {
            return currFinStartDt_txt.ClientID;
        }
        public string getClientID4()
        {
            return currFinEndDt_txt.ClientID;
        }
        public string CalendarDate1
        {
            get
            {
                return preFinStartDt_txt.Text;
            }
            set
            {
                preFinStartDt_txt.Text = value;
            }
        }
        public string CalendarDate2
        {
            get
            {
                return preFinEndDt_txt.Text;
            }
            set
            {
                preFinEndDt_txt.Text = value;
            }
        }
        public string CalendarDate3
        {
            get
            {
                return currFinStartDt_txt.Text;
            }
            set
            {
                currFinStartDt_txt.Text = value;
            }
        }
        public string CalendarDate4
        {
            get
            {
                return currFinEndDt_txt.Text;
            }
            set
            {
                currFinEndDt_txt.Text = value;
            }
        }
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
            this.companyDet_ddl.SelectedIndexChanged += new System.EventHandler(this.companyDet_ddl_SelectedIndexChanged);
            this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
            this.reset_btn.Click += new System.EventHandler(this.reset_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        /// <summary>
        /// Clears all four date boxes. getData calls it first, so a company with no stored row does
        /// not keep the last company's dates; submit calls it after saving.
        /// </summary>
        private void reset()
        {
            preFinStartDt_txt.Text = "";
            preFinEndDt_txt.Text = "";
            currFinStartDt_txt.Text = "";
            currFinEndDt_txt.Text = "";
        }
        /// <summary>
        /// Fills the two status labels from the newest saved pair. The batch needs two rows:
        /// otherwise FY[1] stays null, the label step throws, and the catch writes the exception
        /// message into the response.
        /// </summary>
        private void currentStatus(int scripId)
        {
            try
            {
                int i=0;
                FY= new finYear[2];
                // Same decode as in the other methods: Base64 text, read back as ASCII bytes.
                byte[] key = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = System.Text.Encoding.ASCII.GetString(key);
                SqlConnection cnn =new SqlConnection(ConnectionString);
                str = "";
                // Takes at most two rows from the scrip's newest creation timestamp, ordered by
                // end date ascending. Slot 0 is therefore the earlier (previous) period and slot 1
                // the later one. The top 2 limit keeps i inside the array's two slots.
                str = "select top 2 rst_scrip_id, rst_from_dt as [fromdate], rst_to_dt as [todate] from RESULT_QUATER_MASTER where rst_scrip_id = @scrip_id and rst_created_dt = (select max(rst_created_dt) from RESULT_QUATER_MASTER where rst_scrip_id = @scrip_id) order by rst_to_dt asc";
                cmd3 = new System.Data.SqlClient.SqlCommand();
                cmd3.CommandText = str;
                cmd3.Parameters.Add(new SqlParameter("@scrip_id", scripId));
                cmd3.Connection = cnn;
                cnn.Open();
                rdr3 = cmd3.ExecuteReader();
                while (rdr3.Read()) 
                {
                    FY[i] = new finYear();
                    FY[i].fromDt = rdr3["fromdate"].ToString();
                    // Each value is made into text, parsed back with the current culture and
                    // written out day-first. In a .NET custom format the slash stands for the
                    // culture's date separator.
                    DateTime dDateFrom = Convert.ToDateTime(FY[i].fromDt);
                    FY[i].fromDt = dDateFrom.ToString("dd/MM/yyyy"); 
                    FY[i].toDt = rdr3["todate"].ToString();
                    DateTime dDateTo = Convert.ToDateTime(FY[i].toDt);
                    FY[i].toDt = dDateTo.ToString("dd/MM/yyyy");
                    i++;
                }
                rdr3.Close();
                cnn.Close();
                preFinYear_lbl.Text = "" + FY[0].fromDt + " To " + FY[0].toDt + "";
                currFinYear_lbl.Text = "" + FY[1].fromDt + " To " + FY[1].toDt + "";
            }
            catch (Exception e1)
            {
                Response.Write(e1.Message);
            }
        }
        private void reset_btn_Click(object sender, System.EventArgs e)
        {
            // Cancel does not clear the boxes; it leaves for the index page.
            Response.Redirect("../index.aspx");
        }
        private void FillCompanyDet()
        {
            try
            {
                string strSelPavail;
                byte[] key = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = System.Text.Encoding.ASCII.GetString(key);
                SqlConnection cnn =new SqlConnection(ConnectionString);
                strSelPavail = "select scrip_id,scrip_name from ZALVITRO_COMPANY_MASTER order by scrip_name asc";
                da = new SqlDataAdapter(strSelPavail, cnn);
                // Because the connection is opened here, Fill leaves it open, and the Close below
                // is what releases it.
                cnn.Open();
                DataSet ds = new DataSet();
                da.Fill(ds);
                if(ds.Tables[0].Rows.Count>0)
                {
                    companyDet_ddl.DataSource = ds;
                    companyDet_ddl.DataTextField= "scrip_name" ;
                    companyDet_ddl.DataValueField="scrip_id";
                    companyDet_ddl.DataBind();
                    // The placeholder is inserted after DataBind, at index 0 with value "0", which
                    // submit treats as "no company chosen". An empty company table adds no items
                    // and no placeholder.
                    companyDet_ddl.Items.Insert(0, new ListItem("------------ Select Company ------------", "0"));
                }
                cnn.Close();
           
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
        }
        private void companyDet_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // getData must run first, because it both prefills the boxes and sets showPanel, which
            // the branch below reads. Choosing the placeholder queries scrip 0.
            getData(Convert.ToInt32(companyDet_ddl.SelectedItem.Value));
            // Submit inserts this session value as the scrip ID, so the saved rows follow the
            // latest selection.
            Session["scrip"] = companyDet_ddl.SelectedItem.Value.ToString();
            if(showPanel) 
            {
                currentStatus(Convert.ToInt32(companyDet_ddl.SelectedItem.Value));
                finPanel_pnl.Visible = true;
                NA_pnl.Visible = false;
            }
            else
            {
                finPanel_pnl.Visible = false;
                NA_pnl.Visible = true;
            }
        }
        private void getData(int scripId)
        {
            try
            {
                reset();
                DateTime dDate;
                dDate = default(DateTime);
                byte[] key = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = System.Text.Encoding.ASCII.GetString(key);
                SqlConnection cnn =new SqlConnection(ConnectionString);
                str = "";
                // Reads the same newest batch, but takes one row ordered by end date descending,
                // so it gets that batch's later period. Its dates become the proposed previous
                // year.
                str = "select top 1 rst_scrip_id, rst_from_dt as [fromdate], rst_to_dt as [todate] from RESULT_QUATER_MASTER where rst_scrip_id = @scrip_id and rst_created_dt = (select max(rst_created_dt) from RESULT_QUATER_MASTER where rst_scrip_id = @scrip_id) order by rst_to_dt desc";
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.CommandText = str;
                cmd1.Parameters.Add(new SqlParameter("@scrip_id", scripId));
                cmd1.Connection = cnn;
                cnn.Open();
                rdr1 = cmd1.ExecuteReader();
                // With no row, showPanel stays false and the boxes are cleared, which makes the
                // selection handler show NA_pnl.
                if (rdr1.Read()) 
                {
                    showPanel=true;
                    // Column 0 is rst_scrip_id, so this tests the scrip column, not the dates read
                    // below.
                    if (!rdr1.IsDBNull(0)) 
                    {
                        dDate = Convert.ToDateTime(rdr1["fromdate"]);
                        preFinStartDt_txt.Text= dDate.ToString("dd/MM/yyyy");
                        dDate = Convert.ToDateTime(rdr1["todate"]);
                        preFinEndDt_txt.Text= dDate.ToString("dd/MM/yyyy");

                        //for next from date
                        DateFormater dFormat=new DateFormater();
                        DateFormater testDate = new DateFormater();
                        // The proposed current start is the previous end plus one day. The
                        // day-first end text goes through getDateFormat and is parsed, a day is
                        // added, and ToShortDateString renders it in the culture's short pattern.
                        // getDMYformate then swaps its first two parts.
                        string stDate = testDate.getDateFormat(preFinEndDt_txt.Text);
                        System.DateTime preEndDate = System.Convert.ToDateTime(stDate) ;
                        string nextFormatDate =preEndDate.AddDays(1).ToShortDateString();
                        currFinStartDt_txt.Text = nextFormatDate;
                        currFinStartDt_txt.Text = getDMYformate(currFinStartDt_txt.Text);

                        // The proposed current end comes from DateFormater.autoCurrFinYear, given
                        // the previous end text.
                        currFinEndDt_txt.Text=dFormat.autoCurrFinYear(preFinEndDt_txt.Text);
                    }
                    else reset();
                }
                else reset();
                rdr1.Close();
                cmd1.Cancel();
                cmd1.Dispose();
                cnn.Close();
            }
            catch (Exception e1)
            {
                Response.Write(e1.Message);
            }
        }
        /// <summary>
        /// Splits on '/' and rejoins the parts as integers in the order second, first, third, so
        /// leading zeros drop: parts 03, 07 and 15 come back as "7/3/15". Fewer than three parts,
        /// or a non-numeric one, throws; the message is written into the response and "" is
        /// returned.
        /// </summary>
        public string getDMYformate(string getPreFinYear)
        {
            String sqlDateFormate="";
            try
            {
                string [] dateSplit=new string [2];
                char[] splitter={'/'};
                dateSplit=getPreFinYear.Split(splitter);
                int dateStringMonth = Convert.ToInt32(dateSplit[0]);
                int dateStringDay = Convert.ToInt32(dateSplit[1]);
                int dateStringYr = Convert.ToInt32(dateSplit[2]);			
                sqlDateFormate= dateStringDay  + "/" + dateStringMonth + "/" + dateStringYr;
             }
            catch (Exception e1)
            {
                Response.Write(e1.Message);
            }
            return sqlDateFormate;
        }
        private void submit_btn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Postbacks skip Page_Load's session checks, so they are repeated here before
                // anything is written.
                if(System.Web.HttpContext.Current.Session["CorpLoginID"] == null || System.Web.HttpContext.Current.Session["CorpLoginID"] == ""){System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");}
                else if(System.Web.HttpContext.Current.Session["evroTraID"] == null || System.Web.HttpContext.Current.Session["evroTraID"] == ""){System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");}
                else
                {
                    byte[] key = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
                    ConnectionString = System.Text.Encoding.ASCII.GetString(key);
                    SqlConnection cnn =new SqlConnection(ConnectionString);
                    DateFormater dFormat=new DateFormater();
                    int err = 0;
                    // Once err is 1, every later check is skipped, so only the first problem's
                    // message is shown. The order is company, previous dates, current dates, then
                    // date ordering.
                    if (err == 0 && companyDet_ddl.SelectedItem.Value=="0") { err = 1; Message.MessageBox.Show("Please Select Company"); }
                    if (err == 0) 
                    { 
                        if(preFinStartDt_txt.Text=="")
                        {
                            err = 1; Message.MessageBox.Show("Start Date of Previous Financial Year cannot be blank");
                        }
                        else if(preFinEndDt_txt.Text=="")
                        {
                            err = 1; Message.MessageBox.Show("End Date of Previous Financial Year cannot be blank");
                        }
                        else
                        {
                            PS=dFormat.getDateFormat(preFinStartDt_txt.Text);
                            PE=dFormat.getDateFormat(preFinEndDt_txt.Text);
                        }
                    }
                    // PS to CE are assigned only in these else branches. Every path that leaves a
                    // box empty also sets err, so the comparisons below never parse an unset
                    // value.
                    if (err == 0) 
                    { 
                        if(currFinStartDt_txt.Text=="")
                        {
                             err = 1; Message.MessageBox.Show("Start Date of Current Financial Year cannot be blank");
                        }
                        else if(currFinEndDt_txt.Text=="")
                        {
                             err = 1; Message.MessageBox.Show("End Date of Current Financial Year cannot be blank");
                        }
                        else
                        {
                            CS=dFormat.getDateFormat(currFinStartDt_txt.Text);
                            CE=dFormat.getDateFormat(currFinEndDt_txt.Text);
                        }
                    }
                    // Rules kept: each year's start must be strictly before its end, and the
                    // current start strictly after the previous end. A previous year ending on day
                    // N with a current start on day N fails; N+1 passes, which matches getData's
                    // proposal.
                    if (err == 0 && Convert.ToDateTime(PS)>Convert.ToDateTime(PE)) { err = 1; Message.MessageBox.Show("End Date of Previous Financial Year should not be less than Start Date of Previous Financial Year"); }
                    if (err == 0 && Convert.ToDateTime(PS)==Convert.ToDateTime(PE)) { err = 1; Message.MessageBox.Show("Start Date of Previous Financial Year And End Date of Previous Financial Year cannot be same"); }
                    if (err == 0 && Convert.ToDateTime(CS)>Convert.ToDateTime(CE)) { err = 1; Message.MessageBox.Show("End date of Current Financial Year should not be less than Start Date Of Current Financial Year"); }
                    if (err == 0 && Convert.ToDateTime(CS)==Convert.ToDateTime(CE)) { err = 1; Message.MessageBox.Show("Start Date of Current Financial Year And End Date of Current Financial Year cannot be same"); }
                    if (err == 0 && Convert.ToDateTime(PE)>=Convert.ToDateTime(CS)) { err = 1; Message.MessageBox.Show("Start Date of Current Financial Year should be greater than End Date of Previous Financial Year"); }
                    if (err == 0)
                    {
                        DateTime TodayDate=DateTime.Today;
                        string date=TodayDate.Day.ToString();
                        string month= TodayDate.Month.ToString();
                        string year= TodayDate.Year.ToString();
                        string todaydate=date + "/" + month + "/" + year;		
                        DateFormater df = new DateFormater();
                        // One timestamp, to the second, is used for both inserts. The pair then
                        // shares RST_CREATED_DT and is read back together by the
                        // max(rst_created_dt) queries.
                        String InsCreateDT=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // The dates are converted again through getDateFormat and passed to SQL as
                        // strings, leaving the conversion to the server.
                        String currFromDt=df.getDateFormat(currFinStartDt_txt.Text);
                        String currToDt=df.getDateFormat(currFinEndDt_txt.Text);
                        String preFromDt=df.getDateFormat(preFinStartDt_txt.Text);
                        String preToDt=df.getDateFormat(preFinEndDt_txt.Text);
                        str = "select NSE_SYMBOL from zalvitro_company_master where scrip_id = @scrip_id";
                        cmd2 = new System.Data.SqlClient.SqlCommand();
                        cmd2.CommandText = str;
                        cmd2.Parameters.Add(new SqlParameter("@scrip_id", companyDet_ddl.SelectedItem.Value));
                        cmd2.Connection = cnn;
                        cnn.Open();
                        rdr2 = cmd2.ExecuteReader();
                        // The result of Read is not checked. With no matching company row, reading
                        // NSE_SYMBOL throws and the catch writes the message before any insert
                        // runs.
                        rdr2.Read();
                        zalvitroQTRSYB=rdr2["NSE_SYMBOL"].ToString();
                        zalvitroUser_id=Session["evroTraID"].ToString();
                        rdr2.Close();
                        cnn.Close();
                        DateTime InsCreateSyb=Convert.ToDateTime(InsCreateDT);
                        cnn.Open();
                        SqlCommand cmd4 = new SqlCommand();
                        cmd4.Connection  = cnn;
                        // The first insert stores the previous year. Readers order the pair by end
                        // date, not by insert order.
                        cmd4.CommandText = "insert into RESULT_QUATER_MASTER (RST_QUATER_SYMBOL,RST_FROM_DT,RST_CREATED_BY,RST_TO_DT,RST_SCRIP_ID,RST_CREATED_DT) values (@symbol,@fromDt,@createdBy,@toDt,@scripId,@createdDt)";
                        cmd4.Parameters.Add(new SqlParameter("@symbol", zalvitroQTRSYB));
                        cmd4.Parameters.Add(new SqlParameter("@fromDt", preFromDt));
                        cmd4.Parameters.Add(new SqlParameter("@createdBy", zalvitroUser_id));
                        cmd4.Parameters.Add(new SqlParameter("@toDt", preToDt));
                        // The scrip ID comes from Session["scrip"] as a string, not from the
                        // dropdown value used for the symbol lookup above.
                        cmd4.Parameters.Add(new SqlParameter("@scripId", Convert.ToString(Session["scrip"])));
                        cmd4.Parameters.Add(new SqlParameter("@createdDt", InsCreateDT));
                        cmd4.ExecuteNonQuery();
                        cnn.Close();
                        // Each insert runs on its own open of the same connection, with no
                        // transaction. If the second fails, the previous-year row is already
                        // stored.
                        cnn.Open();
                        SqlCommand cmd5 = new SqlCommand();
                        cmd5.Connection  = cnn;
                        cmd5.CommandText = "insert into RESULT_QUATER_MASTER (RST_QUATER_SYMBOL,RST_FROM_DT,RST_CREATED_BY,RST_TO_DT,RST_SCRIP_ID,RST_CREATED_DT) values (@symbol,@fromDt,@createdBy,@toDt,@scripId,@createdDt)";
                        cmd5.Parameters.Add(new SqlParameter("@symbol", zalvitroQTRSYB));
                        cmd5.Parameters.Add(new SqlParameter("@fromDt", currFromDt));
                        cmd5.Parameters.Add(new SqlParameter("@createdBy", zalvitroUser_id));
                        cmd5.Parameters.Add(new SqlParameter("@toDt", currToDt));
                        cmd5.Parameters.Add(new SqlParameter("@scripId", Convert.ToString(Session["scrip"])));
                        cmd5.Parameters.Add(new SqlParameter("@createdDt", InsCreateDT));
                        cmd5.ExecuteNonQuery();
                        cnn.Close();
                        reset();
                        Message.MessageBox.Show("Company's Previous And Current Financial Year Added Successfully");
                        input_pnl.Visible=false;
                        // The pair just saved now holds the newest creation timestamp, so this
                        // refreshes the status labels from it.
                        currentStatus(Convert.ToInt32(Session["scrip"]));
                    }
                }
            }
            catch (Exception e1)
            {
                Response.Write(e1.Message);
            }
        } 
    }
}
