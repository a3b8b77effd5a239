// Stands in for CCSCache.Close() of the XDLO client library (remoteclient), which the XDLO
// stand-in (stubs/XDLO) does not have yet: the cache keeps no session, so closing it has nothing
// to release. An instance Close() on CCSCache takes precedence over this once it exists.
namespace remoteclient
{
	public static class CCSCacheExtensions
	{
		public static void Close(this CCSCache cache)
		{
		}
	}
}
