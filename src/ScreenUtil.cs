using UnityEngine;

public class ScreenUtil
{
	/// <summary>
	/// Width over height.
	/// </summary>
	public static float CurrentRatio {
		get { return (float)Screen.width / Screen.height; }
	}
}
