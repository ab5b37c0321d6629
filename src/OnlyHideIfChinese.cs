using UnityEngine;

public class OnlyHideIfChinese : MonoBehaviour {
	
	private bool isChinese;
	// Use this for initialization
	void Start () {
		isChinese = (Localisation.GetLanguage() == SystemLanguage.Chinese);
		// Checked once in Start; later language changes are not applied.
		if(isChinese) {
			gameObject.SetActive(false);
		}else{
			gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
