using UnityEngine;
using System;

public class Alert
{
	/// <summary>
	/// Asks through WP8Library.MessageBox, then sends the chosen button's method to the named
	/// object.
	/// </summary>
	public static void ShowConfirmAlert( string title, string message, string cancelButton, string okButton, string objectName, string cancelMethod, string confirmMethod )
	{
		Debug.Log("Alert: " + title + " | " + message + " | " + okButton + " | " + cancelButton);
		Action<bool> answered = null;
		answered = delegate( bool isOk ) {
			WP8Library.MessageBox.OnMessageBoxButtonSelected -= answered;
			GameObject.Find(objectName).SendMessage(isOk ? confirmMethod : cancelMethod);
		};
		WP8Library.MessageBox.OnMessageBoxButtonSelected += answered;
		WP8Library.MessageBox.Show(message, title, okButton, cancelButton);
	}
}
