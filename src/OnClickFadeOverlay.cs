using UnityEngine;

/// <summary>
/// Marks a pack button's click overlay; UpdateLevelPackFrozenLock removes it in the Chinese build.
/// </summary>
public class OnClickFadeOverlay : MonoBehaviour
{
}
