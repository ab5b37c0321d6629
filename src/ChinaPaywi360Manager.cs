/*
 * Starts in-app payments and balance checks through an Android Java payment wrapper, and turns the
 * string results it gets back into C# events or a stored balance. Pay and CheckBalance each look
 * up the wrapper class and the current Unity activity, then make the Java call on the Android UI
 * thread. Each call also passes this GameObject's name and the name of the method that should
 * receive the result. OnPayResult maps the returned code to PurchaseSuccessEvent or
 * PurchaseFailEvent, and OnGetBalance stores the parsed number in balance.
 */
using UnityEngine;
using System;

// 360 support
public class ChinaPaywi360Manager : MonoBehaviour
{
    void Start()
    {
        // Keeps the object alive across scene loads, so the named callbacks still have a receiver
        // after a level change.
        DontDestroyOnLoad(gameObject);
    }

    public String sellerUserId = "uc-sampleuser";
    public String alias = "test";
    public String appId = "YOUR_APP_ID";
    public String appKey = "YOUR_APP_KEY";
    public int balance = 0;
    public event EventHandler<EventArgs> PurchaseSuccessEvent;
    public event EventHandler<EventArgs> PurchaseFailEvent;
    /// <summary>
    /// These are static and are reassigned at the start of every Pay and CheckBalance call, so they
    /// hold whatever the latest call looked up.
    /// </summary>
    public static AndroidJavaClass iapManagerClass = null;
    public static AndroidJavaObject activity = null;
	
	static ChinaPaywi360Manager mInstance = null;

    /// <summary>
    /// Searches the scene for the component on every access; if none exists, it creates a
    /// GameObject named "ChinaPaywi360Manager", the same name Pay and CheckBalance pass as the
    /// callback target.
    /// </summary>
    public static ChinaPaywi360Manager instance {
		get {
			mInstance = (ChinaPaywi360Manager) FindObjectOfType(typeof (ChinaPaywi360Manager));
			if (mInstance == null) {
				GameObject go = new GameObject();
				go.name = typeof(ChinaPaywi360Manager).ToString();
				mInstance = go.AddComponent<ChinaPaywi360Manager>();
			}
			return mInstance;
		}
	}

    public void Pay(String productName,int sum)
    {
        iapManagerClass = new AndroidJavaClass("com.wi360.pay.sdk.Wi360PayWrapper");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = player.GetStatic<AndroidJavaObject>("currentActivity");

        // The wrapper call is posted to the Android UI thread through runOnUiThread instead of
        // being made on Unity's thread.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            Debug.Log("runOnUiThread Pay");
            iapManagerClass.CallStatic("Pay", new object[]{
                activity,//Activity
                appId,
                appKey,
                productName,
                sum,
                alias,
                sellerUserId,

                "ChinaPaywi360Manager",
                "OnPayResult"
            });
        }));
    }

    /// <summary>
    /// Code "0" raises PurchaseSuccessEvent and any other integer, such as "-1", raises
    /// PurchaseFailEvent; a non-numeric string makes int.Parse throw before either event fires.
    /// </summary>
    public void OnPayResult(string code)
    {
        int codeVal = int.Parse(code);
        Debug.Log("OnPayResult " + code);
        if (codeVal == 0)
        {
            OnPurchaseSuccess(string.Empty);

        }else
        {
            OnPurchaseFail(string.Empty);
        }
    }
	
	public void OnPurchaseSuccess (string info)
	{
		Debug.Log(this + " OnPurchaseSuccess");
		OnPurchaseSuccessEvent (EventArgs.Empty);
	}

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

    public void CheckBalance()
    {
        iapManagerClass = new AndroidJavaClass("com.wi360.pay.sdk.Wi360PayWrapper");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = player.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            Debug.Log("runOnUiThread Pay");
            iapManagerClass.CallStatic("IsBalanceDue", new object[]{
                activity,//Activity
                appId,
                appKey,
                "ChinaPaywi360Manager",
                "OnGetBalance"
            });
        }));
    }

    /// <summary>
    /// Overwrites the balance field with the parsed value; a non-numeric string throws a
    /// FormatException and leaves balance unchanged.
    /// </summary>
    public void OnGetBalance(string balance)
    {
        Debug.Log(this + " OnGetBalance"+balance);
        this.balance = int.Parse(balance);
    }

}
