/*
 * On each left mouse button press, Update calls PLAY for every PlayAnim entry in array order,
 * starting each entry's named clip on its SmoothMoves BoneAnimation.
 */
using UnityEngine;

using SmoothMoves;

public class ClickToPlay : MonoBehaviour
{
	[System.Serializable]
	public class PlayAnim
	{
		public BoneAnimation boneAnimation; 
		public string animToPlay;
	}
	
	public PlayAnim[] playAnimations;
	
	public void PLAY(PlayAnim play){
		play.boneAnimation.Play(play.animToPlay);
	}
	
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			for(int i=0; i<playAnimations.Length; ++i){
				PLAY(playAnimations[i]);
			}
		}	
	}
}
