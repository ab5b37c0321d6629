// Stand-ins for the Java side that the China payment managers reach through the Android bridge:
// Unity's player activity and the four carriers' payment SDKs. They are billing services, so every
// purchase answers unpaid, back through UnitySendMessage to the callback the manager named; only a
// test's own call (PaymentSdk.answerPaid) makes them answer paid.
using UnityEngine;

namespace AndroidStandIns
{
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null) {
				Debug.LogWarning("UnitySendMessage: object " + objectName + " not found");
				return;
			}
			target.SendMessage(methodName, message);
		}
	}

	public class Activity
	{
		public void runOnUiThread(AndroidJavaRunnable runnable)
		{
			runnable();
		}
	}

	public abstract class PaymentSdk
	{
		/// <summary>
		/// For tests only: the SDKs answer paid while this is set.
		/// </summary>
		public static bool answerPaid;

		string callbackObject;
		string successMethod;
		string failMethod;

		public void SetPurchaseCallback(string objectName, string onSuccess, string onFail)
		{
			callbackObject = objectName;
			successMethod = onSuccess;
			failMethod = onFail;
		}

		protected void Answer(string item)
		{
			Debug.Log(GetType().Name + " answers " + (answerPaid ? "paid" : "unpaid") + " for " + item);
			UnityPlayer.UnitySendMessage(callbackObject, answerPaid ? successMethod : failMethod, item);
		}
	}

	public class EgamePayManager : PaymentSdk
	{
		static readonly EgamePayManager instance = new EgamePayManager();

		public static EgamePayManager GetInstance()
		{
			return instance;
		}

		public void SetupEgame(object activity, object context)
		{
			Debug.Log("EgamePayManager set up");
		}

		public void Buy(string alias, string desc)
		{
			Answer(alias + " " + desc);
		}

		public void ShowMoreGame()
		{
			Debug.Log("EgamePayManager shows more games");
		}
	}

	public class MMSmsIapManager : PaymentSdk
	{
		static readonly MMSmsIapManager instance = new MMSmsIapManager();

		public static MMSmsIapManager GetInstance()
		{
			return instance;
		}

		public void SetupSMSIap(string appId, string appKey, object activity)
		{
			Debug.Log("MMSmsIapManager set up");
		}

		public void Order(string alias, string desc)
		{
			Answer(alias + " " + desc);
		}

		public void ShowMoreGame()
		{
			Debug.Log("MMSmsIapManager shows more games");
		}
	}

	public class LibUniPay : PaymentSdk
	{
		static readonly LibUniPay instance = new LibUniPay();

		public static LibUniPay GetInstance()
		{
			return instance;
		}

		public void SetupUniPay(object activity, object context)
		{
			Debug.Log("LibUniPay set up");
		}

		public void Buy(string alias)
		{
			Answer(alias);
		}
	}

	/// <summary>
	/// Answers with a result code, "0" for paid, and a balance of 0.
	/// </summary>
	public class Wi360PayWrapper : PaymentSdk
	{
		public static void Pay(object activity, string appId, string appKey, string productName, int sum, string alias, string sellerUserId, string objectName, string methodName)
		{
			Debug.Log("Wi360PayWrapper answers " + (answerPaid ? "paid" : "unpaid") + " for " + productName + " " + sum);
			UnityPlayer.UnitySendMessage(objectName, methodName, answerPaid ? "0" : "1");
		}

		public static void IsBalanceDue(object activity, string appId, string appKey, string objectName, string methodName)
		{
			UnityPlayer.UnitySendMessage(objectName, methodName, "0");
		}
	}
}
