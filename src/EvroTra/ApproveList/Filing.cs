/*
 * Plain data holders for a filing: a filing carries a company and two arrays of records (regular
 * and segment), and each record carries an array of entities, each holding one value with its tag
 * and comments. The currency, unit, filing type, result type and result status classes each pair
 * an ID with a description. Every class exposes public fields, and all but Error_Details also
 * carry an error code and description that the parameterless constructors set to 0 and an empty
 * string. The parameterless constructors fill each array with one default element, while the sized
 * constructors only allocate arrays, so callers must fill each slot before reading it.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace EvroTra.ApproveList
{
	public class Error_Details
	{
		public long errCode;
		public String errDesc;
		
		public Error_Details() // Constructor
		{
			errCode = 0;
			errDesc = "";
		}

	}
	/// <summary>
	/// Entity details of each record
	/// </summary>
	public class Entity_Details
	{
		public String entityName;
		public Double entityValue;
		public String XBRLtag;
		public String entityValueComments;
		public long entityID;
		public String entityComments;
		public long entityRank;
		public long errorCode;
		public String errorDescription; 
		/// <summary>
		/// The constructor sets this to false; entityValue is a non-nullable Double that defaults
		/// to 0, so this flag can separate a missing value from a real 0.
		/// </summary>
		public Boolean isNull;
		
		
		public Entity_Details() // Constructor
		{
			entityName = "";
			entityValue = 0;
			entityValueComments = "";
			entityID = 0;
			entityComments = "";
			entityRank = 0;
			XBRLtag = "";
			errorCode = 0;
			errorDescription = "";
			isNull = false;
		}
	}
	/// <summary>
	/// Records details containing n entities.
	/// </summary>
	public class Record_Details
	{
		/// <summary>
		/// The parameterless constructor fills this one-slot array, and the sized constructor
		/// replaces it.
		/// </summary>
		public Entity_Details[] entyDet = new Entity_Details[1];
		
		public long recRank;
		public long recID;
		public long recordResultID;
		public String record_result_type;
		public long periodAsOn;
		public String dateFrom;
		public String dateTo;
		public long currencyID;
		public String currdesc;
		public long unitsID;
		public String units;
		public long resultStatusID;
		public String resultStatus;
		public String comments;
		public long errorCode;
		public String errorDescription;		
		
		public Record_Details() // Constructor
		{
			entyDet[0] = new Entity_Details();
			recRank = 0;
			recID = 0;
			recordResultID = 0;
			record_result_type = "";
			periodAsOn = 0;
			dateFrom = "";
			dateTo = "";
			currencyID = 0;
			currdesc = "";
			unitsID= 0;
			units = "";
			resultStatusID = 0;
			resultStatus = "";
			comments = "";
			errorCode = 0;
			errorDescription = "";
			
		}
		/// <summary>
		/// This only allocates numEnt slots, and every entry is null. The other fields keep the
		/// runtime defaults (null strings, 0 numbers), not the empty strings the other constructor
		/// sets. numEnt 0 gives an empty array, and a negative count throws OverflowException.
		/// </summary>
		public Record_Details(Int32 numEnt)
		{
			entyDet = new Entity_Details[numEnt];
		}
 
	}
	/// <summary>
	/// Company Details
	/// </summary>
	public class Company_Details
	{
		public String companyName;
		public String companyAddress;
		public String companyPhNo;
		public String companyURL;
		public String companyIndustry;
		public long errorCode;
		public String errorDescription;		
				
		public Company_Details() // Constructor
		{
			companyName = "";
			companyAddress = "";
			companyPhNo = "";
			companyURL = "";
			companyIndustry = "";
			errorCode = 0;
			errorDescription = "";
		}
		
	}
	/// <summary>
	/// Filing Type descriptions : Audited / Un-audited
	/// </summary>
	public class Filing_Type_Details
	{
		public long filingTypeID;
		public String filingTypeName;
		public long errorCode;
		public String errorDescription;		
		
		public Filing_Type_Details() // Constructor
		{
			filingTypeID = 0;
			filingTypeName = "";
			errorCode = 0;
			errorDescription = "";
		}
	}
	/// <summary>
	/// Values for the Filing
	/// </summary>
	public class Filing_Details
	{
		public Record_Details[] recDet;
		public Company_Details cmpDet;
		public String notes;
		public Record_Details[] segDet;
		public String for1;
		public String place;
		public String dateOfFiling;
		public Boolean reGroup;
		public long filingID;
		public String designation;
		public long errorCode;
		public String errorDescription;		
		public String seg_notes;
		/// <summary>
		/// The counts start at 0 here and again in the parameterless constructor; nothing in this
		/// class keeps them in step with the lengths of recDet or segDet.
		/// </summary>
		public Int32 numrec = 0;
		public Int32 nument = 0;
		public Int32 numsegrec = 0;
		public Int32 numsegent = 0;
		
		public long resType;
		public String reason;
		
		public Filing_Details() // Constructor
		{
			// Each array gets one default record, so a new filing can be read at
			// recDet[0].entyDet[0] or segDet[0].entyDet[0] without null checks.
			recDet = new Record_Details[1];
			recDet[0] = new Record_Details();
			cmpDet = new Company_Details();
			segDet = new Record_Details[1];
			segDet[0] = new Record_Details();
			notes = "";
			seg_notes = "";
			for1 = "";
			place = "";
			dateOfFiling = "";
			filingID = 0;
			designation = "";
			errorCode = 0;
			errorDescription = "";
			nument = 0;
			numrec = 0;
			numsegent = 0;
			numsegrec = 0;
		}
			
		/// <summary>
		/// Only one array of recCount null slots is allocated; the other array, cmpDet and every
		/// string stay null. Example: (5, 1) gives recDet length 5 and segDet null; (5, 2), or any
		/// type other than 1, gives segDet length 5 and recDet null.
		/// </summary>
		public Filing_Details(Int32 recCount,Int32 type)
		{
			if(type == 1) // Based on normal Record 
				recDet = new Record_Details[recCount];
			else // if segment
				segDet = new Record_Details[recCount];
		}
	}
	/// <summary>
	/// Currency Mapping class.
	/// </summary>
	public class Currency_Details
	{
		public long currID;
		public String currDesc;
		public long errorCode;
		public String errorDescription;		
		
		public Currency_Details() // Constructor
		{
			currID = 0;
			currDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
		
	}
	/// <summary>
	/// Unit Details Mapping class.
	/// </summary>
	public class Units_Details
	{
		public long unitID;
		public String unitDesc;
		public long errorCode;
		public String errorDescription;		
		
		public Units_Details() // Constructor
		{
			unitID = 0;
			unitDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
		
	}
	public class Result_type_Details
	{
		public long resultTypeID;
		public String resultTypeDesc;
		public long errorCode;
		public String errorDescription;		
		
		public Result_type_Details() // Constructor
		{
			resultTypeDesc = "";
			resultTypeID = 0;
			errorCode = 0;
			errorDescription = "";
		}
	}
	public class Result_Stat_Details
	{
		public long resultStatID;
		public String resultTypeStatDesc;
		public long errorCode;
		public String errorDescription;		
		
		public Result_Stat_Details() // Constructor
		{
			resultStatID = 0;
			resultTypeStatDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
	}
}
