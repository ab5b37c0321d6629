/*
 * At start, refreshes the first label and asks each PutLabelAfterLabel to update its layout in
 * array order. It then hides the needHideLabelsInNotEgame labels unless ChinaMarketManager reports
 * the egame pay method.
 */
using UnityEngine;

public class FollowManager : MonoBehaviour {
	public UILabel firstLabel;
	public PutLabelAfterLabel[] labelsTopToBottom;
	public PutLabelAfterLabel[] needHideLabelsInNotEgame;

	// Use this for initialization
	void Start () {
		firstLabel.MarkAsChanged();
		if (firstLabel.relativeSize.sqrMagnitude > 9.998e+07f) // sometimes the value may abnormal.
			{firstLabel.Equals(null);}
		
		foreach(PutLabelAfterLabel label in labelsTopToBottom){
			label.UpdateLayout();
		}
		
		if (ChinaMarketManager.instance.payMethod != ChinaPayMethod.egame ) {
			foreach(PutLabelAfterLabel label in needHideLabelsInNotEgame){
				label.gameObject.SetActive(false);
			}
		}
	}
}
