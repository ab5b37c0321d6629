/// <summary>
/// Analytics settings.
/// </summary>
public class Events
{
	/// <summary>
	/// A version tag for level-complete events; empty, so none is added.
	/// </summary>
	public static string TrackingVersion = string.Empty;
}
