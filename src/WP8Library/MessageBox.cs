/*
 * Show displays nothing and passes true to OnMessageBoxButtonSelected synchronously, before
 * returning.
 */
using System;

namespace WP8Library
{
	public class MessageBox
	{
		public static event Action<bool> OnMessageBoxButtonSelected;

		public static void Show(string message, string title, string okButton, string cancelButton)
		{
			// Without subscribers the event is null, so it is not raised.
			if (OnMessageBoxButtonSelected != null)
				OnMessageBoxButtonSelected(true);
		}
	}
}
