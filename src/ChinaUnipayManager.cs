/*
 * Drives an Android Java payment library through a singleton object. Init fetches that object and
 * the current activity, then runs the library's setup on the UI thread. Buy registers this
 * GameObject's name and two method names as the result callbacks, then starts the purchase. The
 * library's answer arrives at OnPurchaseSuccess or OnPurchaseFail, which re-raise it as
 * PurchaseSuccessEvent or PurchaseFailEvent with empty arguments.
 */
using UnityEngine;
using System;

/// <summary>
/// China unipay manager. launch purchase export Purchase success event and purchase fail event. 
/// </summary>
public class ChinaUnipayManager : MonoBehaviour
{
	void Start ()
	{
		// Survives scene loads so that the callback target named in Buy keeps existing.
		DontDestroyOnLoad (gameObject);
	}

	void Update ()
	{
	}

    public event EventHandler<EventArgs> PurchaseSuccessEvent;
    public event EventHandler<EventArgs> PurchaseFailEvent;
	 
	public static AndroidJavaClass iapManagerClass = null;
    public static AndroidJavaObject iapManagerObject = null;
    public static AndroidJavaObject activity = null;

    static ChinaUnipayManager mInstance = null;

    public static ChinaUnipayManager instance {
		get {
			mInstance = (ChinaUnipayManager) FindObjectOfType(typeof (ChinaUnipayManager));
			if (mInstance == null) {
				GameObject go = new GameObject();
				go.name = typeof(ChinaUnipayManager).ToString();
				mInstance = go.AddComponent<ChinaUnipayManager>();
			}
			return mInstance;
		}
	}

    /// <summary>
    /// Must run before Buy, because Buy uses iapManagerObject and activity, which stay null until
    /// this method fills them.
    /// </summary>
    public void Init()
    {
        iapManagerClass = new AndroidJavaClass("cn.legame.LibUniPay");
        iapManagerObject = iapManagerClass.CallStatic<AndroidJavaObject>("GetInstance");
        Debug.Log("iapManagerObject -- " + iapManagerObject.GetRawObject());

        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("activity -- " + activity);

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            Debug.Log("runOnUiThread of " + activity + "-- " + activity.GetRawObject() + "  -- " + iapManagerObject.GetRawObject());
            iapManagerObject.Call("SetupUniPay", activity, activity);

        }));
    }

    public void Buy(String alias, String desc)
    {
        // The callbacks are registered on every Buy call and on the calling thread; only the
        // purchase itself is posted to the UI thread.
        iapManagerObject.Call("SetPurchaseCallback", "ChinaUnipayManager", "OnPurchaseSuccess", "OnPurchaseFail");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            iapManagerObject.Call("Buy", alias);
        }));
    }

	public void OnPurchaseSuccess (string info)
	{
		Debug.Log(this + " OnPurchaseSuccess");
		OnPurchaseSuccessEvent (EventArgs.Empty);
	}

	/// <summary>
	/// Subscribers receive only the sender and EventArgs.Empty; with no handler attached, the call
	/// does nothing.
	/// </summary>
	protected virtual void OnPurchaseSuccessEvent (EventArgs e)
	{
		if (PurchaseSuccessEvent != null) {
			PurchaseSuccessEvent (this, e);
		}
	}

	public void OnPurchaseFail (string info)
	{
		Debug.Log(this + " OnPurchaseFail");
		OnPurchaseFailEvent (EventArgs.Empty);
	}

	protected virtual void OnPurchaseFailEvent (EventArgs e)
	{
		if (PurchaseFailEvent != null) {
			PurchaseFailEvent (this, e);
		}
	}
}
