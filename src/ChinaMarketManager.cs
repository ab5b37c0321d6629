/*
 * Routes purchases to one payment backend chosen by payMethod and re-raises the backend's result
 * as its own success or fail event. Start initialises only the chosen backend. Pay subscribes to
 * that backend's events before buying, and the first result unsubscribes both handlers through
 * ClearPayEvents before re-raising. The test flag and the trial method skip any backend and raise
 * their event synchronously inside Pay, so listeners must be attached before Pay is called.
 */
using System;
using UnityEngine;

public class ChinaMarketManager : MonoBehaviour {
    public event EventHandler<EventArgs> PurchaseSuccessEvent;
    public event EventHandler<EventArgs> PurchaseFailEvent;

    /// <summary>
    /// Must not change between Pay and the result, since ClearPayEvents uses it to pick the backend
    /// to unsubscribe from.
    /// </summary>
    public ChinaPayMethod payMethod;
    public bool successForTest;

    /// <summary>
    /// Indexed by the numeric value of payMethod, so entries must follow the enum's order.
    /// </summary>
    public TextAsset[] shopItemConfigTxt;

    private static ChinaMarketManager mInstance = null;
    public static ChinaMarketManager instance
    {
        get
        {
            // Searches the scene on every access and creates a GameObject only when none exists.
            mInstance = FindObjectOfType(typeof(ChinaMarketManager)) as ChinaMarketManager;

            if (mInstance == null)
            {
                mInstance = new GameObject("" + typeof(ChinaMarketManager)).AddComponent<ChinaMarketManager>();
            }
            return mInstance;
        }
    }

    private ChinaPaywi360Manager wi360;
    private ChinaEgamePurchaseManager egame;
    private ChinaMobilePurchaseManager mobile;
    private ChinaUnipayManager unipay;

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        if (payMethod == ChinaPayMethod.egame)
        {
            egame = ChinaEgamePurchaseManager.instance;
            egame.Init();
        }

        if (payMethod == ChinaPayMethod.wi360)
        {
            wi360 = ChinaPaywi360Manager.instance;
            // This backend is prepared with a balance check, not an Init call.
            wi360.CheckBalance();
        }

        if (payMethod == ChinaPayMethod.mobile)
        {
            mobile = ChinaMobilePurchaseManager.instance;
            mobile.Init();
        }

        if (payMethod == ChinaPayMethod.Unipay)
        {
            unipay = ChinaUnipayManager.instance;
            unipay.Init();
        }
    }

    public string GetShopConfig()
    {
        // E.g. a payMethod whose value is 2 returns element 2's text; a value past the array's end
        // throws.
        return shopItemConfigTxt[(int)payMethod].text;
    }

    public void Pay(ShopItemConfig payingItem)
    {
        if (successForTest)
        {
            // With successForTest set, every method, trial included, reports success without
            // contacting a backend.
            OnPurchaseSuccess(string.Empty);
            return;
        }

        if (payMethod == ChinaPayMethod.trial)
        {
            OnPurchaseFail(string.Empty);
        }
        else if (payMethod == ChinaPayMethod.wi360)
        {
            wi360 = ChinaPaywi360Manager.instance;
            wi360.PurchaseSuccessEvent += HandlePurchaseSuccessEvent;
            wi360.PurchaseFailEvent += HandlePurchaseFailEvent;
            // This backend gets the item name and price; the others get the alias and name.
            wi360.Pay(payingItem.Name, payingItem.price);
        }
        else if (payMethod == ChinaPayMethod.egame)
        {
            egame = ChinaEgamePurchaseManager.instance;
            egame.PurchaseSuccessEvent += HandlePurchaseSuccessEvent;
            egame.PurchaseFailEvent += HandlePurchaseFailEvent;
            // Appending string.Empty turns the alias into a string, and a null alias into an empty
            // one.
            egame.Buy(payingItem.alias + string.Empty, payingItem.Name);
        }
        else if (payMethod == ChinaPayMethod.mobile)
        {
            mobile = ChinaMobilePurchaseManager.instance;
            mobile.PurchaseSuccessEvent += HandlePurchaseSuccessEvent;
            mobile.PurchaseFailEvent += HandlePurchaseFailEvent;
            mobile.Buy(payingItem.alias + string.Empty, payingItem.Name);
        }
        else if (payMethod == ChinaPayMethod.Unipay)
        {
            unipay = ChinaUnipayManager.instance;
            unipay.PurchaseSuccessEvent += HandlePurchaseSuccessEvent;
            unipay.PurchaseFailEvent += HandlePurchaseFailEvent;
            unipay.Buy(payingItem.alias + string.Empty, payingItem.Name);
        }
    }

    void HandlePurchaseSuccessEvent (object sender, EventArgs e)
    {
        // Handlers are removed before re-raising so they do not pile up across purchases and fire
        // more than once per result.
        ClearPayEvents();
        OnPurchaseSuccess(string.Empty);
    }

    void HandlePurchaseFailEvent(object sender, EventArgs e)
    {
        ClearPayEvents();
        OnPurchaseFail(string.Empty);
    }

    /// <summary>
    /// Uses the backend field set in Pay; trial has no backend, so nothing is removed.
    /// </summary>
    void ClearPayEvents()
    {
        if (payMethod == ChinaPayMethod.wi360)
        {
            wi360.PurchaseSuccessEvent -= HandlePurchaseSuccessEvent;
            wi360.PurchaseFailEvent -= HandlePurchaseFailEvent;
        }
        else if (payMethod == ChinaPayMethod.egame)
        {
            egame.PurchaseSuccessEvent -= HandlePurchaseSuccessEvent;
            egame.PurchaseFailEvent -= HandlePurchaseFailEvent;
        }
        else if (payMethod == ChinaPayMethod.mobile)
        {
            mobile.PurchaseSuccessEvent -= HandlePurchaseSuccessEvent;
            mobile.PurchaseFailEvent -= HandlePurchaseFailEvent;
        }
        else if (payMethod == ChinaPayMethod.Unipay)
        {
            unipay.PurchaseSuccessEvent -= HandlePurchaseSuccessEvent;
            unipay.PurchaseFailEvent -= HandlePurchaseFailEvent;
        }
    }

    public void OnPurchaseSuccess(string info)
    {
        Debug.Log("" + this + " OnPurchaseSuccess");
        OnPurchaseSuccessEvent(EventArgs.Empty);
    }

    protected virtual void OnPurchaseSuccessEvent(EventArgs e)
    {
        if (PurchaseSuccessEvent != null)
        {
            PurchaseSuccessEvent(this, e);
        }
    }

    public void OnPurchaseFail(string info)
    {
        Debug.Log("" + this + " OnPurchaseFail");
        OnPurchaseFailEvent(EventArgs.Empty);
    }

    protected virtual void OnPurchaseFailEvent(EventArgs e)
    {
        if (PurchaseFailEvent != null)
        {
            PurchaseFailEvent(this, e);
        }
    }
}
