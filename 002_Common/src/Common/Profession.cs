/*
 * Profession values start at 1, so 0 names no member.
 */
namespace Common
{
	public enum Profession
	{
		Fanren = 1,
		Jianxiu = 2,
		Faxiu = 3,
		Tixiu = 4,
	}
}
