/*
 * Adjusts a UILabel's scale and position for the current language. Start makes the label pixel
 * perfect and records its original scale and position. After waiting until the end of the frame,
 * it multiplies the scale and offsets the position using the entry that matches
 * Localisation.GetLanguage(), or using the unknown values when no entry matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UILabel))]
public class LanguageSpecificLabelTransform : MonoBehaviour {
	public SystemLanguage[] languages;
	/// <summary>
	/// These arrays are parallel to languages by index, so scale and pos need at least as many
	/// entries as languages.
	/// </summary>
	public Vector3[] scale;
	public Vector3[] pos;
	/// <summary>
	/// If left at its zero default, unknownScale shrinks the label to nothing for unlisted
	/// languages.
	/// </summary>
	public Vector3 unknownScale;
	public Vector3 unknownPos;
	
	private UILabel label;
	private Vector3 originalScale;
	private Vector3 originalPos;
	
	void Start () {
		if (label == null) {
			label = GetComponent<UILabel>();
			label.MakePixelPerfect();
			originalScale = label.transform.localScale;
			originalPos = label.transform.localPosition;
		}
		StartCoroutine(WaitUntilEndOfFrameAndApplyScale());
	}
	
	IEnumerator WaitUntilEndOfFrameAndApplyScale() {
		yield return new WaitForEndOfFrame();
		UpdateScale();
	}
	
	void UpdateScale () {
		int index = GetLanguageIndex();
		if (index != -1) {
			// Example: an original scale of (20, 20, 1) and a scale entry of (0.8, 1, 1) give (16,
			// 20, 1); pos is added, not multiplied.
			label.transform.localScale = new Vector3(originalScale.x * scale[index].x,originalScale.y * scale[index].y,originalScale.z * scale[index].z);
			label.transform.localPosition = new Vector3(originalPos.x + pos[index].x,originalPos.y + pos[index].y,originalPos.z + pos[index].z);
		}
		else {
			label.transform.localScale = new Vector3(originalScale.x * unknownScale.x,originalScale.y * unknownScale.y,originalScale.z * unknownScale.z);
			label.transform.localPosition = new Vector3(originalPos.x + unknownPos.x,originalPos.y + unknownPos.y,originalPos.z + unknownPos.z);
		}
	}
	
	int GetLanguageIndex() {
		for (int index = 0; index < languages.Length; index++) {
			if (languages[index] == Localisation.GetLanguage()) { 
				return index; 
			}	
		}
		return -1;
	}
}
