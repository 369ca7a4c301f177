// pririto.utils: the files name TGUtils only as an alias target.
namespace pririto.utils
{
	public static class TGUtils
	{
	}
}
