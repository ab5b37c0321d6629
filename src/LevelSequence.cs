using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A pack of levels, one boardData entry a level; its progress is the saved count of completed
/// levels. The pack before it is the one before it in the menu's level sequences.
/// </summary>
public class LevelSequence : MonoBehaviour
{
	const string COMPLETED_LEVELS_KEY = "COMPLETED_LEVELS_";

	public string Name;
	public string packBackingName;
	public bool IsPackHard;
	public string[] boardData;
	public string productIdentifier;
	public bool isLevelPackFree;
	public int packNumber;
	public bool didJustCompleteSequence;
	public bool completedLastLevelThisSession;

	bool isPurchasePending;
	bool hasStoreAnswered;

	public int GetCompletedLevelCount()
	{
		return PersistantStore.GetInt(COMPLETED_LEVELS_KEY + productIdentifier);
	}

	public bool HasCompletedSequence()
	{
		return GetCompletedLevelCount() >= boardData.Length;
	}

	public bool HasUnlockedPack()
	{
		return isLevelPackFree || StoreKit.GetInstance().HasPurchasedProduct(productIdentifier);
	}

	public bool HasUnlockAndPassedPreviousPack()
	{
		LevelSequence[] sequences = ObjectCache.Instance.menuLevelSequences.levelSequences;
		int index = Array.IndexOf(sequences, this);
		return HasUnlockedPack() && (index <= 0 || sequences[index - 1].HasCompletedSequence());
	}

	/// <summary>
	/// An unlocked pack buys nothing, and shows the incomplete popup while its previous pack is not
	/// completed; a locked one is bought through StoreKit, and the button is synced once the store
	/// answers, unless the purchase was cancelled.
	/// </summary>
	public IEnumerator AttemptPurchasePack( MenuButtonLevelPack button )
	{
		if ( HasUnlockedPack() ) {
			if ( !HasUnlockAndPassedPreviousPack() ) {
				LevelPackIncompletePopup.BroadcastPopup();
			}
			yield break;
		}
		if ( isPurchasePending || !StoreKit.GetInstance().CanPerformTransaction ) {
			yield break;
		}
		isPurchasePending = true;
		hasStoreAnswered = false;
		StoreKit.storeKitUpdated += StoreAnswered;
		StoreKit.GetInstance().TriggerPurchaseProductAttempt(productIdentifier, name, "StoreAnswered");
		while ( isPurchasePending && !hasStoreAnswered ) {
			yield return null;
		}
		if ( isPurchasePending ) {
			CancelPurchase();
			button.Sync();
		}
	}

	public void CancelPurchase()
	{
		isPurchasePending = false;
		StoreKit.storeKitUpdated -= StoreAnswered;
	}

	/// <summary>
	/// The store answered, or told by name that it does not sell this pack.
	/// </summary>
	void StoreAnswered()
	{
		hasStoreAnswered = true;
	}
}
