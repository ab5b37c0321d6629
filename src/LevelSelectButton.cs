using UnityEngine;
using System;

/// <summary>
/// A level's button on the level select screen, levelIndex counting from 0.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
	public int levelIndex;

	public event Action OnPostInit;

	void Start()
	{
		if ( OnPostInit != null ) {
			OnPostInit();
		}
	}

	/// <summary>
	/// Locked when the level comes after the first uncompleted level of the pack being shown.
	/// </summary>
	public bool IsLevelLocked()
	{
		return levelIndex > MenuManager.CurrentLevelSequence.GetCompletedLevelCount();
	}
}
