/*
 * Tags each JSON node kind, numbered from one, with None last at seven.
 */
namespace Umeng
{
	public enum JSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7,
	}
}
