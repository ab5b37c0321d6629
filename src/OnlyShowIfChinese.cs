using UnityEngine;

public class OnlyShowIfChinese : MonoBehaviour {

    private bool isChinese;
	// Use this for initialization
	void Start () {
        // Checked once in Start; once the object is deactivated, this script does not run again to
        // re-show it.
        isChinese = (Localisation.GetLanguage() == SystemLanguage.Chinese);
        if (isChinese)
        {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
