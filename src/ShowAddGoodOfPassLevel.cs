/*
 * ShowAddGoldOfAmount adds 10 gold through UserResourceData and then raises ShowAddGoldOf. Each
 * subscribed instance shows "+ 10" in its popup and hides it hideTime seconds later.
 */
using UnityEngine;

public class ShowAddGoodOfPassLevel : MonoBehaviour {
	
	public GameObject noticePopup;
	public UILabel noticeLabel;
	public float  hideTime = 1f;
	public static event System.Action<int> ShowAddGoldOf;
	
	void Awake(){
		ShowAddGoldOf += ShowAddGold;

	}
	
	void OnDestroy(){
		ShowAddGoldOf -= ShowAddGold;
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
	
	void ShowAddGold(int amount){
		if(noticePopup!=null)
		{
			noticePopup.SetActive(true);
			noticeLabel.text="+ "+amount;
			Debug.Log ("+ "+amount);
			Invoke("HideNotice", hideTime);
		}
	}
	
	void HideNotice()
	{
		if(noticePopup!=null)
		{
			noticePopup.SetActive(false);
		}
	}
	
	public static void ShowAddGoldOfAmount(){
		int amount = 10;
		// Gold is added even when no instance is listening, for example under non-Chinese
		// languages, where the component removes itself.
		UserResourceData.instance.UpdateGold(amount);
		if(ShowAddGoldOf!=null){
			ShowAddGoldOf(amount);
		}
	}
	
}
