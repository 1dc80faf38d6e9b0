/*
 * Groups a form's header text, dates and person name with its company, exchange and entity records
 * and an error code. Both constructors blank the strings and zero the codes, and differ only in
 * how entityDetails is built. compDetails and exchangeSAST stay null in both.
 */
namespace EvroTra.approveFilings
{
	public class Form_Details_SAST	
	{
		public string formName;
		public long formID; 
		public string formHeadline;
		public string formNotes;
		public string formPlace;
		public string dateOfReporting;
		public string formDate;
		public string personName;
		public long entyListCount;
		public long errorCode;
		public string errorDescription;
		public Company_Details_SAST compDetails;
		public Exchange_List_SAST exchangeSAST;
		public Entity_Details_SAST[] entityDetails;

		public Form_Details_SAST()	
		{
			formName			= "";
			formID				= 0;
			formHeadline		= "";
			formNotes			= "";
			formPlace			= "";
			formDate			= "";
			personName			= "";
			dateOfReporting		= "";
			entyListCount		= 0;
			errorCode			= 0;
			errorDescription	= "";
			
			// One blank entity is kept so entityDetails[0] can be read without a null check.
			entityDetails = new Entity_Details_SAST[1];
			entityDetails[0] = new Entity_Details_SAST();
		}

		public Form_Details_SAST(long entyListCount)	
		{
			formName			= "";
			formID				= 0;
			formHeadline		= "";
			formNotes			= "";
			formPlace			= "";
			formDate			= "";
			personName			= "";
			dateOfReporting		= "";
			this.entyListCount	= entyListCount;
			errorCode			= 0;
			errorDescription	= "";
			
			// The slots start null for the caller to fill; a negative count throws
			// OverflowException.
			entityDetails = new Entity_Details_SAST[entyListCount];
		}
	}
}
