/*
 * Maintains entity master records: lists them in a pageable grid, loads one into the form for
 * editing, and inserts or updates through stored procedures. Page_Load first requires a session
 * admin id and a "testvalue" cookie equal to the uppercase MD5 hex of the session salt. When both
 * are present, it replaces the salt and cookie with a new pair on every response. The first load
 * fills the parent-entity and industry dropdowns and the grid, and later postbacks rely on view
 * state. The Add button's text sets the mode: "Add New" inserts, while any other text (set to
 * "Save" by the edit command) updates the row whose id is in txtHeadLineCode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;

namespace EvroTra.zalvitroEntityMaster
{
    public class zalvitroEntityMaster : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtRank;
        protected System.Web.UI.WebControls.Button btnAddNew;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblHeadLineType;
        protected System.Web.UI.WebControls.Label lbActive;
        protected System.Web.UI.WebControls.RadioButtonList rbActive;
        protected System.Web.UI.WebControls.Label lblHeadLineRank;
        protected System.Web.UI.WebControls.Label lblDisplay;
        private SqlConnection Conn;
        private SqlCommand cmd;
        private SqlCommand cmdInsert;
        private SqlCommand cmdUpdate;
        private SqlDataAdapter damp;
        protected System.Web.UI.WebControls.DataGrid dgHeadLine;
        private SqlDataReader dr;
        protected System.Web.UI.WebControls.Label lblSupress;
        protected System.Web.UI.WebControls.Label lblIsHead;
        protected System.Web.UI.WebControls.Label lblComments;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtXBRL;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList drpEntityunder;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList drpIndustry;
        protected System.Web.UI.WebControls.TextBox txtComments;
        protected System.Web.UI.WebControls.RadioButtonList rMandatory;
        protected System.Web.UI.WebControls.RadioButtonList rSupr;
        protected System.Web.UI.WebControls.RadioButtonList rHead;
        /// <summary>
        /// Static, so one value is shared by every user and request; dgHeadLine_EditCommand sets it
        /// to the id of the row being edited.
        /// </summary>
        static long lngEntityId;
        protected System.Web.UI.WebControls.Label lblHeadLineCode;
        protected System.Web.UI.WebControls.TextBox txtHeadLineCode;
        protected HttpCookie cookie;
        /// <summary>
        /// Filled on every Page_Load before any event handler runs, since every database method
        /// here builds its connection from it.
        /// </summary>
        private string ConnectionString = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
     			// Without a signed-in admin id the request goes to the login page;
     			// Response.Redirect(string) ends the request, so nothing below runs.
     			if(System.Web.HttpContext.Current.Session["evroTraID"]==null)
				{
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
                else
                { 
                    // Hashes the session salt and compares it with the cookie set by the login
                    // page or by the previous response. A cookie from an older response no longer
                    // matches, and the session is abandoned.
                    string sValue = Session["saltvalue"].ToString();
                    CryptoSysAPI.Md5 objmd5createsalt = CryptoSysAPI.Md5.Instance();
                    objmd5createsalt.Init();
                    objmd5createsalt.AddData(sValue);
                    string encrpSaltValue = (objmd5createsalt.HexDigest()).ToUpper();
                    cookie = Request.Cookies["testvalue"];
                    string csValue = cookie.Value;
                    if (!encrpSaltValue.Equals(csValue))
                    {
                        Session.Abandon();
                        System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
                    }
                    else
                    {
                        // Rotates the salt by putting a new random string in session and its
                        // uppercase MD5 hex in a fresh cookie, which the next request must send
                        // back.
                        GeneratingSaltlb.generatingsalt saltgenerate = new GeneratingSaltlb.generatingsalt();
                        string newsaltvalue = saltgenerate.returnrandomstring();
                        Session["saltvalue"] = newsaltvalue;
                        CryptoSysAPI.Md5 objmd5createsalt1 = CryptoSysAPI.Md5.Instance();
                        objmd5createsalt1.Init();
                        objmd5createsalt1.AddData(newsaltvalue);
                        string encrpSaltValue1 =(objmd5createsalt1.HexDigest()).ToUpper();
                        cookie = new HttpCookie("testvalue");
                        cookie.Value = encrpSaltValue1;
                        Response.Cookies.Add(cookie);
                    }
                }
                // Decoded the same way as on the login page: Base64 of the connection string's
                // ASCII text.
                byte[] serverDetail = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = System.Text.ASCIIEncoding.ASCII.GetString(serverDetail);

                btnAddNew.Attributes.Add("OnClick", "return ValidateFormField();");

            // Lists are bound only on the first load. On postbacks their items and selections come
            // back from view state, and rebinding here would wipe the user's choices before the
            // click handlers read them.
            if (!this.Page.IsPostBack)
            {
                FillRecordUnder();   
                FillIndustry();
                FillGrid();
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

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            this.dgHeadLine.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgHeadLine_PageIndexChanged);
            this.dgHeadLine.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgHeadLine_EditCommand);
            this.dgHeadLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgHeadLine_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Binds every entity as a possible parent. The placeholder with value "0" is inserted only
        /// when at least one row exists, so an empty table leaves the list with no items.
        /// </summary>
        private void FillRecordUnder()
        {
            try
            {
                string strSql="";
                Conn = new SqlConnection(ConnectionString);
                strSql = "SELECT ENTITY_ID,ENTITY_NAME FROM ZALVITRO_ENTITY_MASTER";

                this.damp = new SqlDataAdapter(strSql, this.Conn);
                Conn.Open();
                DataSet ds = new DataSet();
                this.damp.Fill(ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.drpEntityunder.DataSource = ds;
                    this.drpEntityunder.DataTextField = "ENTITY_Name";
                    this.drpEntityunder.DataValueField = "ENTITY_ID";
                    this.drpEntityunder.DataBind();
                    this.drpEntityunder.Items.Insert(0, new ListItem("---Select Record Under---", "0"));

                }
            }
            catch (Exception ex)
            {
                // Errors are shown in lblDisplay rather than thrown, and finally still closes the
                // connection and disposes the adapter.
                lblDisplay.Text = ex.Message;
            }
            finally
            {
                this.Conn.Close();
                this.damp.Dispose();
            }
        }
        /// <summary>
        /// Same pattern as FillRecordUnder, but for industries, and again the "0" placeholder is
        /// added only when rows exist.
        /// </summary>
        private void FillIndustry()
        {
            try
            {
                string strSql = "";
                Conn = new SqlConnection(ConnectionString);
                strSql = "SELECT INDUSTRY_ID,INDUSTRY_DESC FROM ZALVITRO_INDUSTRY_MASTER";

                this.damp = new SqlDataAdapter(strSql, this.Conn);
                Conn.Open();
                DataSet ds = new DataSet();
                this.damp.Fill(ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.drpIndustry.DataSource = ds;
                    this.drpIndustry.DataTextField = "INDUSTRY_DESC";
                    this.drpIndustry.DataValueField = "INDUSTRY_ID";
                    this.drpIndustry.DataBind();
                    this.drpIndustry.Items.Insert(0, new ListItem("---Select Record Under ---", "0"));

                }
            }
            catch (Exception ex)
            {
                lblDisplay.Text = ex.Message;
            }
            finally
            {
                this.Conn.Close();
                this.damp.Dispose();
            }
        }
        /// <summary>
        /// Binds the whole result of USP_EntityMaster. The grid pages through it using
        /// CurrentPageIndex, so every rebind fetches all rows.
        /// </summary>
        private void FillGrid()
        {

            Conn = new SqlConnection(ConnectionString);
            cmd = new SqlCommand("USP_EntityMaster", Conn);
            cmd.CommandType = CommandType.StoredProcedure;
            // The connection opens before the try, so a failure to open is not caught by this
            // method.
            Conn.Open();
            try
            {
                this.damp = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                this.damp.Fill(ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    dgHeadLine.Visible = true;
                    dgHeadLine.DataSource = ds;
                    dgHeadLine.DataBind();
                }
                else
                {
                    // With no rows the grid is hidden and a message box is raised instead.
                    dgHeadLine.Visible = false;
                    Message.MessageBox.Show("There is no record.");
                }
            }
            catch (Exception ex)
            {
                lblDisplay.Text = ex.Message;
            }
            finally
            {
                Conn.Close();
                cmd.Dispose();
                damp.Dispose();
            }
        }
        private void dgHeadLine_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index must be set before FillGrid rebinds, because the grid applies it only
            // during DataBind.
            dgHeadLine.CurrentPageIndex = e.NewPageIndex;
            FillGrid();
        }

        private void dgHeadLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            //Confirmation of delete command
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.SelectedItem)
            {
                // Cell 7 is taken to hold the delete control, so the index must follow the grid's
                // column order in the markup. Only item, alternating and selected rows get the
                // confirm prompt.
                e.Item.Cells[7].Attributes.Add("onclick", "return confirm('Are you sure you want to delete this item ?');");
            }
        }
        private void dgHeadLine_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting the text to "Save" makes btnAddNew_Click take its update branch on the next
            // click.
            btnAddNew.Text = "Save";
            lblDisplay.Text = "";
            // The id comes from DataKeys for the clicked row, so the grid's DataKeyField must be
            // the entity id.
            long lngEditEntityId = Convert.ToInt64(this.dgHeadLine.DataKeys[e.Item.ItemIndex]);
            lngEntityId = Convert.ToInt64(dgHeadLine.DataKeys[e.Item.ItemIndex]);

            string strSql = "";
            strSql = "SELECT * from ZALVITRO_ENTITY_MASTER where ENTITY_ID=" + lngEditEntityId;

            Conn = new SqlConnection(ConnectionString);
            Conn.Open();
            cmd = new SqlCommand(strSql, Conn);


            dr = cmd.ExecuteReader();

            try
            {
                if (dr.Read())
                {

                    // The id is written into txtHeadLineCode so that it is posted back and becomes
                    // @ENTITY_ID in the update.
                    this.txtHeadLineCode.Text = dr["ENTITY_ID"].ToString();
                    this.txtName.Text = dr["ENTITY_NAME"].ToString();
                    this.txtXBRL.Text = dr["XBRL_TAG"].ToString();
                    this.txtComments.Text = dr["COMMENTS"].ToString();
                    this.txtRank.Text = dr["ENTITY_RANK"].ToString();
                    ListItem dItems = this.drpEntityunder.Items.FindByValue(Convert.ToString(dr["ENTITY_UNDER"]));
                    // Clearing the selection first keeps the dropdown to a single selected item;
                    // if the stored parent is not in the list, nothing ends up selected.
                    drpEntityunder.SelectedIndex = -1;
                    if (dItems != null)
                        dItems.Selected = true;
                    //Set Supress
                    if (Convert.ToInt32(dr["SUPPRESS"]) == 1)
                    {
                        // In each radio list, item 0 stands for a stored 1 and item 1 for any
                        // other value. Both items are set explicitly so the previous row's choice
                        // does not linger.
                        rSupr.Items[0].Selected = true;
                        rSupr.Items[1].Selected = false;
                    }
                    else
                    {
                        rSupr.Items[0].Selected = false;
                        rSupr.Items[1].Selected = true;
                    }

                    // Set Is_Head
                    if (Convert.ToInt32(dr["IS_HEADING"]) == 1)
                    {
                        rHead.Items[0].Selected = true;
                        rHead.Items[1].Selected = false;
                    }
                    else
                    {
                        rHead.Items[0].Selected = false;
                        rHead.Items[1].Selected = true;
                    }

                    //Set Is_Active
                    if (Convert.ToInt32(dr["IS_ACTIVE"]) == 1)
                    {
                        rbActive.Items[0].Selected = true;
                        rbActive.Items[1].Selected = false;
                    }
                    else
                    {
                        rbActive.Items[0].Selected = false;
                        rbActive.Items[1].Selected = true;
                    }

                    //Set Industry 
                    ListItem iItems = this.drpIndustry.Items.FindByValue(Convert.ToString(dr["INDUSTRY_ID"]));
                    // Same clear-then-select step as for the parent dropdown.
                    drpIndustry.SelectedIndex = -1;
                    if (iItems != null)
                        iItems.Selected = true;


                    //Set Mandatory
                    if (Convert.ToInt32(dr["MANDATORY"]) == 1)
                    {
                        rMandatory.Items[0].Selected = true;
                        rMandatory.Items[1].Selected = false;
                    }
                    else
                    {
                        rMandatory.Items[0].Selected = false;
                        rMandatory.Items[1].Selected = true;
                    }
                    this.txtRank.Text = dr["ENTITY_RANK"].ToString();
                  
                }
            }
            catch (Exception ex)
            {
                lblDisplay.Text = ex.Message;
            }
            finally
            {
                // Closing the connection also releases the reader left open on it.
                Conn.Close();
                cmd.Dispose();
            }

        }
        private void btnAddNew_Click(object sender, System.EventArgs e)
        {
			// Activity 24 is logged on every click, whether it ends in an insert, an update or an
			// error.
			logUtility.IcerslogUtility objLogActivity= new logUtility.IcerslogUtility();
            objLogActivity.Activity(24);

            // Only the exact text "Add New" inserts; "Save" or any other text takes the update
            // branch.
            if (btnAddNew.Text.ToString() == "Add New")
            {
                Conn = new SqlConnection(ConnectionString);
                cmdInsert = new SqlCommand("INSERT_ENTITY_MASTER", Conn);
                cmdInsert.CommandType = CommandType.StoredProcedure;
                SqlParameter ObjSQLParam = null;
                ObjSQLParam=cmdInsert.Parameters.Add("@ENTITY_NAME", SqlDbType.VarChar, 500);
                ObjSQLParam=cmdInsert.Parameters.Add("@XBRL_TAG", SqlDbType.VarChar, 500);
                ObjSQLParam=cmdInsert.Parameters.Add("@SUPPRESS", SqlDbType.Bit,1);
                ObjSQLParam=cmdInsert.Parameters.Add("@IS_HEADING", SqlDbType.Bit,1);
                ObjSQLParam=cmdInsert.Parameters.Add("@COMMENTS", SqlDbType.VarChar,4000);
                ObjSQLParam=cmdInsert.Parameters.Add("@ENTITY_UNDER", SqlDbType.Decimal, 9);
                ObjSQLParam=cmdInsert.Parameters.Add("@IS_ACTIVE", SqlDbType.Bit,1);
                ObjSQLParam=cmdInsert.Parameters.Add("@INDUSTRY_ID", SqlDbType.Decimal, 9);
                ObjSQLParam=cmdInsert.Parameters.Add("@ENTITY_RANK", SqlDbType.Decimal, 9);
                ObjSQLParam=cmdInsert.Parameters.Add("@MANDATORY", SqlDbType.Bit,1);
                ObjSQLParam.Direction=ParameterDirection.Input;
                // Text values are read from Request.Form by control name, which works only while
                // the controls' posted names equal their IDs.
                cmdInsert.Parameters["@ENTITY_NAME"].Value = Request.Form["txtName"].ToString();
                cmdInsert.Parameters["@XBRL_TAG"].Value = Request.Form["txtXBRL"].ToString();
                cmdInsert.Parameters["@SUPPRESS"].Value = Convert.ToInt32(this.rSupr.SelectedItem.Value);
                cmdInsert.Parameters["@IS_HEADING"].Value = Convert.ToInt32(this.rHead.SelectedItem.Value);
                cmdInsert.Parameters["@COMMENTS"].Value = Request.Form["txtComments"].ToString();
                // The placeholder posts "0", so an unselected parent or industry passes 0 rather
                // than null.
                cmdInsert.Parameters["@ENTITY_UNDER"].Value = drpEntityunder.SelectedItem.Value;

                cmdInsert.Parameters["@IS_ACTIVE"].Value = Convert.ToInt32(rbActive.SelectedItem.Value);
                cmdInsert.Parameters["@INDUSTRY_ID"].Value = drpIndustry.SelectedItem.Value;

                // Rank goes as text into a Decimal parameter and is converted at execute time,
                // inside the try, so non-numeric text ends up as a message in lblDisplay.
                cmdInsert.Parameters["@ENTITY_RANK"].Value = Request.Form["txtRank"].ToString();
                
                cmdInsert.Parameters["@MANDATORY"].Value = Convert.ToInt32(rMandatory.SelectedItem.Value);
                // Parameters are set and the connection is opened before the try, so only errors
                // from executing, rebinding or clearing are caught below.
                Conn.Open();
                try
                {
                    cmdInsert.ExecuteNonQuery();
                    // On success the grid is rebound and the form cleared before the confirmation
                    // is shown.
                    FillGrid();
                    SetBlank();
		             Message.MessageBox.Show("Record Added Successfully");
                }

                catch (Exception ex)
                {
                    lblDisplay.Text = ex.Message;
                }
                finally
                {
                    Conn.Close();
                    cmdInsert.Dispose();
                }

            }
            else
            {
                Conn = new SqlConnection(ConnectionString);
                cmdUpdate = new SqlCommand("UPDATE_ENTITY_MASTER", Conn);
                cmdUpdate.CommandType = CommandType.StoredProcedure;
                SqlParameter ObjSQLParam = null;
                ObjSQLParam = cmdUpdate.Parameters.Add("@ENTITY_ID", SqlDbType.Decimal, 9);
                ObjSQLParam = cmdUpdate.Parameters.Add("@ENTITY_NAME", SqlDbType.VarChar, 500);
                ObjSQLParam = cmdUpdate.Parameters.Add("@XBRL_TAG", SqlDbType.VarChar, 500);
                ObjSQLParam = cmdUpdate.Parameters.Add("@SUPPRESS", SqlDbType.Bit, 1);
                ObjSQLParam = cmdUpdate.Parameters.Add("@IS_HEADING", SqlDbType.Bit, 1);
                ObjSQLParam = cmdUpdate.Parameters.Add("@COMMENTS", SqlDbType.VarChar, 4000);
                ObjSQLParam = cmdUpdate.Parameters.Add("@ENTITY_UNDER", SqlDbType.Decimal, 9);
                ObjSQLParam = cmdUpdate.Parameters.Add("@IS_ACTIVE", SqlDbType.Bit, 1);
                ObjSQLParam = cmdUpdate.Parameters.Add("@INDUSTRY_ID", SqlDbType.Decimal, 9);
                ObjSQLParam = cmdUpdate.Parameters.Add("@ENTITY_RANK", SqlDbType.Decimal, 9);
                ObjSQLParam = cmdUpdate.Parameters.Add("@MANDATORY", SqlDbType.Bit, 1);
                ObjSQLParam.Direction = ParameterDirection.Input;

                // The id comes from txtHeadLineCode, which dgHeadLine_EditCommand filled. Unlike
                // the insert branch, the dropdown values are converted to Int64 here.
                cmdUpdate.Parameters["@ENTITY_ID"].Value = Request.Form["txtHeadLineCode"].ToString();
                cmdUpdate.Parameters["@ENTITY_NAME"].Value = Request.Form["txtName"].ToString();
                cmdUpdate.Parameters["@XBRL_TAG"].Value = Request.Form["txtXBRL"].ToString();
                cmdUpdate.Parameters["@SUPPRESS"].Value = Convert.ToInt32(this.rSupr.SelectedItem.Value);
                cmdUpdate.Parameters["@IS_HEADING"].Value = Convert.ToInt32(this.rHead.SelectedItem.Value);
                cmdUpdate.Parameters["@COMMENTS"].Value = Request.Form["txtComments"].ToString();
                cmdUpdate.Parameters["@ENTITY_UNDER"].Value = Convert.ToInt64(drpEntityunder.SelectedItem.Value);
                cmdUpdate.Parameters["@IS_ACTIVE"].Value = Convert.ToInt32(rbActive.SelectedItem.Value);
                cmdUpdate.Parameters["@INDUSTRY_ID"].Value = Convert.ToInt64(drpIndustry.SelectedItem.Value);
                cmdUpdate.Parameters["@ENTITY_RANK"].Value = Request.Form["txtRank"].ToString();
                cmdUpdate.Parameters["@MANDATORY"].Value = Convert.ToInt32(rMandatory.SelectedItem.Value);
                Conn.Open();
                try
                {
                    cmdUpdate.ExecuteNonQuery();

                    FillGrid();
                    SetBlank();
			          Message.MessageBox.Show("Record Updated Successfully");
                    // The button returns to "Add New" only on success. After a failure it stays
                    // "Save", so the next click retries the update.
                    btnAddNew.Text = "Add New";
                }

                catch (Exception ex)
                {
                    // Both the stack trace and the message are written to the label.
                    lblDisplay.Text = ex.StackTrace+ex.Message;
                }
                finally
                {
                    Conn.Close();
                    cmdUpdate.Dispose();
                }
            }


        }
        /// <summary>
        /// Clears the text boxes and dropdown selections but leaves the radio list choices as they
        /// are.
        /// </summary>
        private void SetBlank()
        {
            this.txtHeadLineCode.Text = "";
            this.txtName.Text = "";
            this.txtRank.Text = "";

            this.txtComments.Text = "";
            this.txtXBRL.Text = "";
            this.drpIndustry.SelectedIndex = -1;
            this.drpEntityunder.SelectedIndex = -1;

        }
    }
}
