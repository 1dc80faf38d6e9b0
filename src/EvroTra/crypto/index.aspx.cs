using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CryptoSysAPI;

namespace EvroTra.crypto
{
	/// <summary>
	/// Summary description for index.
	/// </summary>
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtTextToBeEncrypted;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblEncrypted;
	
		#region Web Form Designer generated code
		
		protected override void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
		
		//NOTE: The following procedure is required by the Web Form Designer
		//Do not modify it using the code editor.

		private void InitializeComponent() {    
			this.Button1.Click += new EventHandler(this.Button1_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		
		#endregion

		private void Page_Load(object sender, System.EventArgs e) {
		}

		private void Button1_Click(object sender, System.EventArgs e) {
			//Initialise
			string strEntered, strDigest;
			int	lRet;
			bool bRet;

			// Whitespace at either end is dropped before hashing, so "abc" and " abc " give the
			// same digest.
			strEntered = txtTextToBeEncrypted.Text.Trim();
			CryptoSysAPI.Md5 oHash = CryptoSysAPI.Md5.Instance();
			// Init starts the hash context before AddData and HexDigest use it.
			bRet = oHash.Init();
			lRet = oHash.AddData(strEntered);
			strDigest = oHash.HexDigest();
			// Shown as uppercase hex, so compare against lowercase digests case-insensitively.
			lblEncrypted.Text = strDigest.ToUpper();
			
		}
	}
}
