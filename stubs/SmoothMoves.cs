// Stand-in for SmoothMoves, the bone animation plug-in: BoneAnimation.Play logs the animation it
// would play.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public void Play(string animationName)
		{
			Debug.Log(name + " plays bone animation " + animationName);
		}
	}
}
