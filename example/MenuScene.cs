/*
 * Builds the menu's whole object tree in code. A root is deactivated first, every manager, screen,
 * popup and decoration is created beneath it with its component fields wired to each other and to
 * prefab objects, and only the final SetActive(true) wakes it. Inactive objects don't run Awake,
 * so components such as LevelPacksScreen, whose Awake reads
 * ObjectCache.Instance.menuLevelSequences and its prefab fields, see every value set before they
 * start. Small helpers create a named child under a parent and return the component added to it,
 * optionally setting label text, sprite name and local position. Separate builders assemble the
 * prefabs that screens clone.
 */
using System;
using System.Linq;
using SmoothMoves;
using UnityEngine;

/// <summary>
/// Unity's part: the one menu scene as its scene file would hold it - objects, components,
/// inspector values and prefabs - built in code under an inactive root, then woken whole, as a
/// scene is once it has loaded.
/// </summary>
public static class MenuScene
{
	public static void Build(ChinaPayMethod payMethod)
	{
		GameObject root = new GameObject("UI Root");
		// Deactivated before anything is added, so no component below wakes until the closing
		// SetActive(true), when all references are in place.
		root.SetActive(false);
		// This atlas reaches every level pack button through LevelPackPrefab as its
		// atlasWithIncompleteSprite.
		UIAtlas atlas = EngineLoop.NewPrefab("MenuAtlas").AddComponent<UIAtlas>();

		GameObject managers = Child(root, "Managers");
		LevelSequenceList sequences = Add<LevelSequenceList>(managers, "LevelSequences");
		// Array order is pack order. LevelSequence.HasUnlockAndPassedPreviousPack takes the entry
		// before a pack as its prerequisite, so reordering changes which pack must be completed
		// first. Packs 1 and 2 are free; 3 to 6 are paid and hard, matching the pack3 to pack6
		// products MenuStart.Start registers.
		sequences.levelSequences = new[] {
			Pack(sequences, 1, "First Steps", true, false),
			Pack(sequences, 2, "Second Wind", true, false),
			Pack(sequences, 3, "Tricky Turns", false, true),
			Pack(sequences, 4, "Twisted Paths", false, true),
			Pack(sequences, 5, "Mastermind", false, true),
			Pack(sequences, 6, "Grand Finale", false, true),
		};
		// LevelPacksScreen and LevelSequence read this list through
		// ObjectCache.Instance.menuLevelSequences, so it must be assigned before the root wakes.
		Add<ObjectCache>(managers, "ObjectCache").menuLevelSequences = sequences;
		ChinaMarketManager market = Add<ChinaMarketManager>(managers, "ChinaMarketManager");
		market.payMethod = payMethod;
		// One TextAsset per ChinaPayMethod name, in declaration order, so the array index equals
		// the enum value: egame, the third member, loads ShopItemConfig_egame at index 2.
		market.shopItemConfigTxt = Enum.GetNames(typeof(ChinaPayMethod)).Select(m => Resources.Load<TextAsset>("ShopItemConfig_" + m)).ToArray();
		// The SDKs answer by these objects' names.
		Add<ChinaPaywi360Manager>(managers, "ChinaPaywi360Manager");
		Add<ChinaEgamePurchaseManager>(managers, "ChinaEgamePurchaseManager");
		Add<ChinaMobilePurchaseManager>(managers, "ChinaMobilePurchaseManager");
		Add<ChinaUnipayManager>(managers, "ChinaUnipayManager");
		Add<TerminateWithBackButton>(managers, "BackButton").showConfirmDialog = true;
		Add<DebugLogger>(managers, "DebugLogger").loggerEnabled = true;
		Add<FontReferences>(managers, "Fonts").fontReferences = new[] { EngineLoop.NewPrefab("MenuFont").AddComponent<UIFont>() };
		HandyHint hint = Add<HandyHint>(managers, "HandyHint");
		// The hint hand is a child sprite of the HandyHint object itself, and InteruptHandHint and
		// CheckToRetriggerHandHint toggle its active flag.
		hint.hintHand = Sprite(hint.gameObject, "HintHand", "HintHand").gameObject;
		MenuManager menuManager = Add<MenuManager>(managers, "MenuManager");

		GameObject packsScreen = Child(root, "LevelPacksScreen");
		UILabel title = Label(packsScreen, "Title", Strings.LevelPacksTitle, 0f, 400f);
		LanguageSpecificLabelTransform titleTransform = title.gameObject.AddComponent<LanguageSpecificLabelTransform>();
		// Languages, scale and pos are paired by index. Chinese gets 1.5x scale raised 10 units
		// and English the identity; any other language falls back to unknownScale 0.8 and
		// unknownPos 10 units down.
		titleTransform.languages = new[] { SystemLanguage.Chinese, SystemLanguage.English };
		titleTransform.scale = new[] { new Vector3(1.5f, 1.5f, 1f), Vector3.one };
		titleTransform.pos = new[] { new Vector3(0f, 10f, 0f), Vector3.zero };
		titleTransform.unknownScale = new Vector3(0.8f, 0.8f, 1f);
		titleTransform.unknownPos = new Vector3(0f, -10f, 0f);
		GameObject packsPanel = Child(packsScreen, "DraggablePanel");
		packsPanel.AddComponent<UIDraggablePanel>();
		LevelSequenceColors colors = Add<LevelSequenceColors>(packsScreen, "Colors");
		// Six badge colours, one per pack. LevelSequenceColors picks index (packNumber - 1) %
		// length, so a seventh pack would reuse the first colour.
		colors.badgeColors = new[] { new Color(0.2f, 0.6f, 1f), new Color(0.3f, 0.8f, 0.3f), new Color(1f, 0.6f, 0.1f), new Color(0.8f, 0.2f, 0.6f), new Color(0.9f, 0.2f, 0.2f), new Color(0.5f, 0.4f, 0.9f) };
		// Each font colour halves the matching badge colour's RGB, e.g. (0.2, 0.6, 1) becomes
		// (0.1, 0.3, 0.5).
		colors.fontColors = colors.badgeColors.Select(c => new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f)).ToArray();
		// LevelPacksScreen clones menuButtonPrefab into table once per level sequence in its
		// Awake, using the overlay and tick prefabs and the offsets assigned below.
		LevelPacksScreen screen = packsScreen.AddComponent<LevelPacksScreen>();
		screen.table = Add<UITable>(packsPanel, "Table");
		screen.menuButtonPrefab = LevelPackPrefab(atlas);
		screen.sequenceColors = colors;
		screen.unpurchasedOverlayPrefab = SpritePrefab("Padlock");
		screen.unpurchasedOverlayPosition = new Vector3(0f, -50f, -1f);
		screen.purchasedOverlayPrefab = SpritePrefab("PurchasedBadge");
		screen.purchasedOverlayPosition = new Vector3(0f, 60f, -1f);
		screen.tickPrefab = SpritePrefab("Tick");
		screen.tickPosition = new Vector3(120f, 60f, -2f);
		// Two bundle prefabs. The second names pack3 as its trigger pack while the first leaves it
		// empty. MenuStart.Start registers only bundle_345 as a store product.
		packsScreen.AddComponent<BundleDisplaySystem>().bundleDisplayButtonPrefabs = new[] {
			BundlePrefab("Bundle345", "bundle_345", string.Empty),
			BundlePrefab("Bundle456", "bundle_456", "pack3"),
		};

