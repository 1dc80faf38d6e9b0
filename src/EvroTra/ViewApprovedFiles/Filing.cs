/*
 * Plain data holders for one filing: a Filing_Details owns arrays of Record_Details (main records
 * in recDet, segment records in segDet) and one Company_Details, and each Record_Details owns an
 * array of Entity_Details. The currency, unit, result-type and result-status classes are small id
 * and description pairs of the same shape. Every class carries its own errorCode and
 * errorDescription, which start at 0 and an empty string. The parameterless constructors set every
 * field, while the sized constructors only allocate arrays and leave callers to fill each slot.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using EvroTra;

namespace EvroTra.ViewApprovedFiles
{
	public class Error_Details {
		public long errCode;
		public string errDesc;

		public Error_Details() {
			errCode = 0;
			errDesc="";
		}
	}

	public class Entity_Details {
		public string entityName;
		public double entityValue ;
		public string XBRLtag;
		public string entityValueComments;
		public long entityID;
		public string entityComments;
		public long entityRank;
		public long errorCode;
		public string errorDescription;
		/// <summary>
		/// entityValue is a double and cannot be null, so this separate flag sits beside it; it
		/// starts false, so a default entity reads as a present value of 0.0.
		/// </summary>
		public bool isNull ;

		public Entity_Details() {
			entityName = "";
			entityValue = 0.0;
			entityValueComments = "";
			entityID = 0;
			entityComments = "";
			entityRank = 0;
			XBRLtag = "";
			errorCode = 0;
			errorDescription = "";
			isNull = false ;
		}
	}

	public class Record_Details {
		public Entity_Details[] entyDet;
		public long recRank;
		public long recID;
		public long recordResultID;
		public string record_result_type;
		public long periodAsOn;
		public string dateFrom;
		public string dateTo;
		public long currencyID;
		public string currdesc;
		public long unitsID;
		public string units;
		public long resultStatusID;
		public string resultStatus;
		public string comments;
		public long errorCode;
		public string errorDescription;

		public Record_Details() {
			// Seeds one empty entity so entyDet[0] is never null on a record built this way.
			entyDet = new Entity_Details[1];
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
			unitsID = 0;
			units = "";
			resultStatusID = 0;
			resultStatus = "";
			comments = "";
			errorCode = 0;
			errorDescription = "";
		}
	
		/// <summary>
		/// Allocates numEnt slots that all stay null and sets no other field, so strings are null
		/// rather than empty and numbers are 0, unlike the parameterless constructor. For numEnt 3,
		/// entyDet.Length is 3 and entyDet[0] is null until the caller assigns it.
		/// </summary>
		public Record_Details(int numEnt) {
			entyDet = new Entity_Details[numEnt];
		}
	}

	public class Company_Details {
		public string companyName;
		public string companyAddress ;
		public string companyPhNo;
		public string companyURL;
		public string companyIndustry;
		public long errorCode;
		public string errorDescription;

		public Company_Details() {
			companyName = "";
			companyAddress = "";
			companyPhNo = "";
			companyURL = "";
			companyIndustry = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class Filing_Details {
		public Record_Details[] recDet;
		public Company_Details cmpDet ;
		public string notes;
		public Record_Details[] segDet;
		public string for1 ;
		public string place;
		public string dateOfFiling;
		public bool reGroup ;
		public long filingID;
		public string designation;
		public long errorCode;
		public string errorDescription;
		public string seg_notes ;
		public int numrec;
		public int nument;		
		public int numsegrec;
		public int numsegent;
		
		public Filing_Details() {
			// Both arrays start with one placeholder record, so recDet[0] and segDet[0] are usable
			// at once even though numrec and numsegrec still read 0.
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
			numsegrec = 0 ;
		}
		
		/// <summary>
		/// Only type 1 allocates recDet; any other value allocates segDet instead, and the other
		/// array, cmpDet and every string stay null. For example, new Filing_Details(3, 2) gives a
		/// segDet of three null slots and a null recDet.
		/// </summary>
		public Filing_Details(int recCount, int type) {
			if(type == 1)
				recDet = new Record_Details[recCount];
			else
				segDet = new Record_Details[recCount];
		}

	}

	public class Currency_Details {
		public long currID;
		public string currDesc ;
		public long errorCode;
		public string errorDescription;

		public Currency_Details() {
			currID = 0;
			currDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class Units_Details {
		public long unitID;
		public string unitDesc;
		public long errorCode;
		public string errorDescription;
		
		public Units_Details() {
			unitID = 0;
			unitDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class Result_type_Details {
		public long resultTypeID;
		public string resultTypeDesc;
		public long errorCode;
		public string errorDescription;

		public Result_type_Details() {
			resultTypeDesc = "";
			resultTypeID = 0;
			errorCode = 0;
			errorDescription = "";
		}
	}

	public class Result_Stat_Details {
		public long resultStatID;
		public string resultTypeStatDesc;
		public long errorCode;
		public string errorDescription;
		
		public Result_Stat_Details() {
			resultStatID = 0;
			resultTypeStatDesc = "";
			errorCode = 0;
			errorDescription = "";
		}
	}
}
