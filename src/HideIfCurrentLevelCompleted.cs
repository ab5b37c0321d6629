using UnityEngine;

public class HideIfCurrentLevelCompleted : MonoBehaviour {
	
	public UISprite sprite;
	
	void Awake(){
		// Subscribed in Awake and removed in OnDestroy, so Hide also runs while the object is
		// disabled.
		LevelTransition.levelAlreadyCompleted += Hide;
	}
	
	void OnDestroy(){
		LevelTransition.levelAlreadyCompleted -= Hide;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnabled(){
	}
	
	void Hide(){
		// Hides by tinting the material clear, not by deactivating the object.
		sprite.material.color = Color.clear;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