		GameObject selectScreen = Child(root, "LevelSelectScreen");
		// Eight buttons, matching the eight boardData entries each Pack gets. Names run Level01 to
		// Level08 while levelIndex runs 0 to 7, so with two levels completed
		// LevelSelectButton.IsLevelLocked leaves Level03 open and locks Level04 onward.
		for (int i = 0; i < 8; i++) {
			UISprite levelButton = Sprite(selectScreen, "Level" + (i + 1).ToString("00"), "LevelButton");
			Label(levelButton.gameObject, "Number", (i + 1).ToString(), 0f, 0f);
			LevelSelectButton select = levelButton.gameObject.AddComponent<LevelSelectButton>();
			select.levelIndex = i;
			UpdateLevelSelectFrozenOverlay overlay = levelButton.gameObject.AddComponent<UpdateLevelSelectFrozenOverlay>();
			overlay.lsb = select;
			overlay.overlayGO = Sprite(levelButton.gameObject, "FrozenOverlay", "FrozenOverlay").gameObject;
			overlay.overlayGO.AddComponent<OnlyShowIfChinese>();
		}
		// Set inactive after its children are built, so it stays hidden when the root activates.
		// MenuManager receives both screens as references.
		selectScreen.SetActive(false);
		menuManager.levelPacksScreen = packsScreen;
		menuManager.levelSelectScreen = selectScreen;

