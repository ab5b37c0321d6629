/*
 * Holds static Dialog and Assert methods that take a title, message and button label, or a
 * condition and message.
 */
using UnityEngine;

public class D
{
	public static void Dialog (string title, string message, string ok = "Ok")
	{
	}
	
	public static void Assert (bool condition, string message)
	{
	}
}
