/*
 * Declares an empty Message class with only a default constructor.
 */
namespace Message
{
	public class Message
	{
		public Message()
		{
		}
	}
}
