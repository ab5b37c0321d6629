/*
 * Bridges Unity to an Android Java payment class through JNI and turns its purchase results into
 * C# events. Init must run first: it stores the Java singleton and current activity in static
 * fields and runs setup on the Android UI thread. Buy and ShowMoreGame use those fields. Buy
 * registers the GameObject name and method names used for callbacks, which arrive in
 * OnPurchaseSuccess or OnPurchaseFail and raise the matching event.
 */
using System;
using UnityEngine;

public class ChinaEgamePurchaseManager : MonoBehaviour {
    public event EventHandler<EventArgs> PurchaseSuccessEvent;
    public event EventHandler<EventArgs> PurchaseFailEvent;

    private static ChinaEgamePurchaseManager mInstance = null;
    public static ChinaEgamePurchaseManager instance
    {
        get
        {
            // Searches the scene on every access and creates a GameObject only when none exists,
            // named after the type to match the name Buy registers for callbacks.
            mInstance = FindObjectOfType(typeof (ChinaEgamePurchaseManager)) as ChinaEgamePurchaseManager;

            if(mInstance == null)
            {
                mInstance = new GameObject("" + typeof(ChinaEgamePurchaseManager)).AddComponent<ChinaEgamePurchaseManager>();
            }
            return mInstance;
        }
    }

    public static AndroidJavaClass iapManagerClass;
    public static AndroidJavaObject iapManagerObject;
    public static AndroidJavaObject activity;

	// Use this for initialization
	void Start () {
        // Kept across scene loads so the callback target can still be found by name.
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Init()
    {
        iapManagerClass = new AndroidJavaClass("cn.evrevio.EgamePayManager");
        iapManagerObject = iapManagerClass.CallStatic<AndroidJavaObject>("GetInstance");
        
        Debug.Log("iapManagerObject -- " + iapManagerObject.GetRawObject());
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("activity -- " + activity);
        // Java setup is posted to the activity's UI thread instead of running on Unity's thread.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            Debug.Log("runOnUiThread of " + activity + "-- " + activity.GetRawObject() + "  -- " + iapManagerObject.GetRawObject());  
            iapManagerObject.Call("SetupEgame", activity, activity);  
        }));
    }

    public void Buy(string alias, string desc)
    {
        iapManagerObject.Call("SetPurchaseCallback", "ChinaEgamePurchaseManager", "OnPurchaseSuccess", "OnPurchaseFail");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            iapManagerObject.Call("Buy", alias, desc);  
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
        Debug.Log(""+ this + " OnPurchaseSuccess");
        // The info string is not passed on; subscribers get EventArgs.Empty.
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
