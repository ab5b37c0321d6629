using UnityEngine;

/// <summary>
/// The grid of level icons on an unlocked pack's button, numCols across from the top-left corner,
/// one unit a cell: one LevelIcon a level, showing its completed or its incompleted sprite.
/// </summary>
public class LevelPackIconsMesh : MonoBehaviour
{
	public int numCols = 5;
	public LevelIcon levelIconPrefab;

	public void BuildMeshes( LevelSequence sequence )
	{
		int completed = sequence.GetCompletedLevelCount();
		for ( int i = 0; i < sequence.boardData.Length; i++ ) {
			LevelIcon icon = Instantiate(levelIconPrefab) as LevelIcon;
			icon.name = (i + 1).ToString("00") + levelIconPrefab.name;
			icon.transform.parent = transform;
			icon.transform.localPosition = new Vector3(i % numCols + 0.5f, -(i / numCols) - 0.5f, 0f);
			icon.completedSprite.enabled = i < completed;
			icon.incompletedSprite.enabled = i >= completed;
		}
	}
}
