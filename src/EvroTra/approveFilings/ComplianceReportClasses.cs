/*
 * Holds plain data classes with public fields whose constructors set strings to empty text and
 * numbers and flags to zero or false. ComplianceItemsListV is what getlatestComplianceRep returns:
 * an array of Compliance_Items_WS rows plus an error code, scrip ID and company name. CreateXML
 * reads those rows to build the report.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Net.Configuration;
using System.Xml.Serialization;		//für Serializaion
using System.Web.Mail;   
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using CryptoSysAPI;

namespace EvroTra.approveFilings
{
	public class Login_Details_QCR
	{       
		public string loginID;
		public string loginPassword;
		public long userID;
		public long scripID;
        public Login_Details_QCR() 
		{
			loginID = "";
			loginPassword = "";
			userID = 0;
			scripID = 0;
		}
	}

	/// <summary>
	/// Class for Compliance items
	/// </summary>
	public class Compliance_Items_WS
	{
		public long itemID;
		public string itemDescription;
		public bool isHeading;
		public bool isMandatory;
		public string clause;
		public bool isActive;
		public long itemRank;
		public long errorCode;
		public string errorDescription;
		public string complianceYesNo;
		public string remarks;
		public bool isDisplayed;
		public string displayPosition;
		public string date_stam;
		/// <summary>
		/// getlatestComplianceRep fills this only on the first element of a list.
		/// </summary>
		public string qurter_filingfor;
		public string XBRLTag;

		// Constructor
		public Compliance_Items_WS()
		{
			// Strings start as empty text rather than null, so Trim and Replace in CreateXML do
			// not throw for columns that were NULL or never read.
			itemID = 0;
			itemDescription = "";
			isHeading = false;
			isMandatory = false;
			clause = "";
			isActive = false;
			itemRank = 0;
			errorCode = 0;
			errorDescription = "";
			complianceYesNo = "";
			remarks = "";
			isDisplayed = false;
			displayPosition = "";
			date_stam = "";
            qurter_filingfor = "";
			XBRLTag = "";
		}
	}

	// Class for Error Reporting
	public class Error_DetailsComp 
	{
		public long errCode;
		public string errDesc;

		public Error_DetailsComp() 
		{
			errCode = 0;
			errDesc = "";
		}
	}

	/// <summary>
	/// Class for storing the complete Compliance Item List
	/// </summary>
	public class ComplianceItemsListV
	{
		public Compliance_Items_WS[] complItemList;
		public long errorCode;
		public string errorDescription;
		public long scripID;
		public string companyName;
		public string userName;
		public long numItems;
		public long complianceID;
		
		// Constructor
		public ComplianceItemsListV()
		{
			// The default list holds one blank item, so element 0 can always be read;
			// getlatestComplianceRep replaces the array when it finds items.
			complItemList = new Compliance_Items_WS[1];
			complItemList[0] = new Compliance_Items_WS();
			errorCode = 0;
			errorDescription = "";
			scripID = 0;
			companyName = "";
			complianceID = 0;
			userName = "";
			numItems = 0;
		}

		// Overloaded constructor
		public ComplianceItemsListV(long numComplItems)
		{
			// Here every slot starts null until filled, and scripID and complianceID keep their
			// default 0.
			complItemList = new Compliance_Items_WS[numComplItems];
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}
	}
	
  // Verify class

public class Verify_DetailsComp
	{
		public string verify_comments;
		public bool is_verify;

		public Verify_DetailsComp()
		{
			verify_comments="";
			is_verify=false;
		}
	}

	public class ComplianceItemsList
	{
		public Compliance_Items_WS[] complItemList;
		public long errorCode;
		public string errorDescription;
		public string companyName;
		public string userName;
		public long numItems;
		
		// Constructor
		public ComplianceItemsList()
		{
			// Same defaults as ComplianceItemsListV, without the scrip and compliance IDs.
			complItemList = new Compliance_Items_WS[1];
			complItemList[0] = new Compliance_Items_WS();
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}

		// Overloaded constructor
		public ComplianceItemsList(long numComplItems)
		{
			complItemList = new Compliance_Items_WS[numComplItems];
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}
	}
}