		GameObject shop = Child(root, "ShopScreen");
		Label(shop, "Title", Strings.ShopPacksTitle, 0f, 300f);
		GameObject shopPanel = Child(shop, "DraggablePanel");
		shopPanel.AddComponent<UIDraggablePanel>();
		ShopScreen shopScreen = shop.AddComponent<ShopScreen>();
		shopScreen.table = Add<UITable>(shopPanel, "Table");
		// Each shop row gets a fixed 120-unit cell height.
		shopScreen.table.cellHeight = 120f;
		shopScreen.shopItemPrefab = ShopItemPrefab();
		shop.AddComponent<OnlyShowIfChinese>();

		GameObject follow = Child(root, "Follow");
		UILabel followTitle = Label(follow, "FollowTitle", "关注我们", 0f, -300f);
		// The follow texts form a chain in which each PutLabelAfterLabel names the label above it,
		// title first. FollowManager holds the same top-to-bottom order.
		PutLabelAfterLabel weibo = Label(follow, "Weibo", "微博：@puzzlemenus", 0f, 0f).gameObject.AddComponent<PutLabelAfterLabel>();
		weibo.previousLabel = followTitle;
		PutLabelAfterLabel forum = Label(follow, "EgameForum", "爱游戏论坛\n每周新关卡", 0f, 0f).gameObject.AddComponent<PutLabelAfterLabel>();
		forum.previousLabel = weibo.GetComponent<UILabel>();
		FollowManager followManager = follow.AddComponent<FollowManager>();
		followManager.firstLabel = followTitle;
		followManager.labelsTopToBottom = new[] { weibo, forum };
		// Only the last label of the chain is listed in needHideLabelsInNotEgame.
		followManager.needHideLabelsInNotEgame = new[] { forum };
		follow.AddComponent<OnlyShowIfChinese>();

		GameObject hintsPopup = Child(root, "HintsPopup");
		Label(hintsPopup, "Text", "Tap a pack to see its levels.", 0f, 0f);
		// The popup is hidden through a StartHidden object on the root rather than being
		// deactivated here. The hints button's RevealPopup points at the same container.
		Add<StartHidden>(root, "HintsStartHidden").target = hintsPopup;
		GameObject bar = Child(root, "BottomBar");
		UISprite mute = Sprite(bar, "MuteButton", "MuteButton", -200f, -440f);
		EnableMuteButtonOnScreenChange muteSwitch = bar.AddComponent<EnableMuteButtonOnScreenChange>();
		// The mute collider starts disabled. EnableMuteButtonOnScreenChange holds it, with the
		// level packs screen as the only screen listed for enabling.
		muteSwitch.muteButtonCollider = mute.gameObject.AddComponent<Collider>();
		muteSwitch.muteButtonCollider.enabled = false;
		muteSwitch.screensToEnableOn = new[] { MenuManager.Screens.LevelPacks };
		UISprite moreGames = Sprite(bar, "MoreGamesButton", "MoreGames", 0f, -440f);
		UISprite hints = Sprite(bar, "HintsButton", "Hints", 200f, -440f);
		hints.gameObject.AddComponent<RevealPopup>().popupContainer = hintsPopup;
		// Android and WP8 players are listed. Mute and hints are paired by index with x positions
		// -100 and 100 in place of their -200 and 200. MenuStart.Start sets the platform to
		// Android, which is in the list.
		DestroyMoreGamesButtonOnPlatforms moreGamesPlatforms = moreGames.gameObject.AddComponent<DestroyMoreGamesButtonOnPlatforms>();
		moreGamesPlatforms.platforms = new[] { RuntimePlatform.Android, RuntimePlatform.WP8Player };
		moreGamesPlatforms.neighbours = new[] { mute.gameObject, hints.gameObject };
		moreGamesPlatforms.neighbourLocalXPositionsToSetOnDestroy = new[] { -100f, 100f };
		// This button and the restore label both sit one row above the bar, at y -380.
		Sprite(bar, "ShowMoreGameButton", "MoreGamesChina", 0f, -380f).gameObject.AddComponent<ChinaMarketShowMoreGame>();
		Label(bar, "RestoreButton", Strings.RestorePurchases, 0f, -380f).gameObject.AddComponent<OnlyHideIfChinese>();

