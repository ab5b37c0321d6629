/*
 * ShowNoticeOfInfo raises a static event that makes every live instance run a coroutine showing a
 * one-button purchase-success alert.
 */
using UnityEngine;
using System.Collections;

public class ShowBuyItemSuccess : MonoBehaviour {
	
	public GameObject successPrefab;
	
	public static event System.Action ShowNoticeOf;
	
	void Awake(){
		ShowNoticeOf += ShowPopup;
	}
	
	void OnDestroy(){
		ShowNoticeOf -= ShowPopup;
	}
	
	private void ShowPopup(){
		StartCoroutine(showConfirm());
	}
	
	/// <summary>
	/// Builds the alert and waits half a second before showing it. It then polls each frame until
	/// the alert has a response, waits another half second and destroys it.
	/// </summary>
	IEnumerator showConfirm(){
		SmartAlert alert = SmartAlert.CreateAlertDialog(Strings.BuyItemSuccessTitle,Strings.BuyItemSuccessContent, Strings.Confirm);
		yield return new WaitForSeconds(0.5f);
		alert.ShowAlert();
		while(!alert.HasResponse()) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0.5f);
		Destroy(alert.gameObject);
	}
	
	public static void ShowNoticeOfInfo(){
		if(ShowNoticeOf!=null){
			ShowNoticeOf();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
