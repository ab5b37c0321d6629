using UnityEngine;

/// <summary>
/// One log message as DebugLogger keeps it.
/// </summary>
public class DebugMessage
{
	public string logString;
	public string stackTrace;
	public LogType type;

	public DebugMessage( string logString, string stackTrace, LogType type )
	{
		this.logString = logString;
		this.stackTrace = stackTrace;
		this.type = type;
	}
}
