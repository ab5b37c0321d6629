using UnityEngine;
using System;

/// <summary>
/// A promo bundle's button on the level packs screen: its packs sit in levelPackContainer, each
/// beside a connector in its badge colour, and a click buys the bundle (PromoPurchase).
/// </summary>
public class BundleDisplayButton : PromoPurchase
{
	public string skuIdentifier;
	public bool requiresServerCheck;
	public string triggerLevelSequenceId;
	public ParticleSystem firstAppearParticles;
	public AudioSource playSound;
	public GameObject levelPackContainer;
	public UILabel titleLabel;
	public UILabel priceLabel;
	public UISprite[] connectors;

	public static event Action onDestroyEvent;

	public void SetPromotion( string bundleId )
	{
		productIdentifier = bundleId;
		UpdateLabels(bundleId);
	}

	public string GetProductIdentifier()
	{
		return productIdentifier;
	}

	/// <summary>
	/// The bundle title and the store's price, or the cached one when the store has none.
	/// </summary>
	public void UpdateLabels( string bundleId )
	{
		titleLabel.text = Strings.BundleTitle;
		string price = StoreKit.GetFormattedPrice(bundleId);
		priceLabel.text = string.IsNullOrEmpty(price) ? StoreKit.GetInstance().GetCachedPrice(bundleId) : price;
	}

	public void UpdateConnectorColor( int index, Color colour )
	{
		if ( index < connectors.Length ) {
			connectors[index].color = colour;
		}
	}

	void OnDestroy()
	{
		if ( onDestroyEvent != null ) {
			onDestroyEvent();
		}
	}
}
