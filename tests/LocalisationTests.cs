/*
 * Checks localisation: Strings keys resolving to English or Chinese text, language detection from
 * CultureInfo.CurrentUICulture, and the Chinese-only screens. It also covers title scale and
 * offset per language, the notice and gold popups with their timing, and the success alert after a
 * paid shop purchase. Calling Chinese() switches the language for the rest of a test.
 */
using System.Globalization;
using AndroidStandIns;
using UnityEngine;
using Xunit;

public class LocalisationTests : SceneTest
{
	[Fact]
	public void StringsGiveTheExactKeysTextInTheCurrentLanguage()
	{
		Assert.Equal("Buy this pack to unlock it", (string)Strings.levelLockNew1);
		Assert.Equal("OK", (string)Strings.InfoDialogDismiss);
		Assert.Equal("Bundle Deal", (string)Strings.BundleTitle);
		// A key passed in brace form comes back unchanged, and a key with no English text comes
		// back wrapped the same way.
		Assert.Equal("}Bundle Title{", (string)Strings.LocalisedStringWithKey("}Bundle Title{"));
		Assert.Equal("}Rate My App Heading{", (string)Strings.RateMyAppHeading);

		Chinese();
		Assert.Equal("购买后解锁本关卡包", (string)Strings.levelLockNew1);
		Assert.Equal("确定", (string)Strings.InfoDialogDismiss);
		// ToString gives the same text as the string cast.
		Assert.Equal("完成上一个关卡包即可解锁", Strings.levelLockNew2.ToString());
	}

	[Fact]
	public void LanguageFollowsTheSystemLanguageCode()
	{
		// English is the default. zh-TW maps to Chinese, while French and the invariant culture
		// give Unknown.
		Assert.Equal(SystemLanguage.English, Localisation.GetLanguage());
		CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
		Assert.Equal(SystemLanguage.Chinese, Localisation.GetLanguage());
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Assert.Equal(SystemLanguage.Unknown, Localisation.GetLanguage());
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Assert.Equal(SystemLanguage.Unknown, Localisation.GetLanguage());
	}

	[Fact]
	public void ChineseOnlyPartsShowOrHideByLanguage()
	{
		Start();
		// Outside Chinese the shop is hidden and the restore button shown; in Chinese it is the
		// other way round.
		Assert.False(At("UI Root/ShopScreen").activeSelf);
		Assert.True(At("UI Root/BottomBar/RestoreButton").activeSelf);

		Chinese();
		Restart();
		Assert.True(At("UI Root/ShopScreen").activeSelf);
		Assert.False(At("UI Root/BottomBar/RestoreButton").activeSelf);
	}

	[Fact]
	public void TitleTakesItsLanguagesScaleAndOffsetAFrameAfterStart()
	{
		Chinese();
		Start();
		// Chinese gives a title scale of 1.5 at y 410, while French gives 0.8 at y 390.
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), At("LevelPacksScreen/Title").transform.localScale);
		Assert.Equal(new Vector3(0f, 410f, 0f), At("LevelPacksScreen/Title").transform.localPosition);

		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Restart();
		Assert.Equal(new Vector3(0.8f, 0.8f, 1f), At("LevelPacksScreen/Title").transform.localScale);
		Assert.Equal(new Vector3(0f, 390f, 0f), At("LevelPacksScreen/Title").transform.localPosition);
	}

	[Fact]
	public void NoticeShowsTheChosenButtonTogglesAndHidesItselfOrOnClick()
	{
		Chinese();
		Start();
		// Passing 1 shows the close button instead of the OK button.
		ShowNotice.ShowNoticeOfInfo("hello", 1);
		Assert.Equal("hello", Text("NoticePopup/Text"));
		Assert.False(At("NoticePopup/OkButton").activeSelf);
		Assert.True(At("NoticePopup/CloseButton").activeSelf);

		// Calling again while the notice is up hides it.
		ShowNotice.ShowNoticeOfInfo("again");
		Assert.False(At("Popups/NoticePopup").activeSelf);
		ShowNotice.ShowNoticeOfInfo("again");
		// A shown notice is still up after 4.9 seconds and gone by 5.1.
		Run("wait 4.9");
		Assert.True(At("Popups/NoticePopup").activeSelf);
		Run("wait 0.2");
		Assert.False(At("Popups/NoticePopup").activeSelf);

		ShowNotice.ShowNoticeOfInfo("hello");
		// Clicking OK hides the notice at once.
		Run("click OkButton");
		Assert.False(At("Popups/NoticePopup").activeSelf);
	}

	[Fact]
	public void AddingGoldSavesItAndShowsTheAmountUntilHideTime()
	{
		Chinese();
		Start();
		// Each call adds 10 gold, so two calls save 20, while the label shows only the single
		// amount.
		ShowAddGoodOfPassLevel.ShowAddGoldOfAmount();
		ShowAddGoodOfPassLevel.ShowAddGoldOfAmount();

		Assert.Equal(20, PersistantStore.GetInt("USER_GOLD"));
		Assert.Equal("+ 10", Text("AddGoldPopup/Text"));
		// The gold popup is hidden by 1.6 seconds.
		Run("wait 1.6");
		Assert.False(At("Popups/AddGoldPopup").activeSelf);
	}

	[Fact]
	public void APaidShopPurchaseShowsTheSuccessAlertThenRemovesIt()
	{
		Chinese();
		Start(ChinaPayMethod.egame);
		PaymentSdk.answerPaid = true;
		Run("click 00ShopItem");
		// The alert object appears at once, but its text is only logged after half a second.
		Assert.NotNull(GameObject.Find("SmartAlert"));
		Assert.DoesNotContain("SmartAlert:", Log);

		Run("wait 0.5");
		Assert.Equal(1, Count("[Log] SmartAlert: 购买成功 | 感谢购买！物品已到账。 | 确认 | "));
		// By 1.1 seconds the alert is gone, and no failure notice was shown.
		Run("wait 0.6");
		Assert.Null(GameObject.Find("SmartAlert"));
		Assert.False(At("Popups/NoticePopup").activeSelf);
	}
}
