using UnityEngine;

/// <summary>
/// The scene's shared objects, found once: the menu's level sequences.
/// </summary>
public class ObjectCache : MonoBehaviour
{
	static ObjectCache instance;

	public LevelSequenceList menuLevelSequences;

	public static ObjectCache Instance {
		get {
			if ( instance == null ) {
				instance = FindObjectOfType(typeof(ObjectCache)) as ObjectCache;
			}
			return instance;
		}
	}
}
