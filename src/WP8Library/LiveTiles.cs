/*
 * Both flip-tile update overloads have empty bodies and change nothing when called.
 */
namespace WP8Library
{
	public class LiveTiles
	{
		public static void UpdateFlipTile(string title, string smallBackgroundImage, string mediumBackgroundImage, string wideBackgroundImage)
		{
		}

		public static void UpdateFlipTile(string title)
		{
		}
	}
}
