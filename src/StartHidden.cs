using UnityEngine;

public class StartHidden : MonoBehaviour {
	
	public GameObject target;
	
	// Use this for initialization
	void Start () {
		// Hides target once at start; target must be assigned in the inspector.
		HideTarget();
	}
	
	void HideTarget(){
		Debug.Log("should hide the hints popup");
		target.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
