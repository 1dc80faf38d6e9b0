/*
 * Lists company sectors from the ZALVITRO_COMPANY_CATEGORY table in a paged grid and lets a
 * signed-in user add new ones or rename existing ones. Page_Load checks the session, decodes the
 * connection string and binds the grid on first load. Clicking a row's edit command copies its id
 * and name into the text boxes and changes the button text to "Save". btnAddNew_Click rejects a
 * name that already exists, then uses the button text to choose between the insert and update
 * stored procedures. Each database step opens its own connection, held in the shared Conn field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using Message;
using System.Text;


namespace EvroTra.zalvitroAddCompany
{
	/// <summary>
	/// Summary description for editsector.
	/// </summary>
	public class editsector : System.Web.UI.Page
	{
	
		protected System.Web.UI.WebControls.Button btnAddNew;
		protected System.Web.UI.WebControls.Label lblDisplay;		
		protected System.Web.UI.WebControls.DataGrid dgSectorGrid;
		SqlConnection Conn;
		SqlCommand cmd;
		SqlDataReader dr;
		SqlCommand cmdInsert;
		SqlCommand cmdUpdate;
		/// <summary>
		/// Stays empty until Page_Load decodes it; ASP.NET raises Load before postback control
		/// events, so the grid and button handlers always see the decoded value.
		/// </summary>
		private string ConnectionString = "";
		protected System.Web.UI.WebControls.Label lblsrno;
		protected System.Web.UI.WebControls.TextBox txt_Srno;
		protected System.Web.UI.WebControls.Label lbl_sectorname;
		protected System.Web.UI.WebControls.TextBox txt_SectorName;
		SqlDataAdapter damp;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a session id the user goes to the login page; Redirect with only a URL ends
			// the request, so nothing below runs.
			if(HttpContext.Current.Session["evroTraID"] == null)
				HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			byte[] getDecodedBytes;
			// The app setting holds the connection string in base64, and its bytes are read back
			// as ASCII text.
			getDecodedBytes = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = Encoding.ASCII.GetString(getDecodedBytes);

			// The browser runs ValidateForm before posting, and a false result cancels the click.
			btnAddNew.Attributes.Add("OnClick","return ValidateForm();");
			Conn = new SqlConnection(ConnectionString);
			// Only the first request binds here; after a change, the handlers call FillGrid
			// themselves.
			if (!IsPostBack)
			{
				FillGrid();
			}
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
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			this.dgSectorGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgSectorGrid_PageIndexChanged);
			this.dgSectorGrid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSectorGrid_EditCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public void FillGrid()
		{
			Conn = new SqlConnection(ConnectionString);
			cmd = new SqlCommand("Sp_SectorMaster",Conn);
			cmd.CommandType = CommandType.StoredProcedure;
			Conn.Open();
			try
			{
				damp = new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				damp.Fill(ds);
				// Only the first result set of Sp_SectorMaster is checked; if it is empty, the
				// grid is hidden and a message is shown instead.
				if (ds.Tables[0].Rows.Count > 0)
				{
					dgSectorGrid.Visible = true;				
					dgSectorGrid.DataSource = ds;
					dgSectorGrid.DataBind();
				}
				else
				{
					dgSectorGrid.Visible = false;
					MessageBox.Show("There is no record.");
				}
			}			
			catch  (Exception ex)
			{
				lblDisplay.Text = ex.Message;
			}
			finally
			{
				// Release all.
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}

		private void SetBlank()
		{
			txt_SectorName.Text = "";
			txt_Srno.Text = "";
		}

		private void dgSectorGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid shows the new page only after it is bound again, so FillGrid must follow.
			dgSectorGrid.CurrentPageIndex = e.NewPageIndex;
			FillGrid();
		}

		private void dgSectorGrid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// btnAddNew_Click reads this "Save" text to run an update instead of an insert.
			btnAddNew.Text = "Save";
			lblDisplay.Text ="";
			long catid = Convert.ToInt64(dgSectorGrid.DataKeys[e.Item.ItemIndex]);
			string strselect ="";
			strselect="SELECT CompanyCatID,CompanyCatName from ZALVITRO_COMPANY_CATEGORY where CompanyCatID=" + catid;	
			Conn = new SqlConnection(ConnectionString);
			Conn.Open();
			cmd = new SqlCommand(strselect,Conn);
			dr = cmd.ExecuteReader();	
			try
			{
				if(dr.Read())
				{
					// The id box is shown so that its value is posted back as txt_Srno for the
					// update.
					lblsrno.Visible = true;
					txt_Srno.Visible = true;
					txt_Srno.Text  = dr["CompanyCatID"].ToString();
					txt_SectorName.Text = dr["CompanyCatName"].ToString() ;
				}
			}	
			catch ( Exception ex)
			{
				lblDisplay.Text = ex.Message;
			}
			finally	
			{
				// Release resources
				Conn.Close();
				cmd.Dispose();
			}
		}
		
		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			int CompanyCatID=0;			
			// The name check runs for both adding and saving, so saving a row with its name
			// unchanged also matches and stops here, leaving the button as "Save".
			string strcheck = "select * from zalvitro_company_category where CompanyCatName=@CompanyCatName";
			Conn = new SqlConnection(ConnectionString);
			Conn.Open();
			SqlCommand cmdcheck = new SqlCommand(strcheck, Conn);
			cmdcheck.Parameters.Add("@CompanyCatName", SqlDbType.NVarChar, 500).Value = txt_SectorName.Text;
			SqlDataReader drcheck = cmdcheck.ExecuteReader();	
			if(drcheck.Read())
			{
				MessageBox.Show("The Sector Name entered already exist, Please enter other.");
				txt_SectorName.Text ="";
				drcheck.Close();
				cmdcheck.Dispose();
				Conn.Close();
			}
			else
			{
				drcheck.Close();
				cmdcheck.Dispose();
				Conn.Close();
				// ISNULL turns an empty table into 0, so the first insert gets id 1; if the
				// maximum is 7, the new row gets 8.
				strcheck ="select isnull(max(CompanyCatID),0) from zalvitro_company_category";	
				Conn = new SqlConnection(ConnectionString);
				Conn.Open();
				cmdcheck = new SqlCommand(strcheck, Conn);
				drcheck = cmdcheck.ExecuteReader();	
				if(drcheck.Read())
					CompanyCatID = Convert.ToInt32(drcheck[0]);
				drcheck.Close();
				cmdcheck.Dispose();
				Conn.Close();
				// Any other text, such as the "Save" set by the edit command, takes the update
				// branch.
				if(btnAddNew.Text.ToString()=="Add New")
				{
					Conn = new SqlConnection(ConnectionString);
					cmdInsert = new SqlCommand("Insert_Comapny_Category",Conn);
					cmdInsert.CommandType = CommandType.StoredProcedure;
					SqlParameter parameter = null;	
					parameter = cmdInsert.Parameters.Add("@CompanyCatID",SqlDbType.Int);
					parameter = cmdInsert.Parameters.Add("@CompanyCatName",SqlDbType.NVarChar,100);
					parameter.Direction = ParameterDirection.Input;
					cmdInsert.Parameters["@CompanyCatID"].Value = CompanyCatID+1;		
					// Reads the posted form field by its control name rather than the TextBox
					// property.
					cmdInsert.Parameters["@CompanyCatName"].Value = Request.Form["txt_SectorName"].ToString();
					Conn.Open();
					try
					{
						cmdInsert.ExecuteNonQuery();
						FillGrid();
						SetBlank();
						MessageBox.Show("Record Added Successfully");
					}
					catch (Exception ex)
					{
						lblDisplay.Text = ex.Message;
					}
					finally
					{
						// Release resources
						Conn.Close();
						cmdInsert.Dispose();
					}
				}
				else
				{
					Conn = new SqlConnection(ConnectionString);
					cmdUpdate = new SqlCommand("Update_Company_Sector",Conn);
					cmdUpdate.CommandType = CommandType.StoredProcedure;
					SqlParameter parameter1 = null;	
					parameter1 = cmdUpdate.Parameters.Add("@CompanyCatID",SqlDbType.Int);
					parameter1 = cmdUpdate.Parameters.Add("@CompanyCatName",SqlDbType.NVarChar,500);
					parameter1.Direction = ParameterDirection.Input;
					// The id arrives as a string and is converted to the Int parameter type when
					// the command runs.
					cmdUpdate.Parameters["@CompanyCatID"].Value = Request.Form["txt_Srno"].ToString();		
					cmdUpdate.Parameters["@CompanyCatName"].Value = Request.Form["txt_SectorName"].ToString();
					Conn.Open();
					try
					{
						cmdUpdate.ExecuteNonQuery();
						FillGrid();
						lblsrno.Visible = false;
						txt_Srno.Visible =false;
						SetBlank();
						MessageBox.Show("Record Updated Successfully");
					}
					catch (Exception ex)
					{
						// Shows the stack trace in front of the message.
						lblDisplay.Text = ex.StackTrace + ex.Message;
					}
					finally
					{
						// Release resources
						Conn.Close();
						cmdUpdate.Dispose();
					}
					// Resets to add mode after the update, whether or not it succeeded.
					btnAddNew.Text = "Add New";
				}
			}
		}
	}
}
