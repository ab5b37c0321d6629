/*
 * Checks the level pack table and the level select screen. Saved COMPLETED_LEVELS_ counts and
 * store state decide each pack's look: tick, level icons, padlock, badge colour and price. Also
 * covered are the icon grid layout, the unlock rule, what a click does in each state, the purchase
 * coroutine, and the Chinese-only frozen locks and overlays. Packs here hold eight levels, so a
 * count of 8 marks a pack complete. Packs 3 to 5 sit inside the default bundle and leave the table
 * while it shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPacksTests : SceneTest
{
	[Fact]
	public void PacksShowTheirStateFromSavedProgress()
	{
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack1", 8);
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack2", 4);
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack6", 8);
		// Pack 1 is complete, pack 2 is half done, and pack 6 has 8 completed but is not bought.
		Start();

		Assert.Equal(new[] { "01LevelPack", "02Bundle345(Clone)", "02LevelPack", "06LevelPack" }, Children("Table"));
		Assert.Equal("First Steps", Text("01LevelPack/Panel/Name"));
		// Pack 1 has no difficulty label.
		Assert.Null(At("01LevelPack/Panel/Difficulty"));
		Assert.True(Get<UISprite>("01LevelPack/Panel/Tick(Clone)").enabled);
		// Only enabled sprites count. Pack 2 with 4 of 8 done shows four complete and four
		// incomplete icons, and no tick.
		UISprite[] icons = At("02LevelPack/Panel/LevelIcons(Clone)").GetComponentsInChildren<UISprite>().Where(s => s.enabled).ToArray();
		Assert.Equal(4, icons.Count(s => s.spriteName == "LevelComplete"));
		Assert.Equal(4, icons.Count(s => s.spriteName == "LevelIncomplete"));
		Assert.Null(At("02LevelPack/Panel/Tick(Clone)"));
		Assert.Equal(string.Empty, Text("02LevelPack/Panel/Description"));
		// A bought pack's badge uses the badge colour at its own index, here 1 for pack 2.
		Assert.Equal(Get<LevelSequenceColors>("Colors").badgeColors[1], Get<UISprite>("02LevelPack/Panel/PurchasedBadge(Clone)").color);

		// Pack 6 shows as locked even with all 8 levels saved as completed. It has a padlock in
		// badge colour 5, a difficulty label and a price, and no tick or icons. The shown price is
		// also cached.
		Assert.Equal("Buy this pack to unlock it", Text("06LevelPack/Panel/Description"));
		Assert.Equal("HARD", Text("06LevelPack/Panel/Difficulty"));
		Assert.Equal(Get<LevelSequenceColors>("Colors").badgeColors[5], Get<UISprite>("06LevelPack/Panel/Padlock(Clone)").color);
		Assert.Null(At("06LevelPack/Panel/Tick(Clone)"));
		Assert.Null(At("06LevelPack/Panel/LevelIcons(Clone)"));
		Assert.Equal(string.Empty, Text("02LevelPack/Panel/Price"));
		Assert.Equal("$0.99", Text("06LevelPack/Panel/Price"));
		Assert.Equal("$0.99", PlayerPrefs.GetString("STOREKIT_PRICE_pack6"));

		// After the store is reset, syncing the button again empties its price label.
		AppStore.Reset();
		Get<MenuButtonLevelPack>("06LevelPack").Sync();
		Assert.Equal(string.Empty, Text("06LevelPack/Panel/Price"));
		Run("show");
	}

	[Fact]
	public void FreePackAfterAnIncompletePackShowsTheSecondLock()
	{
		Start();

		// With no progress, pack 2 shows the second lock in its badge colour and no level icons.
		Assert.Equal("Complete the previous pack to unlock", Text("02LevelPack/Panel/Description"));
		Assert.True(At("02LevelPack/Panel/PurchasedButLocked").activeSelf);
		Assert.Equal(Get<LevelSequenceColors>("Colors").badgeColors[1], Get<UISprite>("02LevelPack/Panel/PurchasedButLocked").color);
		Assert.Null(At("02LevelPack/Panel/LevelIcons(Clone)"));
	}

	[Fact]
	public void IconGridIsCentredByItsRowsAndColumns()
	{
		Start();
		LevelSequence pack = Get<LevelSequence>("Pack1");

		// With 13 levels the grid sits at (-37.5, -1.5, -20) and the thirteenth icon at (2.5,
		// -2.5, 0). With 3 levels it moves to (-22.5, -16.5, -20). Running a frame lets Unity
		// finish any deferred Destroy before the path lookup.
		pack.boardData = new string[13];
		Get<MenuButtonLevelPack>("01LevelPack").Sync();
		EngineLoop.RunFrame();
		Transform grid = At("01LevelPack/Panel/LevelIcons(Clone)").transform;
		Assert.Equal(new Vector3(-37.5f, -1.5f, -20f), grid.localPosition);
		Assert.Equal(13, grid.childCount);
		Assert.Equal(new Vector3(2.5f, -2.5f, 0f), grid.GetChild(12).localPosition);

		pack.boardData = new string[3];
		Get<MenuButtonLevelPack>("01LevelPack").Sync();
		EngineLoop.RunFrame();
		Assert.Equal(new Vector3(-22.5f, -16.5f, -20f), At("01LevelPack/Panel/LevelIcons(Clone)").transform.localPosition);
	}

	[Fact]
	public void UnlockedAndPassedNeedsAFreeOrBoughtPackAndACompletedPreviousPack()
	{
		Start();
		LevelSequence first = Get<LevelSequence>("Pack1"), second = Get<LevelSequence>("Pack2"), third = Get<LevelSequence>("Pack3");

		// Pack 1 always passes. Pack 2 passes only once pack 1 is complete.
		Assert.True(first.HasUnlockAndPassedPreviousPack());
		Assert.False(second.HasUnlockAndPassedPreviousPack());
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack1", 8);
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack2", 8);
		Assert.True(second.HasUnlockAndPassedPreviousPack());
		// Pack 3 also needs buying, even with packs 1 and 2 complete.
		Assert.False(third.HasUnlockAndPassedPreviousPack());

		AppStore.AnswerPaid(true);
		Run("click 03LevelPack");
		Assert.True(third.HasUnlockAndPassedPreviousPack());
		// Dropping pack 2 to 7 of 8 keeps pack 3 unlocked but no longer passed.
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack2", 7);
		Assert.True(third.HasUnlockedPack());
		Assert.False(third.HasUnlockAndPassedPreviousPack());
	}

	[Fact]
	public void OpeningAnUnlockedPackShowsItsLevelSelectScreen()
	{
		Start();
		Assert.True(Get<Collider>("MuteButton").enabled);
		int changes = 0;
		System.Action changed = () => changes++;
		MenuManager.screenChanged += changed;

		// Opening pack 1 fires screenChanged exactly once. It sets the current screen and
		// sequence, swaps the two screens, logs Opened Pack 1 and turns off the mute button's
		// collider.
		Run("click 01LevelPack");
		MenuManager.screenChanged -= changed;

		Assert.Equal(MenuManager.Screens.LevelSelect, MenuManager.CurrentScreen);
		Assert.Same(Get<LevelSequence>("Pack1"), MenuManager.CurrentLevelSequence);
		Assert.Equal(1, changes);
		Assert.Null(GameObject.Find("LevelPacksScreen"));
		Assert.NotNull(GameObject.Find("LevelSelectScreen"));
		Assert.Equal(1, Count("[Log] GameMetrics: Opened Pack 1"));
		Assert.False(Get<Collider>("MuteButton").enabled);
	}

	[Fact]
	public void ClickingALockedPackAsksTheStoreAndSyncsWhenItAnswersUnpaid()
	{
		Start();
		TakeLog();

		// A locked pack asks the store. On an unpaid answer the button syncs once, keeps its
		// padlock, and the screen stays on the pack list.
		Run("click 03LevelPack");

		Assert.Equal(1, Count("[Log] AppStore answers unpaid (cancelled) for pack3"));
		Assert.Equal(1, Count("[Log] Sync"));
		Assert.NotNull(At("03LevelPack/Panel/Padlock(Clone)"));
		Assert.Equal(MenuManager.Screens.LevelPacks, MenuManager.CurrentScreen);
	}

	[Fact]
	public void ClickingABoughtPackWithAnIncompletePreviousPackShowsTheIncompletePopupInChinese()
	{
		Start();
		// Outside Chinese, clicking a bought pack whose previous pack is unfinished shows no
		// popup.
		Run("click 02LevelPack");
		Assert.Null(GameObject.Find("IncompletePopup"));

		Chinese();
		Restart();
		Run("click 02LevelPack");
		Assert.Equal("请先完成上一个关卡包。", Text("IncompletePopup/Text"));
		Assert.Equal(MenuManager.Screens.LevelPacks, MenuManager.CurrentScreen);
	}

	[Fact]
	public void ClicksWhileDraggingOrWithMenuInputOffDoNothing()
	{
		Start();
		// Clicks while dragging, or with menu input off, neither open a pack nor reach the store.
		Get<UIDraggablePanel>("DraggablePanel").dragStarted = true;
		Run("click 01LevelPack", "click 03LevelPack");
		Get<UIDraggablePanel>("DraggablePanel").dragStarted = false;
		MenuManager.DisableMenuInput();
		Run("click 01LevelPack", "click 03LevelPack");

		Assert.Equal(MenuManager.Screens.LevelPacks, MenuManager.CurrentScreen);
		Assert.DoesNotContain("AppStore answers", Log);
	}

	[Fact]
	public void AttemptPurchasePackBuysOnlyLockedPacksAndSyncsUnlessCancelled()
	{
		Start();
		int popups = 0;
		System.Action popup = () => popups++;
		LevelPackIncompletePopup.ShowPackIncompletePopup += popup;
		MenuButtonLevelPack button = Get<MenuButtonLevelPack>("03LevelPack");
		LevelSequence pack = Get<LevelSequence>("Pack3");
		TakeLog();

		// No frame runs between each StartCoroutine and the assertions, so each attempt must reach
		// its outcome before returning.
		button.StartCoroutine(Get<LevelSequence>("Pack1").AttemptPurchasePack(Get<MenuButtonLevelPack>("01LevelPack")));
		button.StartCoroutine(Get<LevelSequence>("Pack2").AttemptPurchasePack(Get<MenuButtonLevelPack>("02LevelPack")));
		LevelPackIncompletePopup.ShowPackIncompletePopup -= popup;
		// Pack 1 asks nothing. Pack 2, whose previous pack is unfinished, raises the incomplete
		// popup once.
		Assert.Equal(1, popups);
		// When payments are not allowed, the attempt logs nothing at all.
		AppStore.canMakePayments = false;
		button.StartCoroutine(pack.AttemptPurchasePack(button));
		Assert.Equal(string.Empty, TakeLog());

		AppStore.canMakePayments = true;
		System.Action cancel = () => pack.CancelPurchase();
		// Cancelling on the store update yields the cancelled answer and skips the sync.
		StoreKit.storeKitUpdated += cancel;
		button.StartCoroutine(pack.AttemptPurchasePack(button));
		StoreKit.storeKitUpdated -= cancel;
		Assert.Equal(1, Count("[Log] AppStore answers unpaid (cancelled) for pack3"));
		Assert.Equal(0, Count("[Log] Sync"));

		// After a store reset, the attempt asks the store nothing and still syncs once.
		AppStore.Reset();
		TakeLog();
		button.StartCoroutine(pack.AttemptPurchasePack(button));
		Assert.DoesNotContain("AppStore answers", Log);
		Assert.Equal(1, Count("[Log] Sync"));
	}

	[Fact]
	public void FrozenLocksThawOnUnlockedPacksInChinese()
	{
		Chinese();
		Start();
		// In Chinese, pack 1 loses its fade overlay and starts with the frozen lock showing.
		Assert.Null(Get<OnClickFadeOverlay>("01LevelPack"));
		Assert.True(At("01LevelPack/Panel/FrozenLock").activeSelf);

		// After just over a second the lock thaws on unlocked pack 1, while locked pack 3 keeps it
		// until bought.
		Run("wait 1.1");
		Assert.False(At("01LevelPack/Panel/FrozenLock").activeSelf);
		Assert.True(At("03LevelPack/Panel/FrozenLock").activeSelf);

		AppStore.AnswerPaid(true);
		Run("click 03LevelPack", "wait 1.1");
		Assert.False(At("03LevelPack/Panel/FrozenLock").activeSelf);
	}

	[Fact]
	public void FrozenLockRemovesItselfInOtherLanguages()
	{
		Start();

		// In other languages the frozen lock component removes itself, the fade overlay stays and
		// the lock is hidden.
		Assert.Null(Get<UpdateLevelPackFrozenLock>("01LevelPack"));
		Assert.NotNull(Get<OnClickFadeOverlay>("01LevelPack"));
		Assert.False(At("01LevelPack/Panel/FrozenLock").activeSelf);
	}

	[Fact]
	public void LevelSelectOverlaysShowOnLockedLevelsInChineseOnly()
	{
		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack1", 2);
		Start();
		Run("click 01LevelPack");
		// Outside Chinese no level shows an overlay.
		Assert.DoesNotContain(true, Overlays());

		Chinese();
		Restart();
		Run("click 01LevelPack");
		// With 2 levels done, levels 1 to 3 are open and levels 4 to 8 are overlaid.
		Assert.Equal(new[] { false, false, false, true, true, true, true, true }, Overlays());

		PlayerPrefs.SetInt("COMPLETED_LEVELS_pack1", 5);
		// After 5 levels are done and a store answer arrives, levels 1 to 6 open, leaving 7 and 8
		// overlaid.
		StoreKit.GetInstance().TriggerPurchaseProductAttempt("pack4", "Pack4", "StoreAnswered");
		Assert.Equal(new[] { false, false, false, false, false, false, true, true }, Overlays());

		// A button whose overlay was not given it finds it on its object.
		UpdateLevelSelectFrozenOverlay unwired = Spawn<UpdateLevelSelectFrozenOverlay>(o => o.overlayGO = new GameObject("Overlay"));
		// A short wait gives the spawned button time to update the overlay it found.
		Run("wait 0.04");
		Assert.False(unwired.overlayGO.activeSelf);
	}

	static bool[] Overlays()
	{
		// Reads Level01 to Level08; the "Level0" prefix only holds for single-digit indices.
		return Enumerable.Range(1, 8).Select(i => At("Level0" + i + "/FrozenOverlay").activeSelf).ToArray();
	}
}
