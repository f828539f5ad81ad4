/*
 * Two small enums: a hang-up location kind and an age group.
 */
namespace Common
{
	public enum HangUpType
	{
		Home,
		Travel
	}

	public enum Age
	{
		Adult,
		Child
	}
}
