/*
 * Lets a signed-in user list, page, add, edit and delete rows of ZALVITRO_QTRLY_COMPL_ITEMS_MASTER
 * through a DataGrid and an entry form. Every load checks that the session holds evroTraID and
 * that the testvalue cookie equals the upper-case MD5 of the session salt. It then replaces the
 * salt and cookie, decodes the connection string and rebinds the grid. The add button's text
 * selects the mode: edit sets it to "Save" and stores the item id in ViewState, and the next click
 * updates that item instead of inserting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EvroTra.zalvitroManageComplianceItems
{
	/// <summary>
	/// Summary description for ManageComplianceItems.
	/// </summary>
	public class zalvitroManageComplianceItems : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgCompliance;
		private System.Data.SqlClient.SqlConnection Conn;
		private System.Data.SqlClient.SqlCommand cmd;
		private string ConnectionString = "";
		protected System.Web.UI.WebControls.Label lblDisplay;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Label lblHeading;
		protected System.Web.UI.WebControls.Label lblMandatory;
		protected System.Web.UI.WebControls.Label lblClause;
		protected System.Web.UI.WebControls.Label lblActive;
		protected System.Web.UI.WebControls.Label lblRank;
		protected System.Web.UI.WebControls.TextBox txtRank;
		protected System.Web.UI.WebControls.Button btnAddNew;
		protected System.Web.UI.WebControls.RadioButtonList rbHeading;
		protected System.Web.UI.WebControls.RadioButtonList rbMandatory;
		protected System.Web.UI.WebControls.RadioButtonList rbActive;
		protected System.Web.UI.WebControls.TextBox txtClause;
		protected System.Web.UI.WebControls.TextBox txtItem;
		private System.Data.SqlClient.SqlDataAdapter damp;
		private System.Data.SqlClient.SqlDataReader dr;
		public static int intItemID;
		protected System.Web.HttpCookie cookie;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response, so nothing below runs for a request without a
			// session id.
			if(System.Web.HttpContext.Current.Session["evroTraID"]==null)
				System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
			else
			{
				// Both the session salt and the testvalue cookie must exist; if either is missing,
				// ToString or cookie.Value throws.
				string saltvalue=Session["saltvalue"].ToString();
				CryptoSysAPI.Md5 MyMd5=CryptoSysAPI.Md5.Instance();
				MyMd5.Init();
				MyMd5.AddData(saltvalue);
				string salted=MyMd5.HexDigest().ToUpper();
				cookie=Request.Cookies["testvalue"];
				string testvalue=cookie.Value;
				// This is an ordinal, case-sensitive comparison, and both sides are upper-case
				// hex.
				if(!salted.Equals(testvalue))
				{
					Session.Abandon();
					System.Web.HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
				}
				else
				{
					// A new salt is made on every accepted request, so only the cookie from the
					// latest response passes the next check.
					GeneratingSaltlb.generatingsalt ObjSalt=new GeneratingSaltlb.generatingsalt();
					string rndvalue=ObjSalt.returnrandomstring();
					Session["saltvalue"]=rndvalue;
					CryptoSysAPI.Md5 MyNewMd5=CryptoSysAPI.Md5.Instance();
					MyNewMd5.Init();
					MyNewMd5.AddData(rndvalue);
					string saltrand=MyNewMd5.HexDigest().ToUpper();
					cookie=new HttpCookie("testvalue");
					cookie.Value=saltrand;
					Response.Cookies.Add(cookie);
				}
			}

            // This is set during Load, which runs before FillGrid and before any postback event
            // handler, and all of them use ConnectionString.
            byte[] b = Convert.FromBase64String(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = System.Text.Encoding.ASCII.GetString(b);
			// The grid is rebound on every load, postbacks included, and handlers that change data
			// or paging rebind it again afterwards.
			FillGrid();
			// The insert or update post goes ahead only if the client-side ValidateFormField()
			// returns true.
			btnAddNew.Attributes.Add("OnClick","return ValidateFormField();");
		}
		/// <summary>
		/// Loads every row into a DataSet and binds it. An empty result hides the grid and calls
		/// Message.MessageBox.Show, and a query error is shown in lblDisplay.
		/// </summary>
		public void FillGrid()
		{
			string strsql="";
			strsql="SELECT ITEM_ID, ITEM_NAME, DESCRIPTION, IS_HEADING, MANDATORY, CLAUSE, IS_ACTIVE, ITEM_RANK "+
				"FROM ZALVITRO_QTRLY_COMPL_ITEMS_MASTER";
			Conn=new System.Data.SqlClient.SqlConnection(ConnectionString);
			// Open sits outside the try, so a failure to connect is not caught here and the
			// finally block does not run.
			Conn.Open();
			cmd =new System.Data.SqlClient.SqlCommand(strsql,Conn);
			try
			{
				damp=new System.Data.SqlClient.SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				damp.Fill(ds);
				if(ds.Tables[0].Rows.Count>0)
				{
					dgCompliance.Visible=true;
					dgCompliance.DataSource=ds;
					dgCompliance.DataBind();
				}
				else
				{
					dgCompliance.Visible=false; 
					Message.MessageBox.Show("There is no record.");
				}
			}
			catch(Exception err)
			{lblDisplay.Text=err.Message;}
			finally
			{Conn.Close();cmd.Dispose();damp.Dispose();}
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
			this.dgCompliance.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgCompliance_PageIndexChanged);
			this.dgCompliance.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCompliance_EditCommand);
			this.dgCompliance.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgCompliance_DeleteCommand);
			this.dgCompliance.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCompliance_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgCompliance_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding for the grid to show that page.
			dgCompliance.CurrentPageIndex=e.NewPageIndex;
			FillGrid();
		}

		private void dgCompliance_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The item id comes from the grid's DataKeys at the clicked row's index on the current
			// page.
			int intItemID=Convert.ToInt32(dgCompliance.DataKeys[e.Item.ItemIndex]);
			string strsql="";
			strsql="delete from ZALVITRO_QTRLY_COMPL_ITEMS_MASTER where ITEM_ID=@ITEM_ID";
			Conn=new System.Data.SqlClient.SqlConnection(ConnectionString);
			Conn.Open();
			cmd=new System.Data.SqlClient.SqlCommand(strsql,Conn);
			cmd.Parameters.Add("@ITEM_ID",System.Data.SqlDbType.Int).Value=intItemID;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			Conn.Close();
			// The grid goes back to the first page because the removed row may have been the last
			// one on the current page.
			dgCompliance.CurrentPageIndex=0;
			FillGrid();
			SetBlank();
		}

		private void dgCompliance_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows get the prompt; header, footer and pager rows are skipped. Cells[9]
			// is the tenth column, so adding or moving grid columns changes which cell gets it.
			// Cancelling the confirm returns false and stops the postback.
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem)||(e.Item.ItemType==ListItemType.SelectedItem))
				e.Item.Cells[9].Attributes.Add("onclick","return confirm('Are you sure you want to delete this item ?');");
		}

		private void dgCompliance_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Changing the text to "Save" is what sends the next btnAddNew click into the update
			// branch.
			btnAddNew.Text="Save";
			lblDisplay.Text="";
			int intItemID=Convert.ToInt32(dgCompliance.DataKeys[e.Item.ItemIndex]);
			// The id goes into ViewState so that it survives until the Save click's postback,
			// where the update reads it.
			ViewState["intItemID"]=Convert.ToInt32(dgCompliance.DataKeys[e.Item.ItemIndex]);
			string strsql="";
			strsql="select * from  ZALVITRO_QTRLY_COMPL_ITEMS_MASTER where ITEM_ID=@ITEM_ID";
			Conn=new System.Data.SqlClient.SqlConnection(ConnectionString);
			Conn.Open();
			cmd =new System.Data.SqlClient.SqlCommand(strsql,Conn);
			cmd.Parameters.Add("@ITEM_ID",System.Data.SqlDbType.Int).Value=intItemID;
			dr=cmd.ExecuteReader();
			try
			{
				if (dr.Read())
				{
					txtItem.Text=dr["ITEM_NAME"].ToString(); 
					txtDescription.Text=dr["DESCRIPTION"].ToString();
					// Item 0 of each radio list stands for 1 and item 1 for anything else, and a
					// true bit converts to 1. A null column makes Convert.ToInt32 throw, and the
					// catch shows the error in lblDisplay.
					if(Convert.ToInt32(dr["IS_HEADING"])==1)
					{
						rbHeading.Items[0].Selected=true;
						rbHeading.Items[1].Selected=false;
					}
					else
					{
						rbHeading.Items[0].Selected=false;
						rbHeading.Items[1].Selected=true;
					}

					if(Convert.ToInt32(dr["MANDATORY"])==1)
					{
						rbMandatory.Items[0].Selected=true;
						rbMandatory.Items[1].Selected=false;
					}
					else
					{
						rbMandatory.Items[0].Selected=false;
						rbMandatory.Items[1].Selected=true;
					}
					
					txtClause.Text=dr["CLAUSE"].ToString();
					
					if(Convert.ToInt32(dr["IS_ACTIVE"])==1)
					{
						rbActive.Items[0].Selected=true;
						rbActive.Items[1].Selected=false;
					}
					else
					{
						rbActive.Items[0].Selected=false;
						rbActive.Items[1].Selected=true;
					}

					// If no row is found, the form keeps its previous values while the button
					// still reads "Save".
					txtRank.Text=dr["ITEM_RANK"].ToString(); 

				}
			}
			catch(Exception err)
			{lblDisplay.Text=err.Message;}
			finally
			{Conn.Close();cmd.Dispose();}
		}

		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			// Activity 18 is logged before either branch runs, so it is recorded even when the
			// save fails.
			logUtility.IcerslogUtility Log = new logUtility.IcerslogUtility();
			Log.Activity(18);
			
			// Only the exact text "Add New" inserts, and any other text takes the update branch.
			if(btnAddNew.Text.ToString()=="Add New")
			{
		        Conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
				cmd=new System.Data.SqlClient.SqlCommand("INSERT_ZALVITRO_QTRLY_COMPL_ITEMS_MASTER",Conn);
				cmd.CommandType=CommandType.StoredProcedure;
				System.Data.SqlClient.SqlParameter myParm11 =null;
				myParm11= cmd.Parameters.Add("@ITEM_NAME",System.Data.SqlDbType.VarChar,500);
				myParm11= cmd.Parameters.Add("@DESCRIPTION",System.Data.SqlDbType.VarChar,2000);
				myParm11= cmd.Parameters.Add("@IS_HEADING",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@MANDATORY",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@CLAUSE",System.Data.SqlDbType.VarChar,50);
				myParm11= cmd.Parameters.Add("@IS_ACTIVE",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@ITEM_RANK",System.Data.SqlDbType.BigInt,8);
			
				// Only the last parameter added gets this setting, and Input is already the
				// default for every SqlParameter.
				myParm11.Direction=ParameterDirection.Input;
			
				// Values are read from Request.Form by the controls' IDs, so the controls must
				// render with those exact names. A missing field makes ToString throw.
				cmd.Parameters["@ITEM_NAME"].Value	= Request.Form["txtItem"].ToString();
				cmd.Parameters["@DESCRIPTION"].Value		= Request.Form["txtDescription"].ToString();
				// The radio values must be numeric text, and with nothing selected SelectedItem is
				// null and this throws.
				cmd.Parameters["@IS_HEADING"].Value			= Convert.ToInt32(rbHeading.SelectedItem.Value);
				cmd.Parameters["@MANDATORY"].Value			= Convert.ToInt32(rbMandatory.SelectedItem.Value);
				cmd.Parameters["@CLAUSE"].Value				= Request.Form["txtClause"].ToString();
				cmd.Parameters["@IS_ACTIVE"].Value		= Convert.ToInt32(rbActive.SelectedItem.Value);
				// Convert.ToInt64 returns 0 for a missing field but throws on empty or non-numeric
				// text. These conversions run before the try, so such errors are not caught here.
				cmd.Parameters["@ITEM_RANK"].Value	= Convert.ToInt64(Request.Form["txtRank"]);
                
		
				Conn.Open();
				try
				{
					cmd.ExecuteNonQuery();
					FillGrid();
					SetBlank();
					Message.MessageBox.Show("Record Added Successfully");
				}
				catch(Exception err)
				{lblDisplay.Text=err.Message;}
				finally
				{Conn.Close();
					cmd.Dispose();}
			}
			else
			{
				Conn = new System.Data.SqlClient.SqlConnection(ConnectionString);
				cmd=new System.Data.SqlClient.SqlCommand("UPDATE_ZALVITRO_QTRLY_COMPL_ITEMS_MASTER",Conn);
				cmd.CommandType=CommandType.StoredProcedure;
				System.Data.SqlClient.SqlParameter myParm11 =null;
				myParm11= cmd.Parameters.Add("@ITEM_NAME",System.Data.SqlDbType.VarChar,500);
				myParm11= cmd.Parameters.Add("@DESCRIPTION",System.Data.SqlDbType.VarChar,2000);
				myParm11= cmd.Parameters.Add("@IS_HEADING",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@MANDATORY",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@CLAUSE",System.Data.SqlDbType.VarChar,50);
				myParm11= cmd.Parameters.Add("@IS_ACTIVE",System.Data.SqlDbType.Bit,1);
				myParm11= cmd.Parameters.Add("@ITEM_RANK",System.Data.SqlDbType.BigInt,8);
				myParm11= cmd.Parameters.Add("@ITEM_ID",System.Data.SqlDbType.BigInt,8);
			
				myParm11.Direction=ParameterDirection.Input;
			
				cmd.Parameters["@ITEM_NAME"].Value	= Request.Form["txtItem"].ToString();
				cmd.Parameters["@DESCRIPTION"].Value		= Request.Form["txtDescription"].ToString();
				cmd.Parameters["@IS_HEADING"].Value			= Convert.ToInt32(rbHeading.SelectedItem.Value);
				cmd.Parameters["@MANDATORY"].Value			= Convert.ToInt32(rbMandatory.SelectedItem.Value);
				cmd.Parameters["@CLAUSE"].Value				= Request.Form["txtClause"].ToString();
				cmd.Parameters["@IS_ACTIVE"].Value		= Convert.ToInt32(rbActive.SelectedItem.Value);
				cmd.Parameters["@ITEM_RANK"].Value	= Convert.ToInt64(Request.Form["txtRank"]);
				// Convert.ToInt32 yields 0 when no id is stored in ViewState, and the value goes
				// through a BigInt parameter.
				cmd.Parameters["@ITEM_ID"].Value	= Convert.ToInt32(ViewState["intItemID"]);

                
		
				Conn.Open();
				try
				{
					cmd.ExecuteNonQuery();
					FillGrid();
					SetBlank();
					Message.MessageBox.Show("Record Updated Successfully");
				}
				catch(Exception err)
				{lblDisplay.Text=err.Message;}
				finally
				{Conn.Close();
					cmd.Dispose();}
				// This runs after the finally block, so the button returns to insert mode whether
				// the update succeeded or not.
				btnAddNew.Text="Add New";
			}
		}

		/// <summary>
		/// Clears only the text boxes; radio selections and the ViewState id keep their values.
		/// </summary>
		public void SetBlank()
		{
			txtItem.Text="";
			txtDescription.Text="";
			txtClause.Text="";
			txtRank.Text="";
		}

	}
}
