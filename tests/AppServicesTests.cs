/*
 * Drives the menu scene through the SceneTest helpers to check app-wide services. These are the
 * Escape/back handler and its quit dialog, the on-screen debug logger, first-boot metric events,
 * the persistent store across simulated restarts, and components that remove a button or
 * themselves by platform or screen size. Each test starts either from the full scene built by
 * Start or from a lone component made by Spawn. It advances with Run or EngineLoop, then checks
 * captured log text, object lookups and static flags. The log assertions depend on the exact
 * logged text, spacing included.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AppServicesTests : SceneTest
{
	[Fact]
	public void EscapeAsksToQuitInterruptsTheHintAndQuitsOnConfirm()
	{
		Start();
		Run("key Escape");
		// The alert line has an empty title between its first two separators. Quitting already
		// counts as requested while the dialog is up.
		Assert.Equal(1, Count("[Log] Alert:  | Do you want to quit the game? | OK | Cancel"));
		Assert.True(Application.isQuitRequested);
		// The hint hand is hidden for as long as the quit dialog is showing.
		Assert.False(At("HandyHint/HintHand").activeSelf);

		// Sending CancelQuit to the BackButton object stands for pressing Cancel, and the hint
		// hand must come back.
		Run("send BackButton CancelQuit");
		Assert.True(At("HandyHint/HintHand").activeSelf);
	}

	[Fact]
	public void EscapeQuitsAtOnceWithoutTheDialogAndNotAtAllWithInputOff()
	{
		Start();
		// With menu input off, Escape is ignored entirely.
		MenuManager.DisableMenuInput();
		Run("key Escape");
		Assert.False(Application.isQuitRequested);

		// Turning the title-screen input flag back on is enough for Escape to be handled again.
		MenuManager.TitleScreenInputEnabled = true;
		// With showConfirmDialog off, Escape quits at once, so no Alert line may appear anywhere
		// in the log.
		Get<TerminateWithBackButton>("BackButton").showConfirmDialog = false;
		Run("key Escape");
		Assert.True(Application.isQuitRequested);
		Assert.DoesNotContain("Alert:", Log);
	}

	[Fact]
	public void BackButtonShowsTheTitleOnWindowsPhoneAndRemovesItselfElsewhere()
	{
		MenuManager.TitleScreenInputEnabled = true;
		// No scene is built here, so the spawned handler is alone. On this platform its alert
		// carries the title Quit, unlike the empty title logged by the scene's own button.
		Application.platform = RuntimePlatform.WP8Player;
		Spawn<TerminateWithBackButton>(back => back.showConfirmDialog = true);
		Run("key Escape");
		Assert.Equal(1, Count("[Log] Alert: Quit | Do you want to quit the game? | OK | Cancel"));

		Application.platform = RuntimePlatform.IPhonePlayer;
		// On iPhone the handler destroys itself in its first frame. Unity's overloaded == makes a
		// destroyed component compare equal to null, which is why the check is Assert.True(x ==
		// null) and not Assert.Null.
		TerminateWithBackButton removed = Spawn<TerminateWithBackButton>(back => back.showConfirmDialog = true);
		EngineLoop.RunFrame();
		Assert.True(removed == null);
	}

	[Fact]
	public void DebugLoggerDrawsPersistentLinesThenTheLastFiveMessagesByType()
	{
		Start();
		DebugLogger.AddPersistentMessage("kept");
		Debug.LogWarning("careful");
		Debug.LogError("broken");
		for (int i = 1; i <= 4; i++) {
			Debug.Log("line " + i);
		}
		// Taking the log here leaves only the drawing done by Run show for the parse below.
		TakeLog();
		Run("show");
		// Parsing starts at the first GUI entry. Trailing carriage returns are trimmed so line
		// endings cannot break the comparison.
		string[] drawn = Log.Substring(Log.IndexOf("[GUI")).TrimEnd().Split('\n');
		Assert.Equal(new[] {
			"[GUI RGBA(0.000, 0.000, 1.000, 1.000)] kept",
			"[GUI RGBA(1.000, 0.000, 0.000, 1.000)] broken",
			"[GUI RGBA(0.000, 0.000, 0.000, 1.000)] line 1",
			"[GUI RGBA(0.000, 0.000, 0.000, 1.000)] line 2",
			"[GUI RGBA(0.000, 0.000, 0.000, 1.000)] line 3",
			"[GUI RGBA(0.000, 0.000, 0.000, 1.000)] line 4",
		}, Array.ConvertAll(drawn, line => line.TrimEnd('\r')));

		// After the logger is disabled and enabled again, a repaint draws no GUI lines, not even
		// the persistent one.
		Get<DebugLogger>("DebugLogger").enabled = false;
		Get<DebugLogger>("DebugLogger").enabled = true;
		TakeLog();
		EngineLoop.Repaint();
		Assert.DoesNotContain("[GUI", Log);
	}

	[Fact]
	public void DebugLoggerNotEnabledDestroysItsObject()
	{
		// With loggerEnabled false, the first frame removes the logger's whole GameObject, not
		// just the component.
		DebugLogger logger = Spawn<DebugLogger>(l => l.loggerEnabled = false);
		EngineLoop.RunFrame();

		Assert.True(logger == null);
		Assert.Null(GameObject.Find("DebugLogger"));
	}

	[Fact]
	public void FirstBootSendsScreenEventsUntilEightAreSpent()
	{
		Start();
		ScreenViewMetricEvent.SawTutorialMessage(true);
		// Ten levels are opened, but only seven Played events appear, the last for level 7; levels
		// 8 to 10 send nothing.
		for (int level = 1; level <= 10; level++) {
			ScreenViewMetricEvent.PostOpenedLevelEvent(level);
		}
		Assert.Equal(1, Count("[Log] GameMetrics: Visit PACK_SELECT_SCREEN"));
		Assert.Equal(1, Count("[Log] GameMetrics: Welcome Tutorial (Followed Tute: Yes)"));
		Assert.Equal(7, Regex.Matches(Log, "GameMetrics: Played ").Count);
		Assert.Equal(1, Count("[Log] GameMetrics: Played 7"));

		// The spent first-boot events stay spent across a restart. Opening pack 1, which logs
		// Opened Pack 1 on a fresh first boot, now sends nothing new.
		Restart();
		Run("click 01LevelPack");
		Assert.Equal(1, Count("[Log] GameMetrics: Visit PACK_SELECT_SCREEN"));
		Assert.DoesNotContain("Opened Pack", Log);
	}

	[Fact]
	public void LevelCompleteAlwaysSendsWithAPaddedLevelAndTheTrackingVersion()
	{
		// The app is marked as already booted, so these events do not come from the first-boot
		// allowance.
		PersistantStore.SaveBool("HAS_USER_BOOTED_APP", true);
		ScreenViewMetricEvent.RegisterLevelComplete("pack1", 7);
		Events.TrackingVersion = "2";
		// Levels are zero-padded to three digits (7 gives 007, 12 gives 012). Once the tracking
		// version is "2", it is appended to the pack name as pack1_2; before that, the name is
		// bare.
		ScreenViewMetricEvent.RegisterLevelComplete("pack1", 12);

		Assert.Equal(1, Count("[Log] GameMetrics: Complete Level in pack1 (Level: 007)"));
		Assert.Equal(1, Count("[Log] GameMetrics: Complete Level in pack1_2 (Level: 012)"));
	}

	[Fact]
	public void SavedDataOutlivesARestartUntilCleared()
	{
		PersistantStore.SaveInt("count", 2);
		// SaveAdditiveInt adds to the stored value, so 2 plus 3 reads back as 5. On a key never
		// saved it starts from zero, so fresh reads 4.
		PersistantStore.SaveAdditiveInt("count", 3);
		PersistantStore.SaveAdditiveInt("fresh", 4);
		// 1L << 40 is beyond int range, checking that longs round-trip whole.
		PersistantStore.SaveLong("time", 1L << 40);
		PersistantStore.SaveBool("flag", true);
		PersistantStore.Sync();
		EngineLoop.Reset();

		Assert.Equal(5, PersistantStore.GetInt("count"));
		Assert.Equal(4, PersistantStore.GetInt("fresh"));
		Assert.Equal(1L << 40, PersistantStore.GetLong("time"));
		Assert.True(PersistantStore.GetBool("flag"));

		PersistantStore.ClearAllData();
		EngineLoop.Reset();
		// After ClearAllData and a reset, GetInt falls back to the supplied default of -1, and
		// GetBool reads false.
		Assert.Equal(-1, PersistantStore.GetInt("count", -1));
		Assert.False(PersistantStore.GetBool("flag"));
	}

	[Fact]
	public void MoreGamesButtonGoesOnListedPlatformsAndItsNeighboursMove()
	{
		Start();
		// In the built scene the More Games button is already gone, with its neighbours placed at
		// x -100 and 100.
		Assert.Null(GameObject.Find("MoreGamesButton"));
		Assert.Equal(-100f, At("BottomBar/MuteButton").transform.localPosition.x);
		Assert.Equal(100f, At("BottomBar/HintsButton").transform.localPosition.x);

		GameObject neighbour = new GameObject("Neighbour");
		// One neighbour is paired with two x positions. The length mismatch logs the warning once
		// and the neighbour keeps x 0.
		DestroyMoreGamesButtonOnPlatforms mismatched = Spawn<DestroyMoreGamesButtonOnPlatforms>(d => {
			d.platforms = new[] { RuntimePlatform.Android };
			d.neighbours = new[] { neighbour };
			d.neighbourLocalXPositionsToSetOnDestroy = new[] { 1f, 2f };
		});
		// A component listing no platforms also ends up destroyed after the frame. An object named
		// after the type is still found, so these components are removed without their
		// GameObjects.
		DestroyMoreGamesButtonOnPlatforms unlisted = Spawn<DestroyMoreGamesButtonOnPlatforms>(d => d.platforms = new RuntimePlatform[0]);
		EngineLoop.RunFrame();
		Assert.Equal(1, Count("[Warning] Unable to reposition More Games Button's neighbours of type Game Object because the neighbours haven't been set correctly!"));
		Assert.True(mismatched == null);
		Assert.Equal(0f, neighbour.transform.localPosition.x);
		Assert.True(unlisted == null);
		Assert.NotNull(GameObject.Find("DestroyMoreGamesButtonOnPlatforms"));
	}

	[Fact]
	public void NarrowScreensLoseTheObjectWiderOnesOnlyTheComponent()
	{
		Start();
		// At the default screen width the Banner object stays and only this component is gone from
		// it.
		Assert.NotNull(GameObject.Find("Banner"));
		Assert.Null(Get<DestroyOnAwakeOnUnsupportedScreenRatios>("Decor/Banner"));

		// At width 600 the component takes its whole GameObject with it.
		Screen.width = 600;
		Spawn<DestroyOnAwakeOnUnsupportedScreenRatios>(d => { });
		EngineLoop.RunFrame();
		Assert.Null(GameObject.Find("DestroyOnAwakeOnUnsupportedScreenRatios"));
	}
}
