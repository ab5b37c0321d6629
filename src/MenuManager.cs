using UnityEngine;
using System;

/// <summary>
/// Which menu screen shows, and whether the menus take input. The level packs screen is the first;
/// opening a pack shows the level select screen for it.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public enum Screens { LevelPacks, LevelSelect }

	public GameObject levelPacksScreen;
	public GameObject levelSelectScreen;

	/// <summary>
	/// Set by the title screen, which is not part of this code.
	/// </summary>
	public static bool TitleScreenInputEnabled;

	public static event Action screenChanged;
	public static Screens CurrentScreen { get; private set; }
	public static LevelSequence CurrentLevelSequence { get; private set; }
	public static bool MenuInputEnabled { get; private set; }

	static MenuManager instance;

	void Awake()
	{
		instance = this;
		CurrentScreen = Screens.LevelPacks;
		MenuInputEnabled = true;
		ScreenViewMetricEvent.PostScreenViewEvent(ScreenViewMetricEvent.SCREEN.PACK_SELECT_SCREEN);
	}

	public static void DisableMenuInput()
	{
		MenuInputEnabled = false;
	}

	public static void EnableMenuInput()
	{
		MenuInputEnabled = true;
	}

	public static void GotoLevelSelectScreen( LevelSequence sequence, int packNumber )
	{
		CurrentLevelSequence = sequence;
		instance.levelPacksScreen.SetActive(false);
		instance.levelSelectScreen.SetActive(true);
		CurrentScreen = Screens.LevelSelect;
		if ( screenChanged != null ) {
			screenChanged();
		}
		ScreenViewMetricEvent.PostOpenedLevelPackScreen(packNumber);
	}
}
