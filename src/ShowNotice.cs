/*
 * Shows a timed notice popup with a chosen text and one chosen button, controlled from anywhere
 * through the static ShowNoticeOfInfo and HideNoticeOfThis calls.
 */
using UnityEngine;

public class ShowNotice : MonoBehaviour {
	
	public GameObject noticePopup;
	public UILabel noticeLabel;
	public GameObject[] btnObject;
	bool isShowing = false;
	
	public static event System.Action<string, int> ShowNoticeOf;
	public static event System.Action HideNotice;

	void Awake(){
		ShowNoticeOf += ShowPopup;
		HideNotice += HidePopup;
	}
	
	void OnDestroy(){
		ShowNoticeOf -= ShowPopup;
		HideNotice -= HidePopup;
	}
	
	// Use this for initialization
	void Start () {
		if (Localisation.GetLanguage() != SystemLanguage.Chinese) {
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void ShowPopup(string info, int showBtn){

		// A call while the notice is already up closes it and drops the new text instead of
		// replacing it.
		if (isShowing) { 
			HidePopup();
			return; 
		}
		
		if(noticePopup){
			noticePopup.SetActive(true);
			
			// claim the original position
			Vector3 pos = noticeLabel.transform.localPosition;
			
			noticeLabel.text = info;
			
			noticeLabel.transform.localPosition = pos;
			
			isShowing = true;

			// hide the button first
			foreach (GameObject obj in btnObject)
			{
				// All buttons are hidden first, so only the btnObject entry at index showBtn (0 by
				// default) ends up active; an index outside the array throws.
				obj.SetActive(false);
			}
			
			// give certain button to show
			btnObject[showBtn].SetActive(true);
			
		}
		try
		{
			// Cancels any pending hide so the five-second timer restarts from this call.
			CancelInvoke("HidePopup");
			Invoke("HidePopup", 5f);
		}
		catch(System.Exception)
		{
		}
	}
	

	
	void HidePopup(){
		if(noticePopup){
			noticePopup.SetActive(false);
			isShowing = false;
		}
	}
	
	public static void ShowNoticeOfInfo(string info, int showBtn=0){
		if(ShowNoticeOf!=null){
			ShowNoticeOf(info, showBtn);
		}
	}
	
	public static void HideNoticeOfThis(){
		if(HideNotice!=null){
			HideNotice();
		}
	}
	
}
