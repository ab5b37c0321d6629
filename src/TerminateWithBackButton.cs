/*
 * Handles the Escape key, which Unity also reports for the Android back button, only on Android
 * and WP8; Awake removes the component on other platforms. Without showConfirmDialog, releasing
 * Escape quits at once. With it, and only while menu or title input is enabled, the key interrupts
 * any HandyHint and opens a confirm alert whose buttons call CancelQuit or ConfirmQuit on this
 * object by name.
 */
using UnityEngine;

public class TerminateWithBackButton : MonoBehaviour {

	public bool	showConfirmDialog = false;

	void Awake()
	{
		if(!DeviceUtils.IsAndroid && !DeviceUtils.IsWP8) {
			Destroy(this);
		}	
	}
	
	void Update () {
		if ( Input.GetKeyUp(KeyCode.Escape) ) {
			if ( showConfirmDialog ) {
				if ( MenuManager.MenuInputEnabled || MenuManager.TitleScreenInputEnabled ) {

					HandyHint hh = FindObjectOfType(typeof(HandyHint)) as HandyHint;
					if(hh != null)
						hh.InteruptHandHint();
					
					Alert.ShowConfirmAlert(DeviceUtils.IsWP8 ? Strings.QuitTitle : string.Empty, Strings.QuitMessage, Strings.Cancel, Strings.InfoDialogDismiss, this.gameObject.name, "CancelQuit", "ConfirmQuit");
				}
			}
			else {
				Application.Quit();
			}
		}
	}
	void CancelQuit() {
		HandyHint hh = FindObjectOfType(typeof(HandyHint)) as HandyHint;
		if(hh != null)
			hh.CheckToRetriggerHandHint();
	}
	void ConfirmQuit() {
		Application.Quit();
	}
}
