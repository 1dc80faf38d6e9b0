/*
 * Plain data holders for login, director, factsheet item, factsheet and error results, exposing
 * public fields only. Every constructor sets strings to "" and numbers to 0, so those fields can
 * be read without null checks. The array fields differ by constructor, as noted on each.
 */
using System;

namespace EvroTra.approveList
{
	public class Login_DetailsCF
	{
		public String loginID;
		public String password;
		public long scripID;
		public String errorMsg;
		public Login_DetailsCF()
		{
			loginID = "";
			password = "";
			scripID = 0;
			errorMsg = "";
		}
	}

	public class Director_Details
	{
		public long directorID;
		public String directorName;
		public String directorDesignation;
		public String DIN;
		public String directorCategory;
		public String directorEmail;
		public long designationID;
		/// <summary>
		/// Starts at 0 and "", like the errorCode and errorDescription pair in
		/// Company_Factsheet_Verify_result, Error_Details, CFItems, CFItemsList and
		/// Company_Factsheet.
		/// </summary>
		public long errorCode;
		public String errorDescription;
		public Director_Details()
		{
			directorID = 0;
			directorName = "";
			directorDesignation = "";
			directorCategory = "";
			DIN = "";
			directorEmail = "";
			designationID = 0;
			errorCode = 0;
			errorDescription = "";
		}
	}
	

	public class Company_Factsheet_Verify_result
	{
		public long errorCode;
		public String errorDescription;
        public Company_Factsheet_Verify_result()
		{
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class Company_Factsheet_Verify_Details
	{
		public long fillingID;
		public Boolean isVerified;
		public String comments;
		public Company_Factsheet_Verify_Details()
		{
			fillingID = 0;
			isVerified = false;
			comments = "";
		}
	}

	public class Error_Details
	{
		public long errorCode;
		public String errorDescription;
		public Error_Details()
		{
			errorCode = 0;
			errorDescription = "";
		}
	}


	/*
	 * Details of each item that is to be added in Corporate Office Company Factsheet Submission Form
	 */
	public class CFItems
	{
		public long ItemID;
		public String ItemName;
		public String ItemDescription;
		public Boolean IsActive;
		public Boolean IsMandatory;
		public Boolean IsEditable;
		public Boolean IsHeading;
		public long OrderDisplay;
		public long ItemUnder;
		public long NoOfItems;
		public Boolean IsDirector;
		public String ItemValue;
		public long  errorCode;
		public String errorDescription;

		public CFItems()
		{
			ItemID = 0;
			ItemName = "";
			ItemDescription = "";
			// IsActive is the only flag that starts true; IsMandatory, IsEditable, IsHeading and
			// IsDirector start false.
			IsActive = true;
			IsMandatory = false;
			IsEditable = false;
			IsHeading = false;
			OrderDisplay = 0;
			ItemUnder = 0;
			NoOfItems = 0;
			IsDirector = false;
			ItemValue = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	/*
	 * List of items to be added in Corporate Office Company Factsheet Submission Form
	 */
	public class CFItemsList
	{
		public CFItems[] CFItemList;
		public long errorCode;
		public String errorDescription;
		public String companyName;
		public String userName;
		public long numItems;
		public CFItemsList()
		{
			// The parameterless form always yields a one-element list holding a default CFItems,
			// so CFItemList[0] can be read at once, while numItems still says 0.
			CFItemList = new CFItems[1] ;
			CFItemList[0] = new CFItems() ;
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}

		public CFItemsList(long numCFItems)
		{
			// Slots are null until the caller fills them, and numItems stays 0 whatever size is
			// passed; a negative numCFItems throws OverflowException.
			CFItemList = new CFItems[numCFItems];
			errorCode = 0;
			errorDescription = "";
			companyName = "";
			userName = "";
			numItems = 0;
		}
 
	}

	/*
	 * Company Factsheet class - contains list of directors , list of CFItems and its various 
	 * descriptions.
	 */
	public class Company_Factsheet
	{
		public long fillingID;
		public long scripID;
		public String scripName;
		public String ISINNO;
		public long userId;
		public Director_Details[] listOfDirectors;
		public CFItems[] CFItemList;
		public long numberDirectors;
		public long numberItems;
		public long errorCode;
		public String errorDescription;
		public Boolean IsPreviousFactsheet;
		public String comments;
		public String fillingDate;
		public Company_Factsheet()
		{
			// Like CFItemsList, the default factsheet holds one default director and one default
			// item, while numberDirectors and numberItems stay 0.
			listOfDirectors = new Director_Details[1] ;
			listOfDirectors[0] = new Director_Details() ;
			CFItemList = new CFItems[1] ;
			CFItemList[0] = new CFItems() ;
			fillingID = 0;
			scripID = 0;
			scripName = "";
			ISINNO = "";
			userId = 0;
			numberDirectors = 0;
			numberItems = 0;
			errorCode = 0;
			errorDescription = "";
			IsPreviousFactsheet = false;
			comments = "";
			fillingDate = "";
		}
		public Company_Factsheet(long numDirectors, long numCFItems)
		{
			// Both arrays are sized by the arguments and start with null slots. numberDirectors
			// and numberItems are left at 0, so callers set them to match what they fill, and
			// negative sizes throw OverflowException.
			listOfDirectors = new Director_Details[numDirectors];
			CFItemList = new CFItems[numCFItems];
			fillingID = 0;
			scripID = 0;
			scripName = "";
			ISINNO = "";
			userId = 0;
			numberDirectors = 0;
			numberItems = 0;
			errorCode = 0;
			errorDescription = "";
			IsPreviousFactsheet = false;
			comments = "";
			fillingDate = "";
		}
	}
}
