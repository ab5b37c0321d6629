using UnityEngine;

/// <summary>
/// The hand that hints where to tap; an interruption hides it until it is retriggered.
/// </summary>
public class HandyHint : MonoBehaviour
{
	public GameObject hintHand;

	bool wasInterrupted;

	public void InteruptHandHint()
	{
		if ( hintHand.activeSelf ) {
			hintHand.SetActive(false);
			wasInterrupted = true;
		}
	}

	public void CheckToRetriggerHandHint()
	{
		if ( wasInterrupted ) {
			wasInterrupted = false;
			hintHand.SetActive(true);
		}
	}
}
