/*
 * Reachability check always returns true without testing any connection.
 */
namespace WP8Library
{
	public class Network
	{
		public static bool IsInternetReachable()
		{
			return true;
		}
	}
}
