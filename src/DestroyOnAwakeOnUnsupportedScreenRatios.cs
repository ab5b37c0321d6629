/*
 * On Awake, removes the whole GameObject when ScreenUtil.CurrentRatio is at or below a fixed
 * threshold; otherwise removes only this component.
 */
using UnityEngine;

public class DestroyOnAwakeOnUnsupportedScreenRatios : MonoBehaviour
{
    void Awake()
    {
        float ratio = ScreenUtil.CurrentRatio;
        float minimumSupportedRatio = 0.625323f;
        if (ratio <= minimumSupportedRatio)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }
}
