/// <summary>
/// The player's gold, saved with PersistantStore.
/// </summary>
public class UserResourceData
{
	const string GOLD_KEY = "USER_GOLD";

	static UserResourceData mInstance;

	/// <summary>
	/// Created on first read and then shared; the gold lives in PersistantStore under GOLD_KEY, so
	/// every instance would act alike.
	/// </summary>
	public static UserResourceData instance {
		get {
			if ( mInstance == null ) {
				mInstance = new UserResourceData();
			}
			return mInstance;
		}
	}

	public void UpdateGold( int amount )
	{
		PersistantStore.SaveAdditiveInt(GOLD_KEY, amount);
		PersistantStore.Sync();
	}
}
