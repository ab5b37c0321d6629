/*
 * Shows one shop entry from a ShopItemConfig and forwards clicks to a handler above it.
 * SetShopItemConfig stores the config and fills the labels and icons at once. OnClick ignores
 * drags and clicks while menu input is disabled.
 */
using UnityEngine;
using useful;

public class MenuButtonShopItem : MonoBehaviour
{
    public UILabel label;
    public UILabel price;
    public UILabel description;
    public UILabel speicalLabel;

    public UISprite goldIcon;
    public UISprite otherIcon;
    public UISprite onSaleIcon;

    private ShopItemConfig shopItemConfig;

    public ShopItemConfig GetShopItemConfig
    {
        get { return this.shopItemConfig; }
    }


    public void SetShopItemConfig(ShopItemConfig itemconfig)
    {
        this.shopItemConfig = itemconfig;
        ShowConfig();
    }

    private void ShowConfig()
    {
        label.text = shopItemConfig.Name;
        description.text = shopItemConfig.desc;
        price.text = shopItemConfig.priceDesc;

        // An empty special description leaves the label's existing text in place.
        if (!string.IsNullOrEmpty(shopItemConfig.specialDesc))
        {
            speicalLabel.text = shopItemConfig.specialDesc;
        }
        onSaleIcon.gameObject.SetActive(shopItemConfig.isOnSale);

        // Gold items use the fixed gold icon. Every other type shows otherIcon with the config's
        // sprite name.
        if (shopItemConfig.type == ShopItemType.Gold)
        {
            goldIcon.gameObject.SetActive(true);
            otherIcon.gameObject.SetActive(false);
        }
        else
        {
            goldIcon.gameObject.SetActive(false);
            otherIcon.gameObject.SetActive(true);
            otherIcon.spriteName = shopItemConfig.iconName;
        }
    }

    private void OnClick()
    {
        // ignore if we're dragging
        if (this.GetComponent<UIDragPanelContents>().draggablePanel.dragStarted)
        {
            return;
        }

        if (MenuManager.MenuInputEnabled)
        {
            // Calls BuyItem with the config on components of this object and its ancestors.
            this.SendMessageUpwards("BuyItem", shopItemConfig);
        }
        else
        {

        }
    }
}
