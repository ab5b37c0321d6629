/*
 * Removes the frozen lock from a level pack button once its pack is unlocked, on Chinese-language
 * devices only. Start and every store or cloud update event check the pack through
 * MenuButtonLevelPack. The first time the pack is found unlocked, the thaw animation plays before
 * the lock object is hidden; later checks hide the lock directly.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (MenuButtonLevelPack))]
public class UpdateLevelPackFrozenLock : MonoBehaviour {
	
	private bool isChinese;
	public MenuButtonLevelPack mblp;
	public OnClickFadeOverlay ocfo;
	public string levelPackId;
	
	public Animation thawAnimation;
	public GameObject lockGO;
	
	private bool hasAnimated;
	
	protected void Awake(){
		StoreKit.storeKitUpdated += Resync;			
		iCloudSync.iCloudUpdated += Resync;	
	}
	
	protected void OnDestroy(){
		StoreKit.storeKitUpdated -= Resync;				
		iCloudSync.iCloudUpdated -= Resync;	
	}

	// Use this for initialization
	void Start () {
		isChinese = (Localisation.GetLanguage() == SystemLanguage.Chinese);
		if(isChinese) {
			// Destroying the OnClickFadeOverlay component removes its click response from this
			// button.
			Destroy(ocfo); // no click detect. while play game
			if(!mblp){
				mblp = gameObject.GetComponent<MenuButtonLevelPack>();
				if(!mblp){
					lockGO.SetActive(false);
				}
			}
			if(mblp){
				levelPackId = mblp.GetLevelSequence.productIdentifier;
				CheckIfVisible();
			}
		}else{
			// Removing the component also runs OnDestroy, which drops the two event subscriptions.
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Resync(){
		CheckIfVisible();
	}
	
	private void CheckIfVisible(){
		if(mblp.GetLevelSequence.HasUnlockedPack()){
			if(!hasAnimated) // if animated should always hide
				StartCoroutine(AnimateThawing());
			else{
				HideLockSprites();
			}
		}
	}
	
	public IEnumerator AnimateThawing(){

		if(!hasAnimated){
			thawAnimation.Play();
			while(thawAnimation.isPlaying){
				yield return new WaitForEndOfFrame();
			}
		}
		HideLockSprites();
	}
	
	void HideLockSprites(){
		// Setting hasAnimated here is what makes later CheckIfVisible calls skip the animation.
		hasAnimated=true;
		lockGO.SetActive(false);
	}
}
