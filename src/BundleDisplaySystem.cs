/*
 * Builds promotional bundle buttons on the level-pack screen and moves each bundle's level-pack
 * buttons inside them. Start walks the prefab array once to create the button list. For each
 * bundle it decides whether to reveal it after a delay, show it directly, or only mark it for
 * later. Store, cloud and expiry events then add, refresh or remove buttons through Resync and
 * PromoPurchaseExpired. A newly revealed bundle is built with its frame widgets off, queued in
 * bundleButtonsToShow, and turned on one second later by ShowBundleWithDelay, with layout redone
 * through RepositionTable on the sibling LevelPacksScreen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Start fetches LevelPacksScreen from this GameObject, and every layout step goes through it.
/// </summary>
[RequireComponent(typeof(LevelPacksScreen))]
public class BundleDisplaySystem : MonoBehaviour 
{
	/// <summary>
	/// One prefab per bundle, matched by skuIdentifier; array order decides which bundle keeps a
	/// shared level pack in Start and which single bundle a resync adds.
	/// </summary>
	public BundleDisplayButton[] bundleDisplayButtonPrefabs;
	private LevelPacksScreen levelPacksScreen;
	/// <summary>
	/// Null until Start or CheckToShowBundleFromResync creates it; Resync treats null as not yet
	/// built, and PromoPurchaseExpired does nothing while it is null.
	/// </summary>
	private List<BundleDisplayButton> bundleDisplayButtons;
	/// <summary>
	/// Buttons waiting for the delayed reveal; non-null from the first ShowBundleButton until
	/// ShowBundleWithDelay finishes, so bundles added before the delay ends share one reveal.
	/// </summary>
	private List<BundleDisplayButton> bundleButtonsToShow;
	/// <summary>
	/// Set when a pending list is created; while true, Resync with no button list does not rebuild,
	/// and each resync check starts the reveal coroutine.
	/// </summary>
	private bool willDelayBundleShow = false;
	/// <summary>
	/// True while Start runs, so a Resync arriving during Start does not build the button list a
	/// second time.
	/// </summary>
	private bool isInitialising = true;
	private float verticalPackPadding = 20f;
	/// <summary>
	/// Slot height and padding used by CreateBundle: each pack slot is 176 + 20 / 2 = 186 units
	/// below the previous one.
	/// </summary>
	private float levelPackHeight = 176f;
	/// <summary>
	/// Two-character name prefix given to a bundle whose trigger sequence has no matching pack
	/// button.
	/// </summary>
	private static string SORT_INDEX_TO_DISPLAY_AFTER_WELCOME_B = "02";
	
	void Awake()
	{
		// Static events outlive this component, so each subscription here is removed in OnDestroy
		// to stop them calling into a destroyed screen.
		StoreKit.storeKitUpdated += Resync;
		iCloudSync.iCloudUpdated += Resync;
		PromoPurchase.promoPurchaseExpired += PromoPurchaseExpired;
		BundleDisplayButton.onDestroyEvent += BundleDestroyed;

	}
	
	void OnDestroy()
	{
		StoreKit.storeKitUpdated -= Resync;
		iCloudSync.iCloudUpdated -= Resync;
		PromoPurchase.promoPurchaseExpired -= PromoPurchaseExpired;
		BundleDisplayButton.onDestroyEvent -= BundleDestroyed;
	}

	bool WasLastLevelJustCompletedInSequenceOrDoesNotHaveTriggerSequence(LevelSequence triggerSequence)
	{
		// True when there is no trigger sequence or its last level was finished during this
		// session.
		return triggerSequence == null || triggerSequence.completedLastLevelThisSession;
	}

	bool HasJustFinishedTriggerLevelAndNeedsToShow(LevelSequence triggerSequence, string bundleId)
	{
		// A queued hide time means the bundle has already appeared once, so a just-finished
		// trigger no longer counts.
		return WasLastLevelJustCompletedInSequenceOrDoesNotHaveTriggerSequence(triggerSequence) && !PromoBundles.HasQueuedBundleHideTimeBeenSet(bundleId);
	}

	BundleDisplayButton EnableBundle(string bundleId, bool isFirstTime)
	{
		bool isServerCheckBundle = false;
		foreach( var prefabBundle in bundleDisplayButtonPrefabs)
		{
			if(prefabBundle.skuIdentifier == bundleId)
			{
				isServerCheckBundle = prefabBundle.requiresServerCheck;
				break;	
			}
		}

		// Server-check bundles are neither tracked nor given a hide time here; for others, queuing
		// the hide time marks the bundle as seen, which later makes isFirstTimeEver false.
		if( isFirstTime && !isServerCheckBundle )
		{
			PromoBundles.TrackBundleEvent("BundleAppeared", bundleId);
			PromoBundles.QueueBundleHideTime( bundleId );
		}
		BundleDisplayButton bundleDisplayButton = CreateBundle (bundleId);
		// CreateBundle has already moved the content packs under this button, so this switches off
		// frame and packs alike; the loop below turns the packs back on, leaving only the frame
		// hidden until ShowBundleWithDelay.
		UIWidget[] widgets = bundleDisplayButton.GetComponentsInChildren<UIWidget> ();
		foreach (UIWidget widget in widgets)
			widget.enabled = false;

		//Enable Icons inside Button
		string[] bundleContents = PromoBundles.GetBundleContents(bundleId);
		
		for(int i = 0; i < bundleContents.Length; i++)
		{
			MenuButtonLevelPack knownLevelPackButton = levelPacksScreen.GetMenuButtonWithProductIdentifier(bundleContents[i]);
			UIWidget[] levelPackWidgets = knownLevelPackButton.gameObject.GetComponentsInChildren<UIWidget> ();
			foreach (UIWidget widget in levelPackWidgets)
				widget.enabled = true;
		}
		return bundleDisplayButton;
	}

	void ShowBundleButton(string bundleId, bool isFirstTimeEver)
	{
		
		// The first button queued since the last reveal creates the list and requests the delayed
		// reveal; later ones join the same batch.
		if( bundleButtonsToShow == null )
		{
			bundleButtonsToShow = new List<BundleDisplayButton>();
			willDelayBundleShow = true;	
		}
		BundleDisplayButton bundleDisplayButton = EnableBundle(bundleId, isFirstTimeEver);
		// Listed in both: bundleDisplayButtons for later resyncs and removal, bundleButtonsToShow
		// for the one-time reveal.
		bundleDisplayButtons.Add(bundleDisplayButton);
		bundleButtonsToShow.Add(bundleDisplayButton);
	}

	// Start is called once before the first execution of Update after the MonoBehaviour is created
	void Start () 
	{
		isInitialising = true;
		levelPacksScreen = GetComponent<LevelPacksScreen>();
		// The list is created only here or in CheckToShowBundleFromResync, so this guard keeps the
		// build to once.
		if( bundleDisplayButtons == null )
		{
			bundleDisplayButtons = new List<BundleDisplayButton>();
			foreach( var item in bundleDisplayButtonPrefabs)
			{
				// Check if we should even add this dispaly bundle
				string bundleId = item.skuIdentifier;
				// A null sequence is treated as having no trigger, so the trigger condition counts
				// as met.
				LevelSequence triggerSequence = ObjectCache.Instance.menuLevelSequences.GetLevelSequenceWithIdentifier(item.triggerLevelSequenceId);

				// Bundles are checked in array order against buttons already added, so one sharing
				// any pack with an earlier bundle is skipped; server-check bundles are not built
				// here.
				if(!DoesBundleContentsConflictWithExistingAvailableBundleContents(item, bundleDisplayButtons) && !item.requiresServerCheck)
				{	

					if( PromoPurchase.IsShowable(bundleId))
					{
						// First showing: built with a hidden frame and revealed after the delay
						// with effects.
						if( NeedsToShowBundle(bundleId, triggerSequence) && !item.requiresServerCheck)
							ShowBundleButton(bundleId, true);
						else if( IsBundleQueuedButNotExpired(bundleId) || NeedsToShowBundle(bundleId, triggerSequence) && item.requiresServerCheck )
						{
							// requiresServerCheck is false in this branch, so only an unexpired
							// queued hide time leads here; the bundle is built with widgets on,
							// without delay, effects or tracking.
							bundleDisplayButtons.Add(CreateBundle(bundleId));
						}
					}
					else if(HasJustFinishedTriggerLevelAndNeedsToShow(triggerSequence, bundleId) )
					{
						// Not showable yet but trigger just met: a stored flag lets a later resync
						// show it through NeedToShowBundle.
						PromoBundles.MarkNeedToShowBundle(bundleId);
					}
				}
			}
			// One reposition after all buttons are placed; the reveal coroutine repositions again
			// once hidden frames turn on.
			levelPacksScreen.RepositionTable();
			if( willDelayBundleShow )
			{
				StartCoroutine( ShowBundleWithDelay());
			}

		}
		isInitialising = false;
	}

	/// <summary>
	/// Returns true on the first product id shared with any button in bundleDisplayButtons, e.g.
	/// contents {A, B} against an existing {B, C}; no contents or no list yet counts as no
	/// conflict, and buttons with null contents are skipped.
	/// </summary>
	bool DoesBundleContentsConflictWithExistingAvailableBundleContents(BundleDisplayButton bundleButtonInQuestion, List<BundleDisplayButton> dislayingBundleButtons)
	{
		string bundleId = bundleButtonInQuestion.skuIdentifier;		
		string[] bundleContents = PromoBundles.GetBundleContents(bundleId);

		if( bundleContents == null || bundleDisplayButtons == null )
				return false; 

		foreach(string bundle in bundleContents)
		{
			foreach( var button in bundleDisplayButtons)
			{
				string[] contentToCheck = PromoBundles.GetBundleContents(button.skuIdentifier);
				if(contentToCheck != null ){
					foreach(string id in contentToCheck)
					{
						if(id.Equals(bundle))
						{
							return true;
						}	
					}
				}
			}
		}
		return false;
	}		

	bool NeedsToShowBundle(string bundleId, LevelSequence triggerSequence)
	{
		// Either the trigger was just met for a bundle not yet seen, or an earlier run stored a
		// need-to-show flag.
		return  HasJustFinishedTriggerLevelAndNeedsToShow(triggerSequence, bundleId) || PromoBundles.NeedToShowBundle(bundleId);

	}
	
	bool IsBundleQueuedButNotExpired(string bundleId)
	{
		// Compares epoch seconds with the stored hide time: a hide time of 1000 is unexpired at
		// 999 and expired at 1000.
		return(PromoBundles.HasQueuedBundleHideTimeBeenSet(bundleId) && DeviceUtils.SecondsSinceEpoch < PromoBundles.GetQueuedBundleHideTime(bundleId)); 
	}

	IEnumerator ShowBundleWithDelay()
	{
		// Frames stay hidden for one second after being built; only then are effects played and
		// widgets turned on.
		yield return new WaitForSeconds(1f);
		if(bundleButtonsToShow != null)
		{
			foreach( var bundleButton in bundleButtonsToShow)
			{
				// The sound plays only when the particle system exists too.
				if(bundleButton.firstAppearParticles != null )
				{
					bundleButton.firstAppearParticles.Play();
					if(bundleButton.playSound != null)
					{
						bundleButton.playSound.Play();
					}
				}
				UIWidget[] widgets = bundleButton.GetComponentsInChildren<UIWidget> ();
				foreach (UIWidget widget in widgets)
					widget.enabled = true;
			}
			levelPacksScreen.RepositionTable();
			// Clearing the list lets the next ShowBundleButton start a new batch and a new
			// coroutine.
			bundleButtonsToShow = null;
		}
	}

	BundleDisplayButton CreateBundle(string bundleId)
	{
		string[]bundleContents = PromoBundles.GetBundleContents(bundleId);
		// At least one content id is required, since the first pack's parent becomes the bundle's
		// parent.
		D.Assert(bundleContents != null && bundleContents.Length >= 1, "Contents of Bundle with productId [" + bundleId + "] must not be null or empty!");
		
		MenuButtonLevelPack firstLevelPackButton = levelPacksScreen.GetMenuButtonWithProductIdentifier(bundleContents[0]);
		
		BundleDisplayButton bundleDisplayButtonPrefab = null;
		
		foreach( var item in bundleDisplayButtonPrefabs) {
			if( item.skuIdentifier == bundleId )
			{
				bundleDisplayButtonPrefab = item;	
				break;
			}
		}
		
		D.Assert( bundleDisplayButtonPrefab != null, "Button prefab does not exist for bundle id " + bundleId);
		
		BundleDisplayButton bundleDisplayButton = Instantiate(bundleDisplayButtonPrefab , Vector3.zero, Quaternion.identity) as BundleDisplayButton;
		// Read before the loop below moves the packs, so the bundle joins the container the packs
		// were in.
		bundleDisplayButton.transform.parent = firstLevelPackButton.transform.parent;
		MenuButtonLevelPack triggerPack = levelPacksScreen.GetMenuButtonWithProductIdentifier(bundleDisplayButton.triggerLevelSequenceId);
		string packIndex = string.Empty;
		if(triggerPack != null)
		{
			// The trigger pack's name must have at least two characters; its first two become the
			// prefix, e.g. a pack named 05Forest gives a name starting with 05.
			packIndex = triggerPack.name.Substring(0,2);
		}
		else
		{
			packIndex = SORT_INDEX_TO_DISPLAY_AFTER_WELCOME_B;
		}
		bundleDisplayButton.transform.name = string.Format("{0}{1}",packIndex, bundleDisplayButton.transform.name);
		
		
		bundleDisplayButton.SetPromotion(bundleId);
		// Setting transform.parent keeps world scale, so local scale is reset to one after
		// reparenting.
		bundleDisplayButton.transform.localScale = Vector3.one;
		
		float containerOffsetY = bundleDisplayButton.levelPackContainer.transform.localPosition.y;
		List<MenuButtonLevelPack> menuButtonList = new List<MenuButtonLevelPack>();
		
		for( int i = 0 ; i < bundleContents.Length; i++)
		{
			MenuButtonLevelPack menuButtonForBundle = levelPacksScreen.GetMenuButtonWithProductIdentifier(bundleContents[i]);
			menuButtonList.Add(menuButtonForBundle);
			// Each content pack becomes a child of the bundle's container, and connector i takes
			// that pack's sprite color.
			menuButtonForBundle.transform.parent = bundleDisplayButton.levelPackContainer.transform;
			bundleDisplayButton.UpdateConnectorColor(i, menuButtonForBundle.GetSpriteColor());
			Vector3 menuPackPos = menuButtonForBundle.transform.localPosition;
			menuPackPos.x = 0.0f;
			// With a container offset of 0, i = 0 gives 0 - 0 - 88 = -88 and i = 1 gives -186 - 88
			// = -274.
			menuPackPos.y =  containerOffsetY - ((levelPackHeight + (verticalPackPadding/2)) * i) - (levelPackHeight / 2);
			menuButtonForBundle.transform.localPosition = menuPackPos;
		}

		return bundleDisplayButton;
	}

	/// <summary>
	/// With a button list it adds at most one missing bundle, then removes buttons whose product is
	/// no longer showable and refreshes labels on the rest; without a list, and outside Start and
	/// pending reveals, it builds the list.
	/// </summary>
	void Resync()
	{
		if( bundleDisplayButtons != null)
		{
			CheckToShowNewBundlesFromResync();
			
			for( int i = 0 ; i < bundleDisplayButtons.Count; i++)
			{
				BundleDisplayButton bundleDisplayButton = bundleDisplayButtons[i];
				if(!PromoPurchase.IsShowable(bundleDisplayButton.GetProductIdentifier()))
				{
					DeparentLevelPacksAndDestroy(bundleDisplayButton);
					bundleDisplayButtons.RemoveAt(i);
					// Step back after RemoveAt so the element shifted into index i is not skipped.
					i--;
				}
				else
				{
					bundleDisplayButton.UpdateLabels(bundleDisplayButton.GetProductIdentifier());
				}
			}
		}
		else if( !willDelayBundleShow && !isInitialising)
		{
			CheckToShowBundleFromResync();
		}
	}
	
	/// <summary>
	/// Removes the first button for the expired product, force-marks it removed and returns,
	/// leaving any later match in place.
	/// </summary>
	void PromoPurchaseExpired(string bundleIdentifier)
	{
		if(bundleDisplayButtons != null)
		{	
			for( int i = 0; i < bundleDisplayButtons.Count; i ++)
			{
				BundleDisplayButton bundleDisplayButton = bundleDisplayButtons[i];
				if(bundleDisplayButton.GetProductIdentifier().Equals(bundleIdentifier))
				{
					DeparentLevelPacksAndDestroy(bundleDisplayButton);
					PromoBundles.MarkBundleRemovedWithForce(bundleIdentifier);
					bundleDisplayButtons.RemoveAt(i);
					return;
				}
			}	
		}
	}
	
	/// <summary>
	/// Creates the list and shows at most one bundle, the first in prefab order that is showable
	/// and flagged; unlike Start, it applies no conflict or server-check filter.
	/// </summary>
	void CheckToShowBundleFromResync()
	{
		bundleDisplayButtons = new List<BundleDisplayButton>();
		foreach( var item in bundleDisplayButtonPrefabs)
		{
			string bundleId = item.skuIdentifier;
			if( PromoPurchase.IsShowable(bundleId) && PromoBundles.NeedToShowBundle(bundleId))
			{
				bool isFirstTimeEver = !PromoBundles.HasQueuedBundleHideTimeBeenSet(bundleId);
				ShowBundleButton(bundleId, isFirstTimeEver);
				break;
			}
		}
		levelPacksScreen.RepositionTable();
		if( willDelayBundleShow )
		{
			StartCoroutine( ShowBundleWithDelay ());
		}

	}

	/// <summary>
	/// Caches the formatted price only when the store returns one, and the currency code only
	/// alongside a cached price.
	/// </summary>
	static void TryCacheBundlePrice(string bundleId)
	{
		string priceString = StoreKit.GetFormattedPrice(bundleId);
		if(!string.IsNullOrEmpty(priceString))
		{
			StoreKit.GetInstance().SetCachedPrice(bundleId, priceString);

			string currencyCode = StoreKit.GetCurrencyCode(bundleId);
			if(!string.IsNullOrEmpty(currencyCode))
			{
				StoreKit.GetInstance().SetCachedCurrencyCode(bundleId, currencyCode);
			}
		}
	}


	/// <summary>
	/// Because of the break, prices are cached only for prefabs up to and including the bundle
	/// added; the existence check keeps a bundle from being added twice.
	/// </summary>
	void CheckToShowNewBundlesFromResync()
	{
		foreach( var item in bundleDisplayButtonPrefabs)
		{	
			string bundleId = item.skuIdentifier;
			TryCacheBundlePrice(bundleId);
			if( !DoesBundleDisplayButtonExistAlready(bundleId) && PromoPurchase.IsShowable(bundleId) && PromoBundles.NeedToShowBundle(bundleId) ) 
			{
				bool isFirstTimeEver = !PromoBundles.HasQueuedBundleHideTimeBeenSet(bundleId);
				ShowBundleButton(bundleId, isFirstTimeEver);
				break;	
			}
		}
		levelPacksScreen.RepositionTable();
		if( willDelayBundleShow )
		{
			StartCoroutine( ShowBundleWithDelay ());
		}
		
	}
	
	bool DoesBundleDisplayButtonExistAlready(string bundleId)
	{
		foreach(var item in bundleDisplayButtons)
		{
			if(item.GetProductIdentifier().Equals(bundleId))
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Packs are moved back to the bundle's parent first, since Destroy takes children with it; if
	/// the bundle has no parent, the packs go with it.
	/// </summary>
	void DeparentLevelPacksAndDestroy(BundleDisplayButton bundleButton)
	{
		string[] bundleContents = PromoBundles.GetBundleContents(bundleButton.GetProductIdentifier());
		foreach( var item in bundleContents)
		{
			MenuButtonLevelPack menuButtonForBundle = levelPacksScreen.GetMenuButtonWithProductIdentifier(item);
			if( bundleButton.transform.parent != null )	menuButtonForBundle.transform.parent = bundleButton.transform.parent;
		}
		Destroy(bundleButton.gameObject);	
	}

	void BundleDestroyed()
	{
		// levelPacksScreen is null until Start runs, so a destroy reported earlier is ignored.
		if( levelPacksScreen != null)
		{
			levelPacksScreen.RepositionTable();
		}
	}
}
