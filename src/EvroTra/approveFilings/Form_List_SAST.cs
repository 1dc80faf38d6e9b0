/*
 * Pairs a form name and numeric ID with an error code and description, defaulted to zero or empty.
 */
namespace EvroTra.approveFilings
{
	public class Form_List_SAST	
	{
		public string formName;
		public long formID; 
		public int errorCode;
		public string errorDescription;

		public Form_List_SAST()	
		{
			formName			= "";
			formID				= 0;
			errorCode			= 0;
			errorDescription	= "";
		}
	}
}
