using System;

/// <summary>
/// Raised when iCloud brings saved data from another device. iCloud is not part of this code, so
/// nothing here raises it.
/// </summary>
public class iCloudSync
{
	public static event Action iCloudUpdated;
}
