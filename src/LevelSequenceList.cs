using UnityEngine;

/// <summary>
/// The menu's level sequences, in pack order.
/// </summary>
public class LevelSequenceList : MonoBehaviour
{
	public LevelSequence[] levelSequences;

	public LevelSequence GetLevelSequenceWithIdentifier( string productIdentifier )
	{
		foreach ( LevelSequence sequence in levelSequences ) {
			if ( sequence.productIdentifier == productIdentifier ) {
				return sequence;
			}
		}
		return null;
	}
}
