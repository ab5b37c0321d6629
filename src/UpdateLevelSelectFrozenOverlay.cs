/*
 * Shows the frozen overlay on a level select button while the level is locked and hides it once
 * the level is unlocked. It rechecks after the button initialises and on each store or cloud
 * update.
 */
using UnityEngine;

[RequireComponent(typeof (LevelSelectButton))]
public class UpdateLevelSelectFrozenOverlay : MonoBehaviour {
	
	
	public LevelSelectButton lsb;
	public GameObject overlayGO;
	public bool showOverlay = true;
	
	protected void Awake(){
		StoreKit.storeKitUpdated += Resync;			
		iCloudSync.iCloudUpdated += Resync;	
		// The button is fetched in Awake because OnPostInit must be subscribed here, before Start
		// runs.
		if(!lsb) lsb = GetComponent<LevelSelectButton>();
		lsb.OnPostInit += Resync;
	}
	
	protected void OnDestroy(){
		StoreKit.storeKitUpdated -= Resync;				
		iCloudSync.iCloudUpdated -= Resync;				
		lsb.OnPostInit -= Resync;				
	}
	
	// Use this for initialization
	void Start () {
		if(Localisation.GetLanguage() == SystemLanguage.Chinese) {
			if(!lsb){
				lsb = gameObject.GetComponent<LevelSelectButton>();
			}
			if(!lsb){
				Debug.Log("Can't find component. do nothing");
			}else{
			}
		}else{
		}
		if (Localisation.GetLanguage() != SystemLanguage.Chinese) {
			// Non-Chinese languages remove the component, and its OnDestroy then unsubscribes all
			// three handlers.
			Destroy(this);
		}
	}
	
	private void Resync(){
		if(lsb!=null){
			if(!lsb.IsLevelLocked()){
				overlayGO.SetActive(false);
				showOverlay = false;
			}else{
				overlayGO.SetActive(true);
			}
		}else{
			Debug.Log("level select button should do nothing");
		}
	}
	
	void Update () {
	}
}
