/*
 * Checks the China payment paths: which SDK Start sets up for each ChinaPayMethod, and how
 * ChinaMarketManager.Pay relays the SDK answer to its success and fail events. It also covers the
 * shop screen built from the shop item config, the failure notice, and the Chinese-only follow
 * links. PaymentSdk.answerPaid decides each SDK answer. The tests leave it unpaid until they set
 * it, so the first Pay fails and a later one succeeds.
 */
using AndroidStandIns;
using UnityEngine;
using Xunit;

public class ChinaShopTests : SceneTest
{
	[Theory]
	[InlineData(ChinaPayMethod.egame, "[Log] EgamePayManager set up")]
	[InlineData(ChinaPayMethod.mobile, "[Log] MMSmsIapManager set up")]
	[InlineData(ChinaPayMethod.Unipay, "[Log] LibUniPay set up")]
	[InlineData(ChinaPayMethod.wi360, "[Log] ChinaPaywi360Manager (ChinaPaywi360Manager) OnGetBalance0")]
	public void StartSetsUpTheChosenSdk(ChinaPayMethod payMethod, string setUp)
	{
		Start(payMethod);

		// Each pay method logs its own set-up line exactly once.
		Assert.Equal(1, Count(setUp));
	}

	[Theory]
	[InlineData(ChinaPayMethod.trial, null)]
	[InlineData(ChinaPayMethod.wi360, "[Log] Wi360PayWrapper answers {0} for 100金币 2")]
	[InlineData(ChinaPayMethod.egame, "[Log] EgamePayManager answers {0} for T1 100金币")]
	[InlineData(ChinaPayMethod.mobile, "[Log] MMSmsIapManager answers {0} for T1 100金币")]
	[InlineData(ChinaPayMethod.Unipay, "[Log] LibUniPay answers {0} for T1")]
	public void PayGoesThroughTheChosenSdkAndRelaysItsAnswer(ChinaPayMethod payMethod, string sdkAnswer)
	{
		Start(payMethod);
		ChinaMarketManager market = ChinaMarketManager.instance;
		// The item is built from the first line of the trial shop config.
		ShopItemConfig item = new ShopItemConfig(Resources.Load<TextAsset>("ShopItemConfig_trial").text.Split('\n')[0]);
		int paid = 0, failed = 0;
		market.PurchaseSuccessEvent += (sender, e) => paid++;
		market.PurchaseFailEvent += (sender, e) => failed++;

		// The first Pay is answered unpaid, the second paid, so the success and fail events each
		// fire once.
		market.Pay(item);
		PaymentSdk.answerPaid = true;
		market.Pay(item);

		// Under trial both Pays fail, whatever answerPaid says.
		if (sdkAnswer == null) {
			Assert.Equal(0, paid);
			Assert.Equal(2, failed);
		} else {
			Assert.Equal(1, paid);
			Assert.Equal(1, failed);
			Assert.Equal(1, Count(string.Format(sdkAnswer, "unpaid")));
			Assert.Equal(1, Count(string.Format(sdkAnswer, "paid")));
		}
	}

	[Fact]
	public void TheShopShowsTheConfigItemsAndAFailedPurchaseShowsTheNotice()
	{
		Chinese();
		Start(ChinaPayMethod.egame);

		// Three items come from the config. Item 0 uses the gold icon and is not on sale, item 1
		// is on sale with a special label, and item 2 shows the unlock-all icon instead of gold.
		Assert.Equal(new[] { "00ShopItem", "01ShopItem", "02ShopItem" }, Children("ShopScreen/DraggablePanel/Table"));
		Assert.Equal("100金币", Text("00ShopItem/Name"));
		Assert.Equal("获得100金币", Text("00ShopItem/Description"));
		Assert.Equal("¥2", Text("00ShopItem/Price"));
		Assert.True(At("00ShopItem/GoldIcon").activeSelf);
		Assert.False(At("00ShopItem/OtherIcon").activeSelf);
		Assert.False(At("00ShopItem/OnSale").activeSelf);
		Assert.Equal("多送10%", Text("01ShopItem/Special"));
		Assert.True(At("01ShopItem/OnSale").activeSelf);
		Assert.False(At("02ShopItem/GoldIcon").activeSelf);
		Assert.Equal("UnlockAllIcon", Get<UISprite>("02ShopItem/OtherIcon").spriteName);

		Run("click 00ShopItem");
		// Clicking an item pays through the chosen SDK; its unpaid answer shows the failure
		// notice.
		Assert.Equal(1, Count("[Log] EgamePayManager answers unpaid for TOOL1 100金币"));
		Assert.Equal("购买未能完成，请稍后再试。", Text("NoticePopup/Text"));
		// A second fail answer straight from the SDK leaves the notice up, and OnPurchaseFail is
		// still logged only once.
		ChinaEgamePurchaseManager.instance.OnPurchaseFail("a second answer");
		Assert.True(At("Popups/NoticePopup").activeSelf);
		Assert.Equal(1, Count("[Log] ChinaMarketManager (ChinaMarketManager) OnPurchaseFail"));

		// Once the notice is hidden, a new failed click shows it again.
		ShowNotice.HideNoticeOfThis();
		Run("click 00ShopItem");
		Assert.True(At("Popups/NoticePopup").activeSelf);
	}

	[Fact]
	public void ShopClicksWhileDraggingOrWithMenuInputOffDoNothing()
	{
		Chinese();
		Start();
		// While the panel is being dragged, and then with menu input off, a shop click reaches no
		// SDK and shows no notice.
		Get<UIDraggablePanel>("ShopScreen/DraggablePanel").dragStarted = true;
		Run("click 00ShopItem");
		Get<UIDraggablePanel>("ShopScreen/DraggablePanel").dragStarted = false;
		MenuManager.DisableMenuInput();
		Run("click 00ShopItem");

		Assert.DoesNotContain("OnPurchaseFail", Log);
		Assert.False(At("Popups/NoticePopup").activeSelf);
	}

	[Fact]
	public void ShowMoreGamesShowsOnlyForEgameAndAsksItsSdk()
	{
		Start(ChinaPayMethod.mobile);
		// The more-games button is absent under the mobile method and present under egame, where
		// clicking it asks that SDK.
		Assert.Null(GameObject.Find("ShowMoreGameButton"));

		Restart(ChinaPayMethod.egame);
		Run("click ShowMoreGameButton");
		Assert.Equal(1, Count("[Log] EgamePayManager shows more games"));
	}

	[Fact]
	public void FollowShowsInChineseOnlyStackedWithTheEgameLabelsHiddenUnderOtherPayMethods()
	{
		Start(ChinaPayMethod.egame);
		// Follow links are absent outside Chinese even under egame.
		Assert.Null(GameObject.Find("Follow"));

		Chinese();
		Restart(ChinaPayMethod.egame);
		// In Chinese the Weibo link sits at y -311 with the forum link just below at -322.
		Assert.Equal(-311f, At("Follow/Weibo").transform.localPosition.y);
		Assert.Equal(-322f, At("Follow/EgameForum").transform.localPosition.y);

		Restart(ChinaPayMethod.Unipay);
		// Under Unipay the forum link is hidden.
		Assert.False(At("Follow/EgameForum").activeSelf);
	}
}
