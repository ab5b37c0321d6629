/*
 * Clones one level pack button per menu level sequence into the table when the screen wakes, and
 * keeps the clones for lookup by product identifier.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level packs screen: one MenuButtonLevelPack for each menu level sequence, named with its
/// two-digit pack number first, so that the table keeps them in pack order.
/// </summary>
public class LevelPacksScreen : MonoBehaviour
{
	public MenuButtonLevelPack menuButtonPrefab;
	public UITable table;
	public LevelSequenceColors sequenceColors;
	public UISprite unpurchasedOverlayPrefab;
	public Vector3 unpurchasedOverlayPosition;
	public UISprite purchasedOverlayPrefab;
	public Vector3 purchasedOverlayPosition;
	public UISprite tickPrefab;
	public Vector3 tickPosition;

	List<MenuButtonLevelPack> menuButtons = new List<MenuButtonLevelPack>();

	/// <summary>
	/// Runs when the scene root activates, after MenuScene has assigned every field; pack 3 yields
	/// a clone named 03LevelPack. Each button is set up, synced and listed before the table
	/// repositions once for all of them.
	/// </summary>
	void Awake()
	{
		foreach ( LevelSequence sequence in ObjectCache.Instance.menuLevelSequences.levelSequences ) {
			MenuButtonLevelPack button = Instantiate(menuButtonPrefab) as MenuButtonLevelPack;
			button.name = sequence.packNumber.ToString("00") + menuButtonPrefab.name;
			button.transform.parent = table.transform;
			button.SetLevelSequence(sequence);
			button.SetUpColorBadge(sequenceColors, unpurchasedOverlayPrefab, unpurchasedOverlayPosition, purchasedOverlayPrefab, purchasedOverlayPosition);
			button.SetupCompletionTick(tickPrefab, tickPosition);
			button.Sync();
			menuButtons.Add(button);
		}
		RepositionTable();
	}

	public MenuButtonLevelPack GetMenuButtonWithProductIdentifier( string productIdentifier )
	{
		// Returns null when no button's sequence has that identifier.
		return menuButtons.Find(button => button.GetLevelSequence.productIdentifier == productIdentifier);
	}

	public void RepositionTable()
	{
		table.Reposition();
	}
}
