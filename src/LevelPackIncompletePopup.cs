/*
 * Lets any code open the incomplete-pack popup through the static BroadcastPopup, which reaches
 * the ShowPopup handler of every live instance.
 */
using UnityEngine;

public class LevelPackIncompletePopup : MonoBehaviour {
	
	public GameObject incompletePopup;
	
	public static event System.Action ShowPackIncompletePopup;
	
	void Awake(){
		ShowPackIncompletePopup += ShowPopup;
	}
	
	void OnDestroy(){
		ShowPackIncompletePopup -= ShowPopup;
	}
	
	// Use this for initialization
	void Start () {
		if (Localisation.GetLanguage() != SystemLanguage.Chinese) {
			// Removing the component runs OnDestroy, which unsubscribes it, so after Start only
			// Chinese-language instances keep responding.
			Destroy (this);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ShowPopup(){
		if(incompletePopup){
			incompletePopup.SetActive(true);
		}
	}
	
	public static void BroadcastPopup(){
		if(ShowPackIncompletePopup!=null){
			ShowPackIncompletePopup();
		}
	}
}
