/*
 * Drives a promotional bundle purchase button in the level-pack menu. The static IsShowable test
 * decides whether a bundle may be offered, using StoreKit purchase state, PromoBundles removal
 * history and a count of the bundle's packs the player can still buy. A click starts a StoreKit
 * purchase. For an owned product that StoreKit reports as cancelled or refunded, the click instead
 * opens a confirm dialog that leads to the same purchase. ProductUnavailableHandler, whose name is
 * passed to StoreKit with the purchase, raises the static promoPurchaseExpired event with the
 * product identifier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class PromoPurchase : MonoBehaviour {

	public string productIdentifier;

	public static event Action<string> promoPurchaseExpired;

	static int minLevelPacksToPurchaseInPromo = 3;
	/// <summary>
	/// Every product shares the same static threshold of 3; the identifier argument is not
	/// consulted.
	/// </summary>
	public static int GetMinLevelPacksToPurchaseInPromo( string productIdentifier )
	{
		return minLevelPacksToPurchaseInPromo;
	}

	/// <summary>
	/// Returns true only when all four conditions hold: the bundle is not purchased, its SKU is
	/// available or has a cached price, PromoBundles did not remove it with force, and it has at
	/// least the minimum number of purchasable packs. For example, a bundle of 5 packs with 2
	/// bought and 1 already unlocked has 2 purchasable packs, below 3, so the result is false.
	/// </summary>
	public static bool IsShowable( string productIdentifier )
	{
		bool isPurchased = StoreKit.GetInstance().HasPurchasedProduct(productIdentifier);
		bool isSkuAvailable = StoreKit.GetInstance().IsSkuAvailable(productIdentifier) || StoreKit.GetInstance().HasCachedPrice(productIdentifier);
		bool bundleWasNotRemovedByForceOrTemporalHistory = !PromoBundles.WasBundleRemovedWithForce(productIdentifier);

		if ( !isPurchased ) {
			if (isSkuAvailable) {
				if (bundleWasNotRemovedByForceOrTemporalHistory) {
					int count = GetPurchaseableLevelPacksCount(productIdentifier);
					if ( count >= GetMinLevelPacksToPurchaseInPromo(productIdentifier) ) {
						return true;
					}
				}
			}
		}

		return false;
	}

	public bool IsPurchased()
	{
		return StoreKit.GetInstance().HasPurchasedProduct(productIdentifier);
	}

	public void TakeMenuButtons( MenuButtonLevelPack[] buttons )
	{
		List<MenuButtonLevelPack> filteredButtons = new List<MenuButtonLevelPack>();
		foreach ( MenuButtonLevelPack button in buttons )
		{
			bool isIncluded = IsSequenceInBundleSequences(button.GetLevelSequence.productIdentifier);
			if ( isIncluded ) {
				filteredButtons.Add(button);
			}
		}
	}

	/// <summary>
	/// Counts bundle packs that are neither purchased nor unlocked; pack IDs with no menu level
	/// sequence are skipped rather than counted. A null or empty identifier, or a null result from
	/// GetBundleContents, gives 0.
	/// </summary>
	static int GetPurchaseableLevelPacksCount( string productIdentifier )
	{
		if ( string.IsNullOrEmpty(productIdentifier) ) {
			return 0;
		}
		string[] bundle = PromoBundles.GetBundleContents(productIdentifier);
		if ( bundle == null ) {
			return 0;
		}
		int purchaseableLevelPacksCount = 0;
		foreach ( string packID in bundle )
		{
			bool hasPurchasedProduct = StoreKit.GetInstance().HasPurchasedProduct(packID);
			if ( !hasPurchasedProduct ) {
				LevelSequence packSequence = ObjectCache.Instance.menuLevelSequences.GetLevelSequenceWithIdentifier(packID);
				if (packSequence != null) {
					if ( !packSequence.HasUnlockedPack() ) {
						++purchaseableLevelPacksCount;
					}
				}
			}
		}
		return purchaseableLevelPacksCount;
	}

	/// <summary>
	/// Looks up the bundle for this instance's productIdentifier rather than for the argument, and
	/// compares packId with each entry using ordinal string equality; a null bundle counts as not
	/// included.
	/// </summary>
	private bool IsSequenceInBundleSequences( string packId )
	{
		string[] bundle = PromoBundles.GetBundleContents(productIdentifier);
		if ( bundle == null ) {
			return false;
		}
		foreach ( string includedPackId in bundle ) {
			if(includedPackId.Equals(packId)) {
				return true;
			}
		}
		return false;
	}

	#region User interaction

	void OnClick()
	{
		// Clicks are ignored unless menu input is enabled and the level-pack screen is current; an
		// owned product that StoreKit does not flag as cancelled or refunded does nothing.
		if ( MenuManager.MenuInputEnabled ) {
			if ( MenuManager.CurrentScreen == MenuManager.Screens.LevelPacks ) {
				if( !IsPurchased() ) {
					StartCoroutine( AttemptPurchaseBundle() );
				} else {
					if ( StoreKit.HasCancelledOrRefundedPurchase(productIdentifier) ) {
						StartCoroutine( RepurchaseRefundedItemDialog() );
					}
				}
			}
		}
	}

	IEnumerator AttemptPurchaseBundle()
	{
		// Ends without a purchase attempt if StoreKit cannot transact right now.
		if ( !StoreKit.GetInstance().CanPerformTransaction ) {
			yield break;
		}
		// The GameObject name and the handler name are passed as strings; the handler string
		// matches ProductUnavailableHandler below.
		StoreKit.GetInstance().TriggerPurchaseProductAttempt(productIdentifier, name, "ProductUnavailableHandler");
	}

	void ProductUnavailableHandler() {
		// The null check skips raising the event when nothing has subscribed.
		if (promoPurchaseExpired != null) {
			promoPurchaseExpired(productIdentifier);
		}
	}

	IEnumerator RepurchaseRefundedItemDialog()
	{
		// Returns early if menu input is already disabled, which also stops a second dialog from
		// opening while one is showing.
		if ( !StoreKit.GetInstance().CanPerformTransaction || !MenuManager.MenuInputEnabled ) {
			yield break;
		}
		// Menu input stays off until the dialog is answered and any purchase attempt it starts has
		// run; EnableMenuInput is reached on OK and on any other answer.
		MenuManager.DisableMenuInput();
		var alert = SmartAlert.CreateAlertDialog( Strings.TransactionCancelledHeading, Strings.TransactionCancelledMessage, Strings.InfoDialogDismiss, Strings.Cancel );
		// Waits one frame before ShowAlert, then polls once per frame until the alert has a
		// response.
		yield return new WaitForEndOfFrame();
		alert.ShowAlert();
		while( !alert.HasResponse() ) {
			yield return new WaitForEndOfFrame();
		}
		// Only an OK response retries the purchase, and this coroutine waits for that attempt to
		// finish.
		if ( alert.GetResponseAndDie() == SmartAlert.State.OK ) {
			yield return StartCoroutine( AttemptPurchaseBundle() );
		}
		MenuManager.EnableMenuInput();
	}

	#endregion

}
