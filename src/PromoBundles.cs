using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The promo bundles: the packs each holds, from Resources/PromoBundles.txt (a bundle id, a tab,
/// then its pack ids separated by commas, a bundle a line), and, saved with PersistantStore, when
/// each stops showing, whether it waits to show and whether it was removed by force.
/// </summary>
public class PromoBundles
{
	/// <summary>
	/// How long a bundle shows once it has first appeared: three days.
	/// </summary>
	const long BUNDLE_SHOW_SECONDS = 3 * 24 * 60 * 60;
	const string HIDE_TIME_KEY = "BUNDLE_HIDE_TIME_";
	const string NEED_TO_SHOW_KEY = "BUNDLE_NEED_TO_SHOW_";
	const string REMOVED_KEY = "BUNDLE_REMOVED_WITH_FORCE_";

	static Dictionary<string, string[]> bundles;

	/// <summary>
	/// The bundle's pack ids; null for an id that is not a bundle.
	/// </summary>
	public static string[] GetBundleContents( string bundleId )
	{
		if ( bundles == null ) {
			bundles = new Dictionary<string, string[]>();
			foreach ( string line in Resources.Load<TextAsset>("PromoBundles").text.Split('\n') ) {
				string[] columns = line.Trim().Split('\t');
				if ( columns.Length == 2 ) {
					bundles[columns[0]] = columns[1].Split(',');
				}
			}
		}
		string[] contents;
		return bundleId != null && bundles.TryGetValue(bundleId, out contents) ? contents : null;
	}

	/// <summary>
	/// The bundle shows from now for BUNDLE_SHOW_SECONDS, so it no longer waits to show.
	/// </summary>
	public static void QueueBundleHideTime( string bundleId )
	{
		PersistantStore.SaveLong(HIDE_TIME_KEY + bundleId, DeviceUtils.SecondsSinceEpoch + BUNDLE_SHOW_SECONDS);
		PersistantStore.ClearKey(NEED_TO_SHOW_KEY + bundleId);
		PersistantStore.Sync();
	}

	public static bool HasQueuedBundleHideTimeBeenSet( string bundleId )
	{
		return GetQueuedBundleHideTime(bundleId) != 0;
	}

	/// <summary>
	/// In seconds since the epoch; 0 when none is queued.
	/// </summary>
	public static long GetQueuedBundleHideTime( string bundleId )
	{
		return PersistantStore.GetLong(HIDE_TIME_KEY + bundleId);
	}

	public static void MarkNeedToShowBundle( string bundleId )
	{
		PersistantStore.SaveBool(NEED_TO_SHOW_KEY + bundleId, true);
		PersistantStore.Sync();
	}

	public static bool NeedToShowBundle( string bundleId )
	{
		return PersistantStore.GetBool(NEED_TO_SHOW_KEY + bundleId);
	}

	public static void MarkBundleRemovedWithForce( string bundleId )
	{
		PersistantStore.SaveBool(REMOVED_KEY + bundleId, true);
		PersistantStore.Sync();
	}

	public static bool WasBundleRemovedWithForce( string bundleId )
	{
		return PersistantStore.GetBool(REMOVED_KEY + bundleId);
	}

	public static void TrackBundleEvent( string eventName, string bundleId )
	{
		GameMetrics.SendEvent(eventName, "Bundle", bundleId);
	}
}
