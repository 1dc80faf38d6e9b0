/*
 * Handles the file and mail steps of approving a shareholding pattern filing. createXMLFile writes
 * a given XML string to a file under c:\XMLFiles named from scripID and dtFileDate, and it records
 * in boolIsLiveServer which naming branch was taken. moveXML relocates a file, and both file
 * methods surface errors and rethrow them. SendMailAdmin sends one HTML notice through SendMail to
 * an address held in session, while sendMailToMakerAndChecker reads the active users of a scrip
 * from the database and sends each one a verification or rejection notice through sendMail. Every
 * mail takes its SMTP server from Session["Mailserver"].
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;

namespace EvroTra.approveFilings
{
	/// <summary>
	/// Summary description for ShareholdingPattern.
	/// </summary>
	public partial class ShareholdingPattern: System.Web.UI.Page
	{
		private Int32 intfillingID = 0;
		private string strType = "";
		private bool boolIsLiveServer = false;
		private string quarter_end = "";
		private double qtrCode = 0;
		DataTable dtTable = new DataTable("shareholding");

		public void moveXML(String path, String path2)
		{
			try
			{
				// A missing source file is an error: no blank file is moved in its place.
				if (!File.Exists(path))
				{
					throw new FileNotFoundException("The XML file was not written.", path);
				}

				// Ensure that the target does not exist.
				
				if (File.Exists(path2))
					File.Delete(path2);

				// File.Move fails when the target already exists, which is why the target is
				// deleted first.
				File.Move(path, path2);
			}
			catch (Exception ex)
			{
				// Errors go to the response and are rethrown, so the caller shows them and
				// records no file name.
				Response.Write(ex.Message);
				throw;
			}

		}

		public void createXMLFile(String xmlString)
		{
			#region CREATE XML STRING
			// IDs below 500000 are shifted up by 400000. Example: scripID 1234 gives
			// Sch_401234_<dtFileDate>.xml with boolIsLiveServer false, while scripID 532540 keeps
			// its number and sets it to true.
			if (scripID < 500000)
			{
				strFileName = "Sch_" + Convert.ToString(scripID + 400000) + "_" + dtFileDate + ".xml";
				boolIsLiveServer = false;
			}
			else
			{
				strFileName = "Sch_" + Convert.ToString(scripID) + "_" + dtFileDate + ".xml";
				boolIsLiveServer = true;
			}

			// A StreamWriter opened on a path replaces any existing file of that name, so writing
			// the same scrip and dtFileDate again overwrites the earlier file.
			StreamWriter tmpStreamWriter;
			try
			{
				// for create file
				tmpStreamWriter = new StreamWriter(@"c:\XMLFiles\" + strFileName);

				// Write to file.
				tmpStreamWriter.WriteLine(xmlString);
				// Close flushes the buffered text to disk; WriteLine also adds a line break after
				// xmlString.
				tmpStreamWriter.Close();
			}
			catch (Exception ex)
			{
				// The error goes to the label and on to the caller, which neither moves nor
				// records the file.
				lblmsg.Text = ex.ToString();
				throw;
			}
			#endregion
		}

		public void SendMailAdmin() 
		{
			// This throws before any mail goes out if the session holds no zalvitroEmailID.
			string zalvitroEmailID = Session["zalvitroEmailID"].ToString();
			string subject = "CorpFiling Admin - Approve Filing.";
			string body = "";
			
			body += "Dear Admin ,<br>";
			body += "Following Shareholding Pattern has been " + strType +  "  for display on Exchange site.<br>";
			body += "The details are as follows.<br><br>";
			body += "Company Name : " + lblcompName.Text + "<br>";
			body += "Date : " + DateTime.Now + "<br><br>";
			body += " Regards<br>";
			body += " Admin<br>";

			// The 1 or 0 returned by SendMail is not checked, so a failed admin notice shows only
			// in the text SendMail writes to the response.
			int strs =SendMail(zalvitroEmailID,subject,body);
		}
		public int SendMail (String to, string subject, string body)
		{
			try
			{
				System.Web.Mail.MailMessage mailMessage = new System.Web.Mail.MailMessage();
				// SmtpServer is static, so setting it here sets the server for later sends in the
				// process. A missing session value throws at this point, is caught below, and
				// makes the method return 0.
				System.Web.Mail.SmtpMail.SmtpServer = Session["Mailserver"].ToString();
				mailMessage.From = "corpfilingadmin@mail.example";
				mailMessage.To = to ;
				mailMessage.Subject = subject;
				mailMessage.Body = body;
				mailMessage.Priority = System.Web.Mail.MailPriority.High;
				mailMessage.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(mailMessage);
				return 1;
			}
			catch(Exception exp)
			{
				Response.Write("Exception Occured while sending mails : " + exp.StackTrace);
				return 0;
			}
		}
		public void sendMailToMakerAndChecker(int intStatus, long scrip_ID)
		{
			// The scrip ID is passed as a parameter, and each active user row for that scrip leads
			// to one mail.
			string SelectQryString = "SELECT NAME , EMAIL_ID FROM ZALVITRO_USER_MASTER WHERE IS_ACTIVE=1 AND SCRIP_ID=@SCRIP_ID";
			
			SqlConnection conn = new SqlConnection(Connection);
			SqlCommand cmdSelect = new SqlCommand(SelectQryString, conn);
			cmdSelect.Parameters.Add("@SCRIP_ID", SqlDbType.BigInt).Value = scrip_ID;
			
			conn.Open();
			SqlDataReader dr = cmdSelect.ExecuteReader();
			while (dr.Read())
			{
				string strMailToName = dr["NAME"].ToString();
				string strMailToEmailID = dr["EMAIL_ID"].ToString();

				// sendMail catches its own send errors, so one failing address does not stop the
				// loop for the remaining users.
				sendMail(strMailToName,strMailToEmailID,intStatus);
			}
			dr.Close();
			conn.Close();
		}
		
		public void sendMail(string strUserName, string strEmailID, int intStatus)
		{
			string strMailToName = strUserName;
			string strMailToEmailID = strEmailID;
			string body,subject;
			// Status 1 sends the verification notice; every other value sends the rejection
			// notice.
			if(intStatus == 1)
			{
				body = "Dear "+strMailToName+",<br><br>";
				body += "The Shareholding Pattern filed by you has been verified by Exchange Administrator and is now available for viewing at Exchange Site <br>";
				body += "Regards<br>";
				body += "Admin<br><br>";
				subject = "CorpFiling Admin - Verification of Shareholding Pattern ";

			}
			else
			{
				body = "Dear "+strMailToName+",<br><br>";
				body += "The Shareholding Pattern filed by you has been rejected by Exchange Administrator. <br>Please refile the same.<br>";
				// The reason is HTML-encoded because the body goes out as HTML; for example, a<b
				// arrives as a&lt;b.
				body += "Reason for rejection :" + HttpUtility.HtmlEncode(txtComment.Text) + "<br>";
				body += "Regards<br>";
				body += "Admin<br><br>";
				subject = "CorpFiling Admin - Rejection of Shareholding Pattern ";

			}
				
			try 
			{
				System.Web.Mail.MailMessage mailMessage = new System.Web.Mail.MailMessage();
				System.Web.Mail.SmtpMail.SmtpServer = Session["Mailserver"].ToString();
				mailMessage.From = "corpfilingadmin@mail.example";
				mailMessage.To = strMailToEmailID ;
				mailMessage.Subject = subject;
				mailMessage.Body = body;
				mailMessage.Priority = System.Web.Mail.MailPriority.High;
				mailMessage.BodyFormat = System.Web.Mail.MailFormat.Html;
				System.Web.Mail.SmtpMail.Send(mailMessage);
				
			}
			catch(Exception exp)
			{
				// Only the message is shown and nothing is returned, so sendMailToMakerAndChecker
				// cannot tell that a mail failed.
				Response.Write(exp.Message);
			}
		}
	}
    
}
