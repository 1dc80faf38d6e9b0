/*
 * Lists uploaded files whose uploaded flag is 2 or 3, and lets an admin send the chosen ones back
 * for distribution. Page_Load first checks the session id and the rotating salt/cookie token. It
 * then decodes the connection string into the field that both FillGrid and btnSave_Click read.
 * btnSave_Click moves each checked file from the problem folder to a folder chosen by its exchange
 * id and resets its uploaded flag to 0. It then rebinds the grid, which drops those rows.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO;

namespace ExchangeAdmin.sendfiles
{
	public class sendfailurefiles : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.DataGrid dgfailfiles;
		protected System.Web.UI.WebControls.Label lblDisplay;
		string ConnectionString="";
		/// <summary>
		/// Conn and cmd are reassigned by both FillGrid and btnSave_Click; damp is set only by
		/// FillGrid.
		/// </summary>
		SqlConnection Conn;
		SqlCommand cmd;
		SqlDataAdapter damp;
		SqlDataReader dr;
        public static int intItemID;
    
		private void Page_Load(object sender, System.EventArgs e)
		{
                if (HttpContext.Current.Session["evroTraID"] == null)

                    HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");

                else
                {
                    
                        string salt = Session["saltvalue"].ToString();
                        CryptoSysAPI.Md5 objSaltMd5 = CryptoSysAPI.Md5.Instance();
                        objSaltMd5.Init();
                        objSaltMd5.AddData(salt);
                        string saltHash = objSaltMd5.HexDigest().ToUpper();
                        cookie = Request.Cookies["testvalue"];
                        string strcookie = cookie == null ? null : cookie.Value;
                        // An absent cookie gives null and fails the match; Session.Abandon clears
                        // the session, and with it the current salt, before the redirect.
                        if (!saltHash.Equals(strcookie))
                        {
                            Session.Abandon();
                            HttpContext.Current.Response.Redirect("../exchangeLogin/login.aspx");
                        }

                        else
                        {
                            // A new salt on each request means each cookie value passes this check
                            // only once.
                            GeneratingSaltlb.generatingsalt objSalt = new GeneratingSaltlb.generatingsalt();
                            string addsalt = objSalt.returnrandomstring();
                            Session["saltvalue"] = addsalt;
                            CryptoSysAPI.Md5 objMd5 = CryptoSysAPI.Md5.Instance();
                            objMd5.Init();
                            objMd5.AddData(addsalt);
                            string newSaltHash = objMd5.HexDigest().ToUpper();
                            cookie = new HttpCookie("testvalue");
                            cookie.Value = newSaltHash;
                            Response.Cookies.Add(cookie);
                        }

                    
                }
                // This runs on every request, including postbacks. Load fires before the button
                // and paging events, so their handlers see the decoded connection string.
                byte[] ptBytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
                ConnectionString = ASCIIEncoding.ASCII.GetString(ptBytes);

			if(!IsPostBack)
				FillGrid();
			
		}

		public void FillGrid()
		{
            string strSQL = "";
			// CONVERT style 106 gives "dd mon yyyy", whose spaces become hyphens, and style 108
			// appends "hh:mi:ss". The group by collapses join rows that agree on every grouped
			// column.
			strSQL = " select b.scrip_name as 'Company' , a.xml_file_name , c.distribution_file_type as FileType,  (REPLACE(CONVERT(VARCHAR,a.start_upload_datetime,106),' ','-') +' '  +CONVERT(VARCHAR,a.start_upload_datetime,108)) as Date ,a.Exchange_id   from corpfilingdistribution..file_to_upload_detail a, zalvitro_company_master b ,   corpfilingdistribution..DISTRIBUTION_FILE_TYPE_MASTER c   where a.uploaded in (2,3) and b.scrip_id=a.scrip_id  and a.filing_type=c.distribution_file_type_id  group by a.filing_id, a.filing_type , a.xml_file_name, a.start_upload_datetime, b.scrip_name,   a.exchange_id, c.distribution_file_type " ;
			Conn =new SqlConnection(ConnectionString);
			Conn.Open();
			cmd = new SqlCommand(strSQL, Conn);
			try
			{
				damp = new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				damp.Fill(ds);

				 // With no rows, the grid is hidden rather than bound to an empty set.
				 if (ds.Tables[0].Rows.Count > 0)
				{ 
					dgfailfiles.Visible = true;
					dgfailfiles.DataSource = ds;
					dgfailfiles.DataBind();
				}
				 
				 else
				 {  
					dgfailfiles.Visible = false;
					Message.MessageBox.Show("There is no record.");                    
				 }                 
			}
			
			catch (Exception err) 
			{
				// Query errors are shown on the label instead of being thrown.
				lblDisplay.Text = err.Message;
			}
			finally
			{
				Conn.Close();
				cmd.Dispose();
				damp.Dispose();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Forms Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgfailfiles.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgfailfiles_PageIndexChanged);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        protected HttpCookie cookie;
		private void dgfailfiles_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid paging only records the new index; the grid must be rebound for the page to
			// change.
			dgfailfiles.CurrentPageIndex = e.NewPageIndex;
			FillGrid();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string fname="";
			string id="";
			// The folders are fixed paths, and the file name read from the grid is appended to
			// them directly.
			string nsedestpath="E:\\Filestodistribute\\xmlfiles\\nse\\";
			string bsedestpath="E:\\Filestodistribute\\xmlfiles\\zalvitro\\";
			string sourcepath="E:\\problemfiles\\";
				                
						                
			try
			{
				int flag;
				// Items holds only the rows of the current grid page, so checked rows on other
				// pages are not seen.
				foreach(DataGridItem item in dgfailfiles.Items)
				{
					// flag is reset for each row and set to 1 only when a file was actually moved.
					flag=0;
					CheckBox checkSelect=(CheckBox) item.Cells[4].Controls[1];
					if(checkSelect != null)
					{
						if(checkSelect.Checked)
						{	
							Label files;
							files=(Label) item.FindControl("lblFname");							
							fname=files.Text;

							files=(Label) item.FindControl("ID");							
							id=files.Text;

							// Id "1" goes to the zalvitro folder and "2" to the nse folder. Any
							// other id, or a missing source file, moves nothing.
							if ((id=="1")& (File.Exists(sourcepath+fname))) //ZALVITRO
							{
								// File.Move throws if the destination exists, so an older copy
								// there is deleted first.
								if(File.Exists(bsedestpath+fname))
								{					
									File.Delete(bsedestpath+fname);
									File.Move(sourcepath+fname,bsedestpath+fname);
									flag=1;
								}
								else
								{
									File.Move(sourcepath+fname,bsedestpath+fname);
									flag=1;
								}
							}

							// & evaluates both sides, so File.Exists runs even when id does not
							// match.
							if ((id=="2") & (File.Exists(sourcepath+fname))) //NSE
							{
								if (File.Exists(nsedestpath+fname))
								{
									File.Delete(nsedestpath+fname);
									File.Move(sourcepath+fname,nsedestpath+fname);
									flag=1;
								}
								else
								{
									File.Move(sourcepath+fname,nsedestpath+fname);
									flag=1;
								}
							}
							

							// Setting uploaded to 0 takes every row with this file name out of the
							// 2/3 filter, so it leaves the grid on the next FillGrid.
							if(flag==1)
							{

								// A new connection is opened for each moved file and closed right
								// after its update.
								Conn =new SqlConnection(ConnectionString);
								Conn.Open();
								cmd = new SqlCommand("update corpfilingdistribution..file_to_upload_detail set uploaded=0 where xml_file_name=@fname" , Conn);
								cmd.Parameters.AddWithValue("@fname", fname);
								cmd.ExecuteNonQuery();
								Conn.Close();
							}
						}

					}

				}

			}
			catch (Exception ex)
			{
				// An exception ends the loop; rows handled before it keep their moves and updates.
				lblDisplay.Text = "EX."+ ex.Message;
			}
			finally
			{
				// An update that threw left its connection open.
				if(Conn!=null) Conn.Close();
				// Rebinding shows what is still pending, whether or not the loop finished.
				FillGrid();
			}

		}
	}
}
