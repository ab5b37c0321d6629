using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Starts the menu scene with the China pay method given (default trial), then runs the
	/// commands read from standard input, one a line, until Application.Quit or their end.
	/// </summary>
	public static void Main(string[] args)
	{
		ChinaPayMethod payMethod = args.Length > 0 ? (ChinaPayMethod)Enum.Parse(typeof(ChinaPayMethod), args[0]) : ChinaPayMethod.trial;
		MenuStart.Start(payMethod);
		string command;
		while (!Application.isQuitRequested && (command = Console.ReadLine()) != null) {
			Console.WriteLine("> " + command);
			MenuStart.Execute(command);
		}
		// Unity saves PlayerPrefs when the application ends.
		PlayerPrefs.Save();
	}
}
