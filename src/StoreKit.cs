using UnityEngine;
using System;

/// <summary>
/// The game's side of the app store: what it sells and at what price, prices cached for when it
/// does not answer, and purchases, kept with PersistantStore once paid.
/// </summary>
public class StoreKit
{
	const string PURCHASED_KEY = "STOREKIT_PURCHASED_";
	const string PRICE_KEY = "STOREKIT_PRICE_";
	const string CURRENCY_KEY = "STOREKIT_CURRENCY_";

	static StoreKit instance;

	/// <summary>
	/// Raised when the store answers a purchase.
	/// </summary>
	public static event Action storeKitUpdated;

	public static StoreKit GetInstance()
	{
		if ( instance == null ) {
			instance = new StoreKit();
		}
		return instance;
	}

	public bool CanPerformTransaction {
		get { return WP8Library.Network.IsInternetReachable() && AppStore.canMakePayments; }
	}

	public bool HasPurchasedProduct( string productIdentifier )
	{
		return PersistantStore.GetBool(PURCHASED_KEY + productIdentifier);
	}

	public bool IsSkuAvailable( string productIdentifier )
	{
		return AppStore.Sells(productIdentifier);
	}

	public static string GetFormattedPrice( string productIdentifier )
	{
		return AppStore.GetFormattedPrice(productIdentifier);
	}

	public static string GetCurrencyCode( string productIdentifier )
	{
		return AppStore.GetCurrencyCode(productIdentifier);
	}

	public static bool HasCancelledOrRefundedPurchase( string productIdentifier )
	{
		return AppStore.IsCancelledOrRefunded(productIdentifier);
	}

	public bool HasCachedPrice( string productIdentifier )
	{
		return !string.IsNullOrEmpty(GetCachedPrice(productIdentifier));
	}

	public string GetCachedPrice( string productIdentifier )
	{
		return PersistantStore.GetString(PRICE_KEY + productIdentifier);
	}

	public void SetCachedPrice( string productIdentifier, string price )
	{
		PersistantStore.SaveString(PRICE_KEY + productIdentifier, price);
	}

	public void SetCachedCurrencyCode( string productIdentifier, string currencyCode )
	{
		PersistantStore.SaveString(CURRENCY_KEY + productIdentifier, currencyCode);
	}

	public bool CanDisplayProductWithPrice( string productIdentifier )
	{
		return IsSkuAvailable(productIdentifier) || HasCachedPrice(productIdentifier);
	}

	/// <summary>
	/// A product the store does not sell is reported by sending unavailableMethod to the named
	/// object; otherwise the store is asked to sell it.
	/// </summary>
	public void TriggerPurchaseProductAttempt( string productIdentifier, string objectName, string unavailableMethod )
	{
		if ( !IsSkuAvailable(productIdentifier) ) {
			GameObject.Find(objectName).SendMessage(unavailableMethod);
			return;
		}
		AppStore.Purchase(productIdentifier, PurchaseAnswered);
	}

	void PurchaseAnswered( string productIdentifier, bool paid )
	{
		if ( paid ) {
			PersistantStore.SaveBool(PURCHASED_KEY + productIdentifier, true);
			// A bundle's packs are bought with it.
			string[] packs = PromoBundles.GetBundleContents(productIdentifier);
			if ( packs != null ) {
				foreach ( string pack in packs ) {
					PersistantStore.SaveBool(PURCHASED_KEY + pack, true);
				}
			}
			PersistantStore.Sync();
		}
		if ( storeKitUpdated != null ) {
			storeKitUpdated();
		}
	}
}
