// pririto.utils: the files name DataUtilities only as an alias target.
namespace pririto.utils
{
	public static class DataUtilities
	{
	}
}
