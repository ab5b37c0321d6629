/*
 * Sends first-boot analytics events through GameMetrics, capped by a shared static budget. The
 * screen, pack and level posts each require IsFirstBoot and a positive totalEventCount, and each
 * spends one from that count. After eight such posts they stay silent for the rest of the process.
 * Level completions are always sent, tagged with the tracking version when one is set.
 */
using UnityEngine;

public partial class ScreenViewMetricEvent {

	const string HAS_USER_BOOTED_APP = "HAS_USER_BOOTED_APP";

	/// <summary>
	/// Static fields start at the enum's first value, so isFirstBoot begins as UNINITIALISED.
	/// </summary>
	enum LateBool { UNINITIALISED, YES, NO };
	static LateBool isFirstBoot;

	public enum SCREEN {TITLE_SCREEN, INSTRUCTIONS_SCREEN, PACK_SELECT_SCREEN};

	/// <summary>
	/// Spent by PostScreenViewEvent, PostOpenedLevelPackScreen and PostOpenedLevelEvent;
	/// SawTutorialMessage checks it but does not reduce it.
	/// </summary>
	static int totalEventCount = 8;

	public static void SawTutorialMessage( bool didFollow ) {
		if ( IsFirstBoot() && totalEventCount > 0 ) {
			GameMetrics.SendEvent("Welcome Tutorial", "Followed Tute", didFollow ? "Yes" : "No" );
		}
	}

	public static void PostScreenViewEvent( SCREEN screen ) {
		if ( IsFirstBoot() && totalEventCount > 0 ) {
			GameMetrics.SendEvent("Visit " + screen.ToString());
			--totalEventCount;
		}
	}

	public static void PostOpenedLevelPackScreen( int levelPackIndex ) {
		if ( IsFirstBoot() && totalEventCount > 0 ) {
			GameMetrics.SendEvent("Opened Pack " + levelPackIndex);
			--totalEventCount;
		}
	}

	public static void PostOpenedLevelEvent( int levelIndex ) {
		if ( IsFirstBoot() && totalEventCount > 0 ) {
			GameMetrics.SendEvent("Played " + levelIndex);
			--totalEventCount;
		}
	}

	public static void RegisterLevelComplete( string packID, int levelNumber ){
		if ( string.IsNullOrEmpty(Events.TrackingVersion) ) {
			// D3 pads the level number to three digits, so 7 becomes 007; with a tracking version
			// T, the event name instead ends in packID_T.
			GameMetrics.SendEvent("Complete Level in " + packID, "Level", levelNumber.ToString("D3") );
		} else {
			GameMetrics.SendEvent("Complete Level in " + packID + "_" + Events.TrackingVersion, "Level", levelNumber.ToString("D3") );
		}
	}

}
