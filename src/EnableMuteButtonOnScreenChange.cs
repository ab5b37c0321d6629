/*
 * Enables the mute button's collider only while MenuManager.CurrentScreen is one of the listed
 * screens, and rechecks on every MenuManager.screenChanged event.
 */
using UnityEngine;

public class EnableMuteButtonOnScreenChange : MonoBehaviour
{
    public Collider muteButtonCollider;
    public MenuManager.Screens[] screensToEnableOn;

    void Start()
    {
        MenuManager.screenChanged += ScreenChanged;
        // Applies the rule once for the screen already showing, since no change event fires for
        // it.
        ScreenChanged();
    }

    void OnDestroy()
    {
        // Unsubscribes from the static event so it stops calling this destroyed component.
        MenuManager.screenChanged -= ScreenChanged;
    }

    private bool CanEnableOnCurrentScreen()
    {
        foreach (MenuManager.Screens screen in screensToEnableOn)
        {
            if (screen == MenuManager.CurrentScreen)
            {
                return true;
            }
        }
        return false;
    }

    private void ScreenChanged()
    {
        // Flips the collider only when its state differs from what the current screen calls for;
        // an empty screen list always leaves it disabled.
        if (!muteButtonCollider.enabled && CanEnableOnCurrentScreen())
        {
            muteButtonCollider.enabled = true;
			muteButtonCollider.gameObject.transform.collider.enabled = true;
        }
        else if (muteButtonCollider.enabled && !CanEnableOnCurrentScreen())
        {
            muteButtonCollider.enabled = false;
			muteButtonCollider.gameObject.transform.collider.enabled = false;
        }
    }
}
