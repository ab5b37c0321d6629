using System;

/// <summary>
/// Raised by the in-level game when the player enters a level already completed. The in-level game
/// is not part of this code, so nothing here raises it.
/// </summary>
public class LevelTransition
{
	public static event Action levelAlreadyCompleted;
}
