/*
 * Static platform checks against Application.platform, plus the current UTC time in whole seconds
 * since 1970, truncated by the cast.
 */
using UnityEngine;
using System;

public class DeviceUtils
{
	public static long SecondsSinceEpoch {
		get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds; }
	}

	public static bool IsAndroid {
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public static bool IsWP8 {
		get { return Application.platform == RuntimePlatform.WP8Player; }
	}
}