		GameObject popups = Child(root, "Popups");
		GameObject incomplete = Child(popups, "IncompletePopup");
		Label(incomplete, "Text", Strings.LevelPackCompletePreviousMessage, 0f, 0f);
		// Each popup object is deactivated once built, while its controller lives on a separate,
		// active sibling that keeps the reference.
		incomplete.SetActive(false);
		Add<LevelPackIncompletePopup>(popups, "IncompleteController").incompletePopup = incomplete;
		GameObject notice = Child(popups, "NoticePopup");
		ShowNotice showNotice = Add<ShowNotice>(popups, "NoticeController");
		showNotice.noticePopup = notice;
		showNotice.noticeLabel = Label(notice, "Text", string.Empty, 0f, 40f);
		// Both buttons route their click to the notice controller's HideNoticeOfThis through
		// UIButtonMessage.
		showNotice.btnObject = new[] { Sprite(notice, "OkButton", "OkButton").gameObject, Sprite(notice, "CloseButton", "CloseButton").gameObject };
		foreach (GameObject button in showNotice.btnObject) {
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = showNotice.gameObject;
			message.functionName = "HideNoticeOfThis";
		}
		notice.SetActive(false);
		GameObject addGold = Child(popups, "AddGoldPopup");
		ShowAddGoodOfPassLevel showAddGold = Add<ShowAddGoodOfPassLevel>(popups, "AddGoldController");
		showAddGold.noticePopup = addGold;
		showAddGold.noticeLabel = Label(addGold, "Text", string.Empty, 0f, 0f);
		showAddGold.hideTime = 1.5f;
		addGold.SetActive(false);
		Add<ShowBuyItemSuccess>(popups, "BuySuccessController");

		GameObject decor = Child(root, "Decor");
		Sprite(decor, "Banner", "Banner").gameObject.AddComponent<DestroyOnAwakeOnUnsupportedScreenRatios>();
		Sprite(decor, "Flash", "Flash").gameObject.AddComponent<DestroyAfterTime>().time = 2f;
		GameObject snow = Child(decor, "Snow");
		snow.AddComponent<ParticleSystem>();
		snow.AddComponent<KillParticlesAfterTime>().killAfterSeconds = 5f;
		HoverSpriteAnim balloon = Sprite(decor, "Balloon", "Balloon", 150f, 250f).gameObject.AddComponent<HoverSpriteAnim>();
		balloon.minPos = new Vector3(150f, 250f, 0f);
		balloon.maxPos = new Vector3(150f, 300f, 0f);
		// The balloon is placed at minPos and given maxPos as its first target, 50 units above
		// where it starts.
		balloon.targetPos = balloon.maxPos;
		GameObject mascot = Child(decor, "Mascot");
		// The mascot's BoneAnimation is added inline on the same object and paired with the Wave
		// clip.
		mascot.AddComponent<ClickToPlay>().playAnimations = new[] {
			new ClickToPlay.PlayAnim { boneAnimation = mascot.AddComponent<BoneAnimation>(), animToPlay = "Wave" },
		};
		GameObject glow = Child(decor, "Glow");
		// The Pulse clip, two units long, is added first; ScriptPropertyAnimation names it through
		// animationName.
		glow.AddComponent<Animation>().AddClip("Pulse", 2f);
		Sprite(glow, "GlowSprite", "Glow");
		ScriptPropertyAnimation glowAnimation = glow.AddComponent<ScriptPropertyAnimation>();
		glowAnimation.animationName = "Pulse";
		// The curve rises from 0 to 1 at its midpoint and falls back to 0. It drives the colour
		// alpha of the child named in the last argument, here GlowSprite.
		AnimationCurve pulse = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
		glowAnimation.AddPropertyAnimation(typeof(UISprite), pulse, "mColor.a", "GlowSprite");
		glowAnimation.AddPropertyAnimation(typeof(UISprite), pulse, "mColor.a", "NoSuchChild");
		UISprite completedMark = Sprite(decor, "CompletedMark", "CompletedMark");
		completedMark.gameObject.AddComponent<HideIfCurrentLevelCompleted>().sprite = completedMark;

