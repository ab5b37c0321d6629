using UnityEngine;
using System;

/// <summary>
/// The China shop: one MenuButtonShopItem for each line of the current pay method's shop config.
/// A button sends BuyItem up to here, which pays through ChinaMarketManager.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public MenuButtonShopItem shopItemPrefab;
	public UITable table;

	void Start()
	{
		string[] lines = ChinaMarketManager.instance.GetShopConfig().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		for ( int i = 0; i < lines.Length; i++ ) {
			MenuButtonShopItem item = Instantiate(shopItemPrefab) as MenuButtonShopItem;
			item.name = i.ToString("00") + shopItemPrefab.name;
			item.transform.parent = table.transform;
			item.SetShopItemConfig(new ShopItemConfig(lines[i]));
		}
		table.Reposition();
	}

	void BuyItem( ShopItemConfig item )
	{
		ChinaMarketManager.instance.PurchaseSuccessEvent += PurchaseSucceeded;
		ChinaMarketManager.instance.PurchaseFailEvent += PurchaseFailed;
		ChinaMarketManager.instance.Pay(item);
	}

	void PurchaseSucceeded( object sender, EventArgs e )
	{
		DropPurchaseHandlers();
		ShowBuyItemSuccess.ShowNoticeOfInfo();
	}

	void PurchaseFailed( object sender, EventArgs e )
	{
		DropPurchaseHandlers();
		ShowNotice.ShowNoticeOfInfo(Strings.UnableToPurchaseMessage);
	}

	void DropPurchaseHandlers()
	{
		ChinaMarketManager.instance.PurchaseSuccessEvent -= PurchaseSucceeded;
		ChinaMarketManager.instance.PurchaseFailEvent -= PurchaseFailed;
	}
}
