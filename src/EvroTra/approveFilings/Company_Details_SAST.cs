/*
 * Carries a company's identifier, name, listed and new flags, and an error code and text, all
 * defaulted to zero, false or empty.
 */
namespace EvroTra.approveFilings
{
	public class Company_Details_SAST	
	{
		public string companyID;
		public string companyName;
		public bool isListed;
		public bool isNew;
		public int errorCode;
		public string errorDescription;

		public Company_Details_SAST()	
		{
			companyID			= "";
			companyName			= "";
			isListed			= false;
			isNew				= false;
			errorCode			= 0;
			errorDescription	= "";
		}
	}
}