		// Activating the root wakes every object whose own active flag is still set. The level
		// select screen and the popups deactivated above stay asleep.
		root.SetActive(true);
	}

	/// <summary>
	/// Creates a pack as a child of the list's object and derives its identifiers from the number.
	/// Pack 3 gets productIdentifier pack3, backing Pack3Silhouette and eight boardData entries,
	/// pack3_level1 to pack3_level8. LevelSequence saves completion under a key built from
	/// productIdentifier, so changing this derivation detaches existing saved progress.
	/// </summary>
	static LevelSequence Pack(LevelSequenceList list, int number, string name, bool isFree, bool isHard)
	{
		LevelSequence pack = Add<LevelSequence>(list.gameObject, "Pack" + number);
		pack.Name = name;
		pack.packNumber = number;
		pack.productIdentifier = "pack" + number;
		pack.packBackingName = "Pack" + number + "Silhouette";
		pack.isLevelPackFree = isFree;
		pack.IsPackHard = isHard;
		pack.boardData = Enumerable.Range(1, 8).Select(level => pack.productIdentifier + "_level" + level).ToArray();
		return pack;
	}

	/// <summary>
	/// Assembles the level pack button prefab that LevelPacksScreen clones. It has a root with
	/// collider and drag support, and a Panel child carrying the backing, flash overlay, labels,
	/// difficulty marks and a hidden purchased-but-locked sprite. Separate icon prefabs and a
	/// frozen-lock animation are added as well.
	/// </summary>
	static MenuButtonLevelPack LevelPackPrefab(UIAtlas atlas)
	{
		GameObject prefab = EngineLoop.NewPrefab("LevelPack");
		prefab.AddComponent<Collider>();
		prefab.AddComponent<UIDragPanelContents>();
		MenuButtonLevelPack button = prefab.AddComponent<MenuButtonLevelPack>();
		GameObject panel = Child(prefab, "Panel");
		button.mainPanel = panel.AddComponent<UIPanel>();
		button.sprite = Sprite(panel, "Backing", "PackBacking");
		button.whiteFlashOverLay = Sprite(panel, "WhiteFlash", "WhiteFlash");
		// The flash overlay starts fully transparent.
		button.whiteFlashOverLay.color = Color.clear;
		button.label = Label(panel, "Name", string.Empty, 0f, 34f);
		button.price = Label(panel, "Price", string.Empty, 120f, -40f);
		button.description = Label(panel, "Description", string.Empty, 0f, -18f);
		button.difficulty = Label(panel, "Difficulty", "Hard", 110f, 60f);
		button.difficultyBorder = Sprite(panel, "DifficultyBorder", "DifficultyBorder");
		button.purchaseButNotUnloclObj = Sprite(panel, "PurchasedButLocked", "PurchasedButLocked").gameObject;
		button.purchaseButNotUnloclObj.SetActive(false);
		button.atlasWithIncompleteSprite = atlas;
		// Short and long price positions differ only in x, 120 against 100. The short one matches
		// the price label's initial position.
		button.pricePositionWhenShort = new Vector3(120f, -40f, 0f);
		button.pricePositionWhenLong = new Vector3(100f, -40f, 0f);
		GameObject icons = EngineLoop.NewPrefab("LevelIcons");
		// LevelPackIconsMesh lays its LevelIcon clones out numCols, default 5, per row, so a
		// pack's eight levels fill one row of five and one of three.
		button.levelPackIconsMeshPrefab = icons.AddComponent<LevelPackIconsMesh>();
		GameObject iconPrefab = EngineLoop.NewPrefab("LevelIcon");
		LevelIcon icon = iconPrefab.AddComponent<LevelIcon>();
		icon.completedSprite = Sprite(iconPrefab, "Completed", "LevelComplete");
		icon.incompletedSprite = Sprite(iconPrefab, "Incompleted", "LevelIncomplete");
		button.levelPackIconsMeshPrefab.levelIconPrefab = icon;

		UpdateLevelPackFrozenLock frozenLock = prefab.AddComponent<UpdateLevelPackFrozenLock>();
		frozenLock.mblp = button;
		frozenLock.ocfo = prefab.AddComponent<OnClickFadeOverlay>();
		UISprite lockSprite = Sprite(panel, "FrozenLock", "FrozenLock");
		lockSprite.gameObject.AddComponent<OnlyShowIfChinese>();
		frozenLock.lockGO = lockSprite.gameObject;
		frozenLock.thawAnimation = lockSprite.gameObject.AddComponent<Animation>();
		// The thaw clip is added but not played automatically.
		frozenLock.thawAnimation.playAutomatically = false;
		frozenLock.thawAnimation.AddClip("Thaw", 1f);
		return button;
	}

	/// <summary>
	/// Bundle button prefab with three Connector sprites, so UpdateConnectorColor ignores any index
	/// from 3 up. Its particles don't play on awake.
	/// </summary>
	static BundleDisplayButton BundlePrefab(string name, string bundleId, string triggerPackId)
	{
		GameObject prefab = EngineLoop.NewPrefab(name);
		prefab.AddComponent<Collider>();
		BundleDisplayButton bundle = prefab.AddComponent<BundleDisplayButton>();
		bundle.skuIdentifier = bundleId;
		bundle.triggerLevelSequenceId = triggerPackId;
		Sprite(prefab, "Frame", "BundleFrame");
		bundle.titleLabel = Label(prefab, "Title", string.Empty, 0f, 60f);
		bundle.priceLabel = Label(prefab, "Price", string.Empty, 150f, 60f);
		bundle.connectors = Enumerable.Range(1, 3).Select(i => Sprite(prefab, "Connector" + i, "Connector")).ToArray();
		bundle.levelPackContainer = Child(prefab, "Packs");
		bundle.levelPackContainer.transform.localPosition = new Vector3(0f, 20f, 0f);
		bundle.firstAppearParticles = Child(prefab, "Particles").AddComponent<ParticleSystem>();
		bundle.firstAppearParticles.playOnAwake = false;
		bundle.playSound = Child(prefab, "Sound").AddComponent<AudioSource>();
		return bundle;
	}

	static MenuButtonShopItem ShopItemPrefab()
	{
		GameObject prefab = EngineLoop.NewPrefab("ShopItem");
		prefab.AddComponent<Collider>();
		prefab.AddComponent<UIDragPanelContents>();
		MenuButtonShopItem item = prefab.AddComponent<MenuButtonShopItem>();
		item.label = Label(prefab, "Name", string.Empty, -100f, 20f);
		item.description = Label(prefab, "Description", string.Empty, -100f, -10f);
		item.price = Label(prefab, "Price", string.Empty, 150f, 0f);
		item.speicalLabel = Label(prefab, "Special", string.Empty, 150f, 30f);
		item.goldIcon = Sprite(prefab, "GoldIcon", "GoldIcon", -220f, 0f);
		// The other icon has no sprite name and shares the gold icon's position.
		item.otherIcon = Sprite(prefab, "OtherIcon", string.Empty, -220f, 0f);
		item.onSaleIcon = Sprite(prefab, "OnSale", "OnSale", 200f, 40f);
		return item;
	}

	static UISprite SpritePrefab(string spriteName)
	{
		UISprite sprite = EngineLoop.NewPrefab(spriteName).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Children made under the inactive root stay inactive in the hierarchy until the root is
	/// activated. Every helper below goes through here.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name, string text, float x, float y)
	{
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		// z is always 0.
		label.transform.localPosition = new Vector3(x, y, 0f);
		return label;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName, float x = 0f, float y = 0f)
	{
		UISprite sprite = Add<UISprite>(parent, name);
		sprite.spriteName = spriteName;
		sprite.transform.localPosition = new Vector3(x, y, 0f);
		return sprite;
	}
}
