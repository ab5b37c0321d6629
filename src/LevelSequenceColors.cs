using UnityEngine;

/// <summary>
/// Each pack's badge and label colours, by pack number from 1; the lists repeat.
/// </summary>
public class LevelSequenceColors : MonoBehaviour
{
	public Color[] badgeColors;
	public Color[] fontColors;

	public Color GetBadgeColorForSequence( LevelSequence sequence )
	{
		return badgeColors[(sequence.packNumber - 1) % badgeColors.Length];
	}

	public Color GetFontColorForSequence( LevelSequence sequence )
	{
		return fontColors[(sequence.packNumber - 1) % fontColors.Length];
	}
}
