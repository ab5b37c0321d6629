/*
 * Shows an on-screen log overlay in debug builds. It hooks Unity's log callback, keeps only the
 * five most recent messages, and draws them below any static persistent messages. OnEnable either
 * destroys the object or registers HandleLog. OnDisable clears both collections and unregisters
 * the callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DebugLogger : MonoBehaviour {
	
	public bool loggerEnabled = false;
	const int MESSAGES_TO_DISPLAY = 5;
	/// <summary>
	/// Holds at most MESSAGES_TO_DISPLAY entries: AddMessage drops the oldest before adding, so a
	/// sixth message evicts the first.
	/// </summary>
	Queue<DebugMessage> messages = new Queue<DebugMessage>(MESSAGES_TO_DISPLAY);
	/// <summary>
	/// Static, so AddPersistentMessage works without an instance; the list is shared by all
	/// instances and wiped whenever any instance is disabled.
	/// </summary>
	static List<string> persistentMessages = new List<string>(); 
	void OnEnable()
	{
		if ( !loggerEnabled || !Debug.isDebugBuild ) {
			Destroy(this.gameObject);
			return;
		}
		Application.RegisterLogCallback(HandleLog);
	}
	
	void OnDisable()
	{
		persistentMessages.Clear();
		messages.Clear();
		Application.RegisterLogCallback(null);
	}
	public static void AddPersistentMessage( string message )
	{
		persistentMessages.Add(message);
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		AddMessage(logString, stackTrace, type);
	}
	
	void AddMessage(string logString, string stackTrace, LogType type)
	{
		if ( messages.Count >= MESSAGES_TO_DISPLAY ) {
			messages.Dequeue();
		}
		messages.Enqueue( new DebugMessage(logString, stackTrace, type) );
	}
	
	void OnGUI()
	{
		// OnGUI runs for several event types each frame, so labels are drawn only on Repaint.
		if ( Event.current.type != EventType.Repaint ) {
			return;
		}
		
		float y = 0;

		foreach ( string msg in persistentMessages ) {
			GUI.contentColor = Color.blue;
			float height = GUI.skin.label.CalcHeight(new GUIContent(msg), Screen.width);
			GUI.Label(new Rect(0, y, Screen.width, height), msg);
			// The running y stacks each label directly under the previous one; heights of 20 and
			// 40 place the third label at y=60.
			y += height;
		}
		foreach ( DebugMessage msg in messages ) {

			// Any log type not matched below keeps Color.clear and so draws invisibly.
			Color	color = Color.clear;
			switch ( msg.type ) {
			case LogType.Log:
				color = Color.black;
				break;
			case LogType.Warning:
				color = Color.yellow;
				break;
			case LogType.Error:
			case LogType.Assert:
			case LogType.Exception:
				color = Color.red;
				break;
			}
			GUI.contentColor = color;
			float height = GUI.skin.label.CalcHeight(new GUIContent(msg.logString), Screen.width);
			GUI.Label(new Rect(0, y, Screen.width, height), msg.logString);
			y += height;
		}
	}
}
