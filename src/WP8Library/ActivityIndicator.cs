/*
 * Both methods have empty bodies, so showing and hiding have no effect.
 */
namespace WP8Library
{
	public class ActivityIndicator
	{
		public static void Show(bool withBackground, float percentFromLeft, float percentFromTop)
		{
		}

		public static void Hide()
		{
		}
	}
}
