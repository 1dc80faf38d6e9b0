/*
 * Writes admin audit rows. The constructor decodes the Base64 connection string from configuration
 * and creates one connection. Each Activity call opens that connection and inserts the session
 * admin id, the activity id, the database time and the client IP in a transaction, then closes it.
 * Errors during the insert are rolled back and kept in errMsg rather than thrown.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using System.Web;


namespace logUtility
{	
	
public class IcerslogUtility{
		SqlConnection cnService;
		SqlCommand cmdService;
		SqlTransaction trans;
		string ConnectionString;
		public IcerslogUtility()
		{

            byte[] ptBytes = Convert.FromBase64String(ConfigurationSettings.AppSettings["ConnectionString"]);
            ConnectionString = ASCIIEncoding.ASCII.GetString(ptBytes);

           
			cnService= new SqlConnection(ConnectionString);
		}
		string errMsg;

		public string GetIPAddr()
		{
			string strAddr="";
			
			strAddr=HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];


			return strAddr;
		}


		public void Activity(long Activity_ID){
			string ipaddr=GetIPAddr();
			long act_id=Activity_ID;

			try
			{
				cnService.Open();
				trans=cnService.BeginTransaction();


				// Without a column list, the four values must match the table's column order.
				string strSql=("insert into ZALVITRO_ADMIN_AUDIT_LOGS values (@adminID,@activityID,getdate(),@ipAddr)");

				cmdService=new SqlCommand(strSql,cnService);
				cmdService.Parameters.AddWithValue("@adminID", Convert.ToString(HttpContext.Current.Session["evroTraID"]));
				cmdService.Parameters.AddWithValue("@activityID", act_id);
				cmdService.Parameters.AddWithValue("@ipAddr", ipaddr ?? "");
				cmdService.Transaction=trans;
				cmdService.ExecuteNonQuery();
				trans.Commit();
			}
			catch(Exception oEx)
			{
				errMsg =oEx.Message+oEx.StackTrace ;				
				// trans can be left over from an earlier call; a committed transaction has a null
				// Connection, so Rollback is skipped in that case.
				if (trans != null && trans.Connection != null)
					trans.Rollback();
			}
			finally{
				cnService.Close();
				

			}

		}
	}	
}
