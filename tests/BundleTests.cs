/*
 * Checks promo bundles in the level pack table: a bundle row holding three packs, its delayed
 * reveal and hide time, and how store answers and price updates add or remove it. It also covers
 * purchase and refund handling and the PromoPurchase.IsShowable rule. The scene's bundle_345
 * appears as a clone after pack 1 and holds packs 3 to 5. bundle_456 holds packs 4 to 6 and only
 * shows once bundle_345 is out of the way. Tests force cases by writing store keys such as
 * BUNDLE_HIDE_TIME_ and STOREKIT_PURCHASED_ directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BundleTests : SceneTest
{
	/// <summary>
	/// Name of the clone of bundle_345 as it appears in the table.
	/// </summary>
	const string Bundle = "02Bundle345(Clone)";

	[Fact]
	public void FirstStartShowsTheBundleWithItsPacksAndRevealsItAfterASecond()
	{
		Start();

		Assert.Equal(new[] { "03LevelPack", "04LevelPack", "05LevelPack" }, Children(Bundle + "/Packs"));
		Color[] badges = Get<LevelSequenceColors>("Colors").badgeColors;
		// Connectors take badge colours at indices 2 to 4, the ones belonging to packs 3, 4 and 5.
		Assert.Equal(badges.Skip(2).Take(3), Get<BundleDisplayButton>(Bundle).connectors.Select(c => c.color));
		// On first start the bundle title stays disabled until the reveal, while the packs inside
		// already show their names.
		Assert.False(Get<UILabel>(Bundle + "/Title").enabled);
		Assert.True(Get<UILabel>("03LevelPack/Panel/Name").enabled);
		Assert.Equal(1, Count("[Log] GameMetrics: BundleAppeared (Bundle: bundle_345)"));
		// Showing a bundle stores a hide time that lies in the future.
		Assert.True(PromoBundles.GetQueuedBundleHideTime("bundle_345") > DeviceUtils.SecondsSinceEpoch);
		// bundle_456 shares packs with the shown bundle, so it does not appear.
		Assert.Null(At("Table/03Bundle456(Clone)"));

		// After just over a second the title is enabled and filled in, and the particles and sound
		// each play once.
		Run("wait 1.1");
		Assert.True(Get<UILabel>(Bundle + "/Title").enabled);
		Assert.Equal("Bundle Deal", Text(Bundle + "/Title"));
		Assert.Equal("$1.99", Text(Bundle + "/Price"));
		Assert.Equal(1, Count("[Log] Particles particles play"));
		Assert.Equal(1, Count("[Log] Sound plays its sound"));
	}

	[Fact]
	public void LaterStartsShowTheBundleAtOnceUntilItsHideTime()
	{
		Start();
		// On a restart the bundle shows at once, and BundleAppeared is not sent a second time.
		Restart();
		Assert.True(Get<UILabel>(Bundle + "/Title").enabled);
		Assert.Equal(1, Count("[Log] GameMetrics: BundleAppeared (Bundle: bundle_345)"));

		// A store answer between the scene's Awake and its first frame.
		EngineLoop.Reset();
		// The scene is built without running a frame, then a pack3 answer arrives. The bundle must
		// still be shown once the frame runs.
		MenuScene.Build(ChinaPayMethod.trial);
		StoreKit.GetInstance().TriggerPurchaseProductAttempt("pack3", "", "");
		EngineLoop.RunFrame();
		Assert.True(Get<UILabel>(Bundle + "/Title").enabled);

		// A hide time one second in the past removes the bundle on the next start, and all six
		// packs return to the table in order.
		PersistantStore.SaveLong("BUNDLE_HIDE_TIME_bundle_345", DeviceUtils.SecondsSinceEpoch - 1);
		Restart();
		Assert.Null(At("Table/" + Bundle));
		Assert.Equal(new[] { "01LevelPack", "02LevelPack", "03LevelPack", "04LevelPack", "05LevelPack", "06LevelPack" }, Children("Table"));
	}

	[Fact]
	public void ABundleSharingPacksWithAShownBundleDoesNotShow()
	{
		StoreKit.GetInstance().SetCachedPrice("bundle_456", "$1.49");
		// bundle_456 gets a price and is marked to show, but it shares packs 4 and 5 with
		// bundle_345. Only bundle_345 appears, and the packs it holds leave the table, leaving 1,
		// 2 and 6.
		PromoBundles.MarkNeedToShowBundle("bundle_456");
		Start();
		Assert.Equal(new[] { "01LevelPack", Bundle, "02LevelPack", "06LevelPack" }, Children("Table"));

		// With bundle_345 removed by force, the next start shows bundle_456 holding packs 4, 5 and
		// 6.
		PromoBundles.MarkBundleRemovedWithForce("bundle_345");
		Restart();
		Assert.Equal(new[] { "04LevelPack", "05LevelPack", "06LevelPack" }, Children("03Bundle456(Clone)/Packs"));

		PersistantStore.SaveLong("BUNDLE_HIDE_TIME_bundle_456", DeviceUtils.SecondsSinceEpoch - 1);
		Restart();
		Assert.Null(At("Table/03Bundle456(Clone)"));
	}

	[Fact]
	public void StoreUpdatesCachePricesUpdateLabelsAndRemoveBundlesNoLongerShowable()
	{
		Start();
		// Clicking locked pack 6 brings a store answer carrying the new product. The label, the
		// cached price and the saved currency all take the new values.
		AppStore.AddProduct("bundle_345", "$2.99", "EUR");
		Run("click 06LevelPack");
		Assert.Equal("$2.99", Text(Bundle + "/Price"));
		Assert.Equal("$2.99", StoreKit.GetInstance().GetCachedPrice("bundle_345"));
		Assert.Equal("EUR", PlayerPrefs.GetString("STOREKIT_CURRENCY_bundle_345"));

		// Buying pack 4 makes bundle_345 unshowable, since one of its packs is owned. The row goes
		// and the six packs return.
		AppStore.AnswerPaid(true);
		Run("click 04LevelPack");
		Assert.Null(At("Table/" + Bundle));
		Assert.Equal(new[] { "01LevelPack", "02LevelPack", "03LevelPack", "04LevelPack", "05LevelPack", "06LevelPack" }, Children("Table"));
	}

	[Fact]
	public void AStoreUpdateShowsABundleThatNowNeedsShowing()
	{
		PromoBundles.MarkBundleRemovedWithForce("bundle_345");
		PromoBundles.MarkNeedToShowBundle("bundle_456");
		Start();
		Assert.Null(At("Table/03Bundle456(Clone)"));

		// The store update from clicking pack 3 is enough to show bundle_456, which now has a
		// price, and to send its BundleAppeared event.
		AppStore.AddProduct("bundle_456", "$1.49", "USD");
		Run("click 03LevelPack");
		Assert.Equal(new[] { "04LevelPack", "05LevelPack", "06LevelPack" }, Children("03Bundle456(Clone)/Packs"));
		Assert.Equal(1, Count("[Log] GameMetrics: BundleAppeared (Bundle: bundle_456)"));
	}

	[Fact]
	public void ClickingTheBundleAsksTheStoreWhichAnswersUnpaid()
	{
		Start();
		// With menu input off, the click never reaches the store.
		MenuManager.DisableMenuInput();
		Run("click " + Bundle);
		Assert.DoesNotContain("AppStore answers", Log);

		MenuManager.EnableMenuInput();
		Run("click " + Bundle);
		// The store answers unpaid, so the bundle stays unbought and in the table.
		Assert.Equal(1, Count("[Log] AppStore answers unpaid (cancelled) for bundle_345"));
		Assert.False(StoreKit.GetInstance().HasPurchasedProduct("bundle_345"));
		Assert.NotNull(At("Table/" + Bundle));
	}

	[Fact]
	public void ABundleTheStoreNoLongerSellsIsRemovedByForce()
	{
		// bundle_456 is shown from a cached price alone. The store has no product for it, so
		// clicking it marks it removed by force and rebuilds the table with all six packs.
		PromoBundles.MarkBundleRemovedWithForce("bundle_345");
		PromoBundles.MarkNeedToShowBundle("bundle_456");
		StoreKit.GetInstance().SetCachedPrice("bundle_456", "$1.49");
		Start();
		Assert.Equal("$1.49", Text("03Bundle456(Clone)/Price"));

		Run("click 03Bundle456(Clone)");
		Assert.True(PromoBundles.WasBundleRemovedWithForce("bundle_456"));
		Assert.Equal(new[] { "01LevelPack", "02LevelPack", "03LevelPack", "04LevelPack", "05LevelPack", "06LevelPack" }, Children("Table"));
		Assert.Equal(-392f, At("Table/03LevelPack").transform.localPosition.y);

		// The force removal persists, so the bundle does not return after a restart.
		Restart();
		Assert.Null(At("Table/03Bundle456(Clone)"));
	}

	[Fact]
	public void ARefundedBundleAsksToBuyAgainAndRetriesOnOk()
	{
		Start();
		AppStore.AnswerPaid(true);
		BundleDisplayButton bundle = Get<BundleDisplayButton>("Table/" + Bundle);
		// The first click buys the bundle. It is then marked refunded, and the second click turns
		// menu input off until the alert is handled.
		bundle.SendMessage("OnClick", null);
		AppStore.MarkRefunded("bundle_345");
		bundle.SendMessage("OnClick", null);
		Assert.False(MenuManager.MenuInputEnabled);

		// Within one frame the refund alert is shown and accepted, so the store answers paid a
		// second time. The refund flag clears, input returns and the alert object is gone.
		EngineLoop.RunFrame();
		Assert.Equal(1, Count("[Log] SmartAlert: Purchase Cancelled | This purchase was cancelled or refunded. Would you like to buy it again? | OK | Cancel"));
		Assert.Equal(2, Count("[Log] AppStore answers paid for bundle_345"));
		Assert.False(StoreKit.HasCancelledOrRefundedPurchase("bundle_345"));
		Assert.True(MenuManager.MenuInputEnabled);
		Assert.Null(GameObject.Find("SmartAlert"));
	}

	[Fact]
	public void IsShowableNeedsAnUnboughtSoldOrPricedBundleNotRemovedWithThreeBuyablePacks()
	{
		Start();
		// bundle_345 is showable in the scene as built. bundle_456 only becomes showable once a
		// price is cached for it.
		Assert.True(PromoPurchase.IsShowable("bundle_345"));
		Assert.False(PromoPurchase.IsShowable("bundle_456"));
		StoreKit.GetInstance().SetCachedPrice("bundle_456", "$1.49");
		Assert.True(PromoPurchase.IsShowable("bundle_456"));

		LevelSequenceList list = Get<LevelSequenceList>("LevelSequences");
		// Without pack 6 in the sequence list, bundle_456 no longer has three buyable packs.
		list.levelSequences = list.levelSequences.Where(s => s.productIdentifier != "pack6").ToArray();
		Assert.False(PromoPurchase.IsShowable("bundle_456"));
		PromoBundles.MarkBundleRemovedWithForce("bundle_456");
		Assert.False(PromoPurchase.IsShowable("bundle_456"));

		// Owning the bundle itself, or any one of its packs such as pack3, makes it unshowable.
		PlayerPrefs.SetInt("STOREKIT_PURCHASED_bundle_345", 1);
		Assert.False(PromoPurchase.IsShowable("bundle_345"));
		PlayerPrefs.DeleteKey("STOREKIT_PURCHASED_bundle_345");
		PlayerPrefs.SetInt("STOREKIT_PURCHASED_pack3", 1);
		Assert.False(PromoPurchase.IsShowable("bundle_345"));
	}
}
