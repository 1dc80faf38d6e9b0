/*
 * Holds one entity's details for a form, with an error code and description; the constructor
 * starts every field at zero or an empty string.
 */
namespace EvroTra
{
	/// <summary>
	/// Class created for Entity Details for formID
	/// </summary>
	public class Entity_Details_SAST	
	{
		public string entityType;
		public long entityID;
		public string entityName;
		public string dateOfChange;
		public long entProListCount;
		public int errorCode;
		public string errorDescription;

		public Entity_Details_SAST()	
		{
			entityID			= 0;
			entityType			= "";
			entityName			= "";
			dateOfChange		= "";
			entProListCount		= 0;
			errorCode			= 0;
			errorDescription	= "";
		}
	}
}
