// pririto.utils: the files name StorageHelper only as an alias target.
namespace pririto.utils
{
	public static class StorageHelper
	{
	}
}
