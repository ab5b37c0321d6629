using UnityEngine;

public class ChinaMarketShowMoreGame : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        // Hides this object unless the pay method is egame, so OnClick only reaches the egame
        // manager.
        if (ChinaMarketManager.instance.payMethod != ChinaPayMethod.egame)
        {
            gameObject.SetActive(false);
        }
    }

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        ChinaEgamePurchaseManager.instance.ShowMoreGame();
    }

}
