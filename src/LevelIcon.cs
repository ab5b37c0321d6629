/*
 * Holds references to a level icon's completed and incompleted sprites, with no logic.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour {
    public UISprite completedSprite;
    public UISprite incompletedSprite;
}
