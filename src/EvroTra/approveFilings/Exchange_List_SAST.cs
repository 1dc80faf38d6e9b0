/*
 * Pairs an exchange name and identifier with an error code and description, defaulted to empty or
 * zero.
 */
namespace EvroTra.approveFilings
{
	public class Exchange_List_SAST	
	{
		public string exchangeName;
		public string exchangeID;
		public int errorCode;
		public string errorDescription;

		public Exchange_List_SAST()	
		{
			exchangeName		= "";
			exchangeID			= "";
			errorCode			= 0;
			errorDescription	= "";
		}
	}
}
