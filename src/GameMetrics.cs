using UnityEngine;

/// <summary>
/// Analytics events. They are written to the log, in the analytics service's place.
/// </summary>
public class GameMetrics
{
	public static void SendEvent( string eventName )
	{
		Debug.Log("GameMetrics: " + eventName);
	}

	public static void SendEvent( string eventName, string parameterName, string parameterValue )
	{
		Debug.Log("GameMetrics: " + eventName + " (" + parameterName + ": " + parameterValue + ")");
	}
}
