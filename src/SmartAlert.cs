/*
 * CreateAlertDialog puts the dialog's texts on a new GameObject. ShowAlert listens for the message
 * box's button and shows it, and the answer turns the state from Waiting into OK or Cancel.
 * Callers poll HasResponse, then read the answer once with GetResponseAndDie.
 */
using UnityEngine;

/// <summary>
/// A dialog on its own GameObject, shown through WP8Library.MessageBox; its answer is kept until
/// GetResponseAndDie.
/// </summary>
public class SmartAlert : MonoBehaviour
{
	public enum State { Waiting, OK, Cancel }

	string title;
	string message;
	string okButton;
	string cancelButton;
	State state = State.Waiting;

	public static SmartAlert CreateAlertDialog( string title, string message, string okButton, string cancelButton = null )
	{
		SmartAlert alert = new GameObject("SmartAlert").AddComponent<SmartAlert>();
		alert.title = title;
		alert.message = message;
		alert.okButton = okButton;
		alert.cancelButton = cancelButton;
		return alert;
	}

	public void ShowAlert()
	{
		Debug.Log("SmartAlert: " + title + " | " + message + " | " + okButton + " | " + cancelButton);
		WP8Library.MessageBox.OnMessageBoxButtonSelected += ButtonSelected;
		WP8Library.MessageBox.Show(message, title, okButton, cancelButton);
	}

	void ButtonSelected( bool isOk )
	{
		WP8Library.MessageBox.OnMessageBoxButtonSelected -= ButtonSelected;
		state = isOk ? State.OK : State.Cancel;
	}

	public bool HasResponse()
	{
		return state != State.Waiting;
	}

	public State GetResponseAndDie()
	{
		Destroy(gameObject);
		return state;
	}

	void OnDestroy()
	{
		// Drops the listener when the object goes before any button was pressed, so the message
		// box cannot call back into a destroyed alert.
		WP8Library.MessageBox.OnMessageBoxButtonSelected -= ButtonSelected;
	}
}
