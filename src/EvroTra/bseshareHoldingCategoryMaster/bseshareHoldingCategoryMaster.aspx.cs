/*
 * Manages a master list of share-holding categories: a grid lists them, a form adds or edits one,
 * and the grid's delete links remove one. Each request first checks a rotating salt cookie against
 * the session and decodes the connection string; the first visit then fills the parent dropdown
 * and the grid. The Add New button is either an insert or an update depending on its text, which
 * EditCommand sets to "Save" and stores the row key in ViewState for the later update. Category
 * IDs are "A_" plus a number, and the "A_" is stripped for dropdown values and added back when
 * saving.
 */
#region NameSpaces

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace EvroTra.bseshareHoldingCategoryMaster
{
	/// <summary>
	/// Code-behind page; the shared connection and command fields below are reassigned by each
	/// method rather than kept open across calls.
	/// </summary>
	public class bseshareHoldingCategoryMaster : System.Web.UI.Page
	{
		#region protected member fields
		protected System.Web.UI.WebControls.Label lblHeading;
		protected System.Web.UI.WebControls.RadioButtonList rbHeading;
		protected System.Web.UI.WebControls.Label lblMandatory;
		protected System.Web.UI.WebControls.RadioButtonList rbMandatory;
		protected System.Web.UI.WebControls.Label lblRank;
		protected System.Web.UI.WebControls.TextBox txtRank;
		protected System.Web.UI.WebControls.Button btnAddNew;
		protected System.Web.UI.WebControls.Label lblCategory;
		protected System.Web.UI.WebControls.TextBox txtCategory;
		protected System.Web.UI.WebControls.Label lblParentCat;
		protected System.Web.UI.WebControls.DropDownList drpParentCat;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Label lblHeadLine;
		protected System.Web.UI.WebControls.TextBox txtHeadline;
		protected System.Web.UI.WebControls.Label lblComments;
		protected System.Web.UI.WebControls.TextBox txtComments;
		protected System.Web.UI.WebControls.Label lblDisplay;		
		#endregion		

		#region private member fields
		/// <summary>
		/// CategoryID() opens and closes this field without creating a connection, so
		/// btnAddNew_Click must assign Conn before calling it.
		/// </summary>
		private System.Data.SqlClient.SqlConnection Conn;
		private System.Data.SqlClient.SqlCommand cmd;
		private System.Data.SqlClient.SqlCommand cmdInsert;
		private System.Data.SqlClient.SqlCommand cmdUpdate;
		private System.Data.SqlClient.SqlDataAdapter damp;
		private System.Data.SqlClient.SqlDataReader dr;
		private string ConnectionString="";
		#endregion

		#region  Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region WebControls member fields
		protected System.Web.UI.WebControls.DataGrid dgShareHolding;
		#endregion

		#region public fields 
		/// <summary>
		/// strCatID is static, so one value is shared by every request and user of this page;
		/// strParentCatID belongs to this request. EditCommand sets them.
		/// </summary>
		public static string strCatID;
		public string strParentCatID;
		#endregion

		#region protected web controls
		protected System.Web.UI.WebControls.Label lblisvariable;
		protected System.Web.UI.WebControls.CheckBox check;
		#endregion

		#region cookie declaration
		protected System.Web.HttpCookie cookie;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{			
			#region checking for null session

			// Response.Redirect ends the response by default, so nothing below runs for a request
			// without a session.
			if(System.Web.HttpContext.Current.Session["evroTraID"]==null)
			{
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			}
			else
			{
				#region Initialising Cookie Value

				#region new cookie handling
				// The cookie must carry the upper-case MD5 hex digest of the session salt;
				// Request.Cookies returns null for a missing cookie, so the "testvalue" cookie has
				// to be present here.
				string salt = Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 MD51=CryptoSysAPI.Md5.Instance();
				MD51.Init();
				MD51.AddData(salt);
				string saltHash=MD51.HexDigest().ToUpper();
				cookie = Request.Cookies["testvalue"];
				string cookieValue = cookie.Value;

				if (!(saltHash.Equals(cookieValue)))
				{
					Session.Abandon();
					Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// On a match the salt is replaced and the cookie reissued with the new digest,
					// so each cookie value is accepted for one request only.
					GeneratingSaltlb.generatingsalt objsalt= new GeneratingSaltlb.generatingsalt();
					string newSalt=objsalt.returnrandomstring();
					Session["saltvalue"]= newSalt;
					CryptoSysAPI.Md5 MD52=CryptoSysAPI.Md5.Instance();
					MD52.Init();
					MD52.AddData(newSalt);
					string newSaltHash=MD52.HexDigest().ToUpper();
					cookie=new HttpCookie("testvalue");
					cookie.Value=newSaltHash;
					Response.Cookies.Add(cookie);

				}
				#endregion

				#endregion
			}

			#endregion

			#region DecryptedConnection string
			// The app setting holds the connection string as Base64 over ASCII bytes; it is
			// decoded on every request, postbacks included.
			byte[] b = System.Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			ConnectionString = System.Text.Encoding.ASCII.GetString(b);
			#endregion

			// The browser posts back only when the client-side ValidateFormField returns true.
			btnAddNew.Attributes.Add("OnClick","return ValidateFormField();"); 
			// On postbacks the dropdown items and grid rows come back from view state, so they are
			// rebuilt only on the first visit or after a change.
			if(!Page.IsPostBack)
			{
				FillParentCategory();
				FillGrid();
			}
		}

		#region Registered Event Handlers
		private void InitializeComponent()
		{    
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			this.dgShareHolding.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgShareHolding_PageIndexChanged);
			this.dgShareHolding.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgShareHolding_EditCommand);
			this.dgShareHolding.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgShareHolding_DeleteCommand);
			this.dgShareHolding.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgShareHolding_ItemDataBound);
			this.check.CheckedChanged += new System.EventHandler(this.check_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region User Defined funtions 
		private void FillParentCategory()
		{
			try
			{
				string Query="";
				Conn = new SqlConnection(ConnectionString);
				// Everything after the "A_" prefix is kept, e.g. "A_12" gives "12" and "A_900201"
				// gives "900201". The save code puts "A_" back.
				Query="SELECT distinct SUBSTRING(Category_ID, 3, 50) as CatID,Category_Name FROM SH_MAIN_CATEGORY_MASTER";
				damp = new SqlDataAdapter(Query,Conn);
				Conn.Open();
				DataSet ds = new DataSet();
				damp.Fill(ds);
				if(ds.Tables[0].Rows.Count>0)
				{
					drpParentCat.DataSource =ds;
					drpParentCat.DataTextField="Category_Name";
					drpParentCat.DataValueField="CatID";
					drpParentCat.DataBind();
					// The placeholder has value "0", so saving without choosing a parent sends
					// "A_0" as Category_Under; it is only added when the table has rows.
					drpParentCat.Items.Insert(0,new ListItem("---Select Parent Category---","0"));
				}
			}
			catch(Exception ex)
			{
				// Database errors are shown in lblDisplay instead of being thrown.
				lblDisplay.Text=ex.Message;
			}
			finally
			{
				Conn.Close();
				damp.Dispose();
			}
		}


		/// <summary>
		/// Binds the grid with form master values
		/// </summary>
		public void FillGrid()
		{		
			// Open is called before the try, so a failure to connect is not caught by the handler
			// below.
			Conn = new SqlConnection(ConnectionString);
			cmd = new SqlCommand("ShareHoldingItem",Conn);
			cmd.CommandType = CommandType.StoredProcedure;
			Conn.Open();
			try
			{
				damp = new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				// The grid binds to the current CurrentPageIndex, which the page-change handler
				// sets before calling this.
				damp.Fill(ds);
				if(ds.Tables[0].Rows.Count>0)
				{
					dgShareHolding.Visible = true;
					dgShareHolding.DataSource = ds;
					dgShareHolding.DataBind();
				}
				else
				{
					// With no rows the grid is hidden and a message box is shown instead.
					dgShareHolding.Visible = false;
					Message.MessageBox.Show("There is no record.");
				}
			}
			catch(Exception ex)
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
		#endregion

		#region Overridden events

		/// <summary>
		/// Deals with the index being changed
		/// </summary>
		private void dgShareHolding_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid paging needs a rebind after the index changes, otherwise the old page stays
			// on screen.
			dgShareHolding.CurrentPageIndex = e.NewPageIndex;
			FillGrid();
		}

		#endregion

		#region Custom events
		/// <summary>
		/// Inserts a new share holding category record or updates the one being edited
		/// </summary>
		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			#region User Activity Log
			logUtility.IcerslogUtility _IcerslogUtility = new logUtility.IcerslogUtility();
			_IcerslogUtility.Activity(21L);
			#endregion

			int IsVariable=0;
			if(check.Checked)
			{
				IsVariable=1;
			}
			
			// The button text picks the mode: "Add New" inserts a row, any other text (EditCommand
			// sets "Save") updates the row whose key is in ViewState.
			if(btnAddNew.Text.ToString()=="Add New")
			{
				Conn = new SqlConnection(ConnectionString);
				cmdInsert = new SqlCommand("INSERT_SH_MAIN_CATEGORY_MASTER",Conn);
				cmdInsert.CommandType=CommandType.StoredProcedure;
				System.Data.SqlClient.SqlParameter parameter=null;
				
				parameter = cmdInsert.Parameters.Add("@Category_ID",SqlDbType.VarChar,50);
				parameter = cmdInsert.Parameters.Add("@Category_Name",SqlDbType.VarChar,1000);
				parameter = cmdInsert.Parameters.Add("@Category_Under",SqlDbType.VarChar,50);
				parameter = cmdInsert.Parameters.Add("@Code",SqlDbType.VarChar,50);
				parameter = cmdInsert.Parameters.Add("@IsMandatory",SqlDbType.Bit,1);
				parameter = cmdInsert.Parameters.Add("@IsHeading",SqlDbType.Bit,1);
			
				parameter = cmdInsert.Parameters.Add("@Headline_Id",SqlDbType.BigInt,8);
				parameter = cmdInsert.Parameters.Add("@Rank",SqlDbType.BigInt,8);
				parameter = cmdInsert.Parameters.Add("@Comments",SqlDbType.VarChar,2000);
				parameter = cmdInsert.Parameters.Add("@isVariable",SqlDbType.Bit,1);
			
				parameter.Direction=ParameterDirection.Input;
				
				// CategoryID() opens and closes Conn itself, which is why Conn is opened again
				// further down; if it fails it returns an empty string.
				cmdInsert.Parameters["@Category_ID"].Value=CategoryID();
				cmdInsert.Parameters["@Category_Name"].Value=Request.Form["txtCategory"].ToString();
				// The dropdown value lacks the prefix, e.g. "12" is saved as "A_12".
				cmdInsert.Parameters["@Category_Under"].Value="A_"+drpParentCat.SelectedItem.Value; 
				cmdInsert.Parameters["@Code"].Value=Request.Form["txtCode"].ToString();
				cmdInsert.Parameters["@IsMandatory"].Value=Convert.ToInt32(rbMandatory.SelectedItem.Value);
				cmdInsert.Parameters["@IsHeading"].Value=Convert.ToInt32(rbHeading.SelectedItem.Value);
				// Convert.ToInt64 turns a missing field into 0 but throws FormatException on an
				// empty or non-numeric text, and that happens before the try, so the exception is
				// not caught here.
				cmdInsert.Parameters["@Headline_Id"].Value=Convert.ToInt64(Request.Form["txtHeadline"]);
				cmdInsert.Parameters["@Rank"].Value=Convert.ToInt64(Request.Form["txtRank"]);
				cmdInsert.Parameters["@Comments"].Value=Request.Form["txtComments"].ToString();
				cmdInsert.Parameters["@isVariable"].Value=IsVariable;
				
				Conn.Open();			
				try
				{
					cmdInsert.ExecuteNonQuery();
					FillGrid();
					// SetBlank rebinds the dropdown again, so the newly added category shows up as
					// a parent option.
					FillParentCategory();
					SetBlank();		
					Message.MessageBox.Show("Record Added Successfully"); 
				}
				catch(Exception ex)
				{
					lblDisplay.Text=ex.Message;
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
				cmdUpdate = new SqlCommand("UPDATE_SH_MAIN_CATEGORY_MASTER",Conn);
				cmdUpdate.CommandType=CommandType.StoredProcedure;
				System.Data.SqlClient.SqlParameter parameter=null;
				
				parameter = cmdUpdate.Parameters.Add("@Category_ID",SqlDbType.VarChar,50);
				parameter = cmdUpdate.Parameters.Add("@Category_Name",SqlDbType.VarChar,1000);
				parameter = cmdUpdate.Parameters.Add("@Category_Under",SqlDbType.VarChar,50);
				parameter = cmdUpdate.Parameters.Add("@Code",SqlDbType.VarChar,50);
				parameter = cmdUpdate.Parameters.Add("@IsMandatory",SqlDbType.Bit,1);
				parameter = cmdUpdate.Parameters.Add("@IsHeading",SqlDbType.Bit,1);

				parameter = cmdUpdate.Parameters.Add("@Headline_Id",SqlDbType.BigInt,8);
				parameter = cmdUpdate.Parameters.Add("@Rank",SqlDbType.BigInt,8);
				parameter = cmdUpdate.Parameters.Add("@Comments",SqlDbType.VarChar,2000);
				
				parameter.Direction=ParameterDirection.Input;

				// The full key, "A_" prefix included, comes from ViewState set in EditCommand, so
				// it survives the postback between Edit and Save.
				cmdUpdate.Parameters["@Category_ID"].Value=ViewState["CatID"].ToString();
				cmdUpdate.Parameters["@Category_Name"].Value=Request.Form["txtCategory"].ToString();
				cmdUpdate.Parameters["@Category_Under"].Value="A_"+drpParentCat.SelectedItem.Value;
				cmdUpdate.Parameters["@Code"].Value=Request.Form["txtCode"].ToString();
				cmdUpdate.Parameters["@IsMandatory"].Value=Convert.ToInt32(rbMandatory.SelectedItem.Value);
				cmdUpdate.Parameters["@IsHeading"].Value=Convert.ToInt32(rbHeading.SelectedItem.Value);
				cmdUpdate.Parameters["@Headline_Id"].Value=Convert.ToInt64(Request.Form["txtHeadline"]);
				cmdUpdate.Parameters["@Rank"].Value=Convert.ToInt64(Request.Form["txtRank"]);
				cmdUpdate.Parameters["@Comments"].Value=Request.Form["txtComments"].ToString();

				Conn.Open();			
				try
				{
					cmdUpdate.ExecuteNonQuery();
					FillGrid();					
					SetBlank();
					Message.MessageBox.Show("Record Updated Successfully"); 
				}
				catch(Exception ex)
				{
					lblDisplay.Text=ex.Message;
				}
				finally
				{
					Conn.Close();
					cmdUpdate.Dispose();
				}
				// The form goes back to insert mode after the update, whether or not the update
				// succeeded.
				btnAddNew.Text="Add New";
			}
		}

		private string CategoryID()
		{
			int catid;			
			string id="";
			string Query="";
			// Takes up to ten characters after "A_" as an integer, e.g. IDs "A_9" and "A_41" give
			// MAX 41 and the next ID "A_42".
			Query="SELECT MAX(CAST(SUBSTRING(category_id , 3 , 10) As Integer)) As CatID from SH_MAIN_CATEGORY_MASTER";
			cmd = new SqlCommand(Query,Conn);
			Conn.Open();
			try
			{
				dr = cmd.ExecuteReader();
				// MAX over an empty table returns NULL, read as DBNull, so the first category gets
				// "A_1".
				if(dr.Read() && dr["CatID"]!=DBNull.Value)
				{
					catid	= Convert.ToInt32(dr["CatID"]);					
					catid++;
					id="A_" + catid;
				}
				else
					id = "A_1";
			}
			catch(Exception ex)
			{
				lblDisplay.Text=ex.Message;
			}
			finally
			{
				Conn.Close();
				cmd.Dispose();
			}
			return id;
		}

		/// <summary>
		/// Only the text boxes are cleared; the radio lists and checkbox keep their last state, and
		/// the dropdown is rebound to its placeholder.
		/// </summary>
		private void SetBlank()
		{
			txtCategory.Text="";
			txtCode.Text="";
			txtComments.Text="";
			txtHeadline.Text="";
			txtRank.Text="";
			FillParentCategory();
		}

		private void dgShareHolding_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows get the prompt; header, footer and pager rows are skipped. Index 10
			// must keep pointing at the same cell if grid columns change.
			if(e.Item.ItemType==ListItemType.AlternatingItem||
				e.Item.ItemType==ListItemType.Item||
				e.Item.ItemType==ListItemType.SelectedItem)
				e.Item.Cells[10].Attributes.Add("onclick","return confirm('Are you sure you want to delete this item ?');");
		}

		private void dgShareHolding_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			
			// ItemIndex is the row's position on the current page, and DataKeys holds the full
			// Category_ID for that row.
			string key=dgShareHolding.DataKeys[e.Item.ItemIndex].ToString();
			string Query="";
			Query="delete from SH_MAIN_CATEGORY_MASTER where Category_ID=@Category_ID";
			Conn = new SqlConnection(ConnectionString);
			Conn.Open();
			cmd=new SqlCommand(Query,Conn);
			cmd.Parameters.Add("@Category_ID",SqlDbType.VarChar,50).Value=key;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			Conn.Close();
			// Paging resets to the first page so the index stays valid if the deletion empties the
			// last page.
			dgShareHolding.CurrentPageIndex=0;
			FillGrid();		
			FillParentCategory();
			SetBlank();
			Message.MessageBox.Show("Record Deleted Successfully"); 
		}

		private void dgShareHolding_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			btnAddNew.Text="Save";
			lblDisplay.Text="";
			string key=dgShareHolding.DataKeys[e.Item.ItemIndex].ToString();
			// Also writes the shared static field, so its value is whatever the latest edit by any
			// user set.
			strCatID=dgShareHolding.DataKeys[e.Item.ItemIndex].ToString();
			ViewState["CatID"]=key;
			string Query="";
			// Category_Under loses its "A_" prefix here so it matches the dropdown values built by
			// FillParentCategory.
			Query="SELECT Code, Rank, SUBSTRING(Category_Under, 3, 50) AS ParentCatID, Category_Name, IsMandatory, IsHeading, Headline_Id, Comments FROM SH_MAIN_CATEGORY_MASTER where Category_ID=@Category_ID";
			Conn = new SqlConnection(ConnectionString);
			Conn.Open();
			cmd=new SqlCommand(Query,Conn);
			cmd.Parameters.Add("@Category_ID",SqlDbType.VarChar,50).Value=key;
			dr=cmd.ExecuteReader();
			try
			{
				if(dr.Read())
				{
					txtCategory.Text=dr["Category_Name"].ToString();
					
					strParentCatID=dr["ParentCatID"].ToString();
					// Needs strParentCatID set just above; a parent missing from the dropdown
					// leaves the current selection unchanged.
					SelectParentCategory();
					
					txtCode.Text=dr["Code"].ToString();
					// A bit column converts to 1 or 0; a value of 1 selects the first radio item,
					// anything else the second.
					if(Convert.ToInt32(dr["IsMandatory"])==1)
					{
						rbMandatory.Items[0].Selected=true;
						rbMandatory.Items[1].Selected=false;
					}
					else
					{
						rbMandatory.Items[0].Selected=false;
						rbMandatory.Items[1].Selected=true;
					}
					if(Convert.ToInt32(dr["IsHeading"])==1)
					{
						rbHeading.Items[0].Selected=true;
						rbHeading.Items[1].Selected=false;
					}
					else
					{
						rbHeading.Items[0].Selected=false;
						rbHeading.Items[1].Selected=true;
					}
					txtHeadline.Text=dr["Headline_Id"].ToString();
					txtRank.Text=dr["Rank"].ToString();
					txtComments.Text=dr["Comments"].ToString();
				}
			}
			catch(Exception ex)
			{
				lblDisplay.Text=ex.Message;
			}
			finally
			{
				// Closing the connection also ends the open reader.
				Conn.Close();
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Selects the item whose value equals strParentCatID; if several match, the last one wins.
		/// </summary>
		public void SelectParentCategory()
		{
			foreach(ListItem li in drpParentCat.Items)
			if(strParentCatID==li.Value)
				drpParentCat.SelectedIndex=drpParentCat.Items.IndexOf(li);
		}
		#endregion

		/// <summary>
		/// Empty; the checkbox state is read in btnAddNew_Click when saving.
		/// </summary>
		private void check_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
