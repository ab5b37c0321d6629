using UnityEngine;

public class RevealPopup : MonoBehaviour {
	
	public GameObject popupContainer;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		popupContainer.SetActive(!popupContainer.activeSelf);
	}
	
	void OnDisable(){
		// Disabling the button also closes its popup, so the popup never stays open on its own.
		popupContainer.SetActive(false);
	}
	
}
