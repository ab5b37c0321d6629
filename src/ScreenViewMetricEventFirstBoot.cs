public partial class ScreenViewMetricEvent {

	/// <summary>
	/// Whether this run is the app's first; the first call marks the boot, so later runs are not.
	/// </summary>
	public static bool IsFirstBoot() {
		if ( isFirstBoot == LateBool.UNINITIALISED ) {
			isFirstBoot = PersistantStore.GetBool(HAS_USER_BOOTED_APP) ? LateBool.NO : LateBool.YES;
			PersistantStore.SaveBool(HAS_USER_BOOTED_APP, true);
			PersistantStore.Sync();
		}
		return isFirstBoot == LateBool.YES;
	}
}
