/*
 * Plain data carriers for compliance items, lists of them, login details, and error and
 * verification results. Each class only has public fields, which its constructor sets to empty
 * strings, zero or false. None has behaviour or shared state.
 */
namespace EvroTra.ViewApprovedFiles {
	using System.Web;
	using System.Xml.Serialization;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;
	using System.Messaging;
	using System.EnterpriseServices;
	using System.Security.Policy;
	using System.Security.Cryptography;

	/// <summary>
	/// Four fields, all starting empty or zero.
	/// </summary>
	public class Login_Details_QCR {
		public string loginID;
		public string loginPassword;
		public long userID;
		public long scripID;
		public Login_Details_QCR() {
			loginID = "";
			loginPassword = "";
			userID = 0;
			scripID = 0;
		}
	}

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
		public string qurter_filingfor;

		public Compliance_Items_WS() {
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
			remarks="";
			isDisplayed = false;
			displayPosition = "";
			date_stam="";
			qurter_filingfor="";
		}
	}

	public class ComplianceItemsListV {
		public Compliance_Items_WS[] complItemList;
		public long errorCode;
		public string errorDescription;
		public long scripID;
		public string companyName;
		public string userName;
		public long numItems;
		public long complianceID;

		public ComplianceItemsListV() {
			// The parameterless constructor always leaves one default item in the array, so
			// complItemList[0] is not null for an object built this way. numItems still reads 0.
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

		/// <summary>
		/// The sized constructor allocates numComplItems slots that stay null until a caller fills
		/// them. It leaves numItems at 0 whatever the size, and scripID and complianceID keep their
		/// default 0. A negative count throws when the array is created.
		/// </summary>
		public ComplianceItemsListV(long numComplItems) {
			complItemList = new Compliance_Items_WS[numComplItems];
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}
	}

	public class ComplianceItemsList {
		public Compliance_Items_WS[] complItemList;
		public long errorCode;
		public string errorDescription;
		public string companyName;
		public string userName;
		public long numItems;

		public ComplianceItemsList() {
			// Same one-placeholder rule as ComplianceItemsListV, minus the scrip and compliance
			// IDs.
			complItemList = new Compliance_Items_WS[1];
			complItemList[0] = new Compliance_Items_WS();
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}

		public ComplianceItemsList(long numComplItems) {
			// Slots start null and numItems stays 0 here too.
			complItemList = new Compliance_Items_WS[numComplItems];
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}
	}

	/// <summary>
	/// An errCode of 0 with an empty errDesc is the starting state.
	/// </summary>
	public class Error_DetailsComp {
		public long errCode;
		public string errDesc;
		public Error_DetailsComp() {
			errCode = 0;
			errDesc = "";
		}
	}

	public class Verify_DetailsComp {
		public string verify_comments;
		public bool is_verify;
		public Verify_DetailsComp() {
			verify_comments = "";
			is_verify = false;
		}
	}
}
