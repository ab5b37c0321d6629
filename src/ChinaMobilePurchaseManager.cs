/*
 * Bridges Unity to an Android Java payment class through JNI and exposes its results as C# events.
 * Init must run before Buy or ShowMoreGame. It fetches the Java singleton and current activity
 * into static fields, then passes appId, appKey and the activity to the Java setup on the Android
 * UI thread. Buy registers this GameObject's name and two method names as the callback target,
 * then places the order on the UI thread; the callbacks raise PurchaseSuccessEvent or
 * PurchaseFailEvent.
 */
using System;
using UnityEngine;

public class ChinaMobilePurchaseManager : MonoBehaviour
{
    public event EventHandler<EventArgs> PurchaseSuccessEvent;
    public event EventHandler<EventArgs> PurchaseFailEvent;

    private static ChinaMobilePurchaseManager mInstance = null;
    public static ChinaMobilePurchaseManager instance
    {
        get
        {
            // Searches the scene on every access; a created object is named after the type,
            // matching the callback name passed in Buy.
            mInstance = FindObjectOfType(typeof(ChinaMobilePurchaseManager)) as ChinaMobilePurchaseManager;

            if (mInstance == null)
            {
                mInstance = new GameObject("" + typeof(ChinaMobilePurchaseManager)).AddComponent<ChinaMobilePurchaseManager>();
            }
            return mInstance;
        }
    }

    public static AndroidJavaClass iapManagerClass;
    public static AndroidJavaObject iapManagerObject;
    public static AndroidJavaObject activity;

    /// <summary>
    /// Read when Init's UI-thread action runs, so both must be set before then.
    /// </summary>
    public string appId; 
    public string appKey; 

    // Use this for initialization
    void Start()
    {
        // Kept across scene loads so the callback target can still be found by name.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init()
    {
        iapManagerClass = new AndroidJavaClass("cn.evrevio.MMSmsIapManager");
        iapManagerObject = iapManagerClass.CallStatic<AndroidJavaObject>("GetInstance");

        Debug.Log("iapManagerObject -- " + iapManagerObject.GetRawObject());
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("activity -- " + activity);
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            Debug.Log("runOnUiThread of " + activity + "-- " + activity.GetRawObject() + "  -- " + iapManagerObject.GetRawObject());
            iapManagerObject.Call("SetupSMSIap", appId, appKey, activity);
        }));
    }

    public void Buy(string alias, string desc)
    {
        Debug.Log("buy " + alias + " " + desc + " ");
        // This name must equal the GameObject's name for callbacks to reach OnPurchaseSuccess and
        // OnPurchaseFail.
        iapManagerObject.Call("SetPurchaseCallback", "ChinaMobilePurchaseManager", "OnPurchaseSuccess", "OnPurchaseFail");

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            iapManagerObject.Call("Order", alias, desc);  
        }));
    }

    public void ShowMoreGame()
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            iapManagerObject.Call("ShowMoreGame");
        }));
    }

    public void OnPurchaseSuccess(string info)
    {
        Debug.Log("" + this + " OnPurchaseSuccess");
        // The info string from Java is dropped; listeners get EventArgs.Empty.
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
