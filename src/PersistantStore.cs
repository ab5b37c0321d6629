/*
 * Wraps PlayerPrefs with typed save and load helpers that return a caller-supplied default when a
 * key is absent. Booleans are stored as the ints 1 or 0, and longs as decimal strings because
 * PlayerPrefs has only int, float and string slots. The setters only write; Sync or ClearAllData
 * then flushes to disk through PlayerPrefs.Save.
 */
using UnityEngine;

public class PersistantStore {

	public static void ClearAllData(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	public static void ClearKey( string key ){
		PlayerPrefs.DeleteKey(key);
	}

	public static void Sync() {
		PlayerPrefs.Save();
	}

	public static void SaveFloat(string key, float value){
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void SaveAdditiveInt(string key, int value){
		// A missing key reads as 0, so adding 3 to an absent key stores 3, and adding 3 to a
		// stored 5 stores 8.
		SaveInt(key, GetInt(key)+value);
	}
	
	public static void SaveInt(string key, int value){
		PlayerPrefs.SetInt(key, value);
	}
	
	public static void SaveBool(string key, bool value){
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	public static void SaveString(string key, string value){
		PlayerPrefs.SetString(key, value);
	}

	public static void SaveLong(string key, long value){
		SaveString(key, value.ToString());
	}
	
	public static long GetLong(string key, long defaultValue = 0){
		if(PlayerPrefs.HasKey(key)){
			// long.Parse throws if the stored string is not a decimal number, for example text
			// written under the same key by SaveString.
			return long.Parse(PlayerPrefs.GetString(key));
		} else {
			return defaultValue;
		}
	}
	
	public static float GetFloat(string key, float defaultValue = 0){
		if(PlayerPrefs.HasKey(key)){
			return PlayerPrefs.GetFloat(key);
		} else {
			return defaultValue;
		}
	}
	
	public static int GetInt(string key, int defaultValue = 0){
		if(PlayerPrefs.HasKey(key)){
			return PlayerPrefs.GetInt(key);
		} else {
			return defaultValue;
		}
	}
	
	public static bool GetBool(string key, bool defaultValue = false){
		if(PlayerPrefs.HasKey(key)){
			// Any stored int other than 1 reads as false, so a key written by SaveInt(key, 2)
			// gives false.
			return PlayerPrefs.GetInt(key) == 1;
		} else {
			return defaultValue;
		}
	}
	
	public static string GetString(string key, string defaultValue = ""){
		if(PlayerPrefs.HasKey(key)){
			return PlayerPrefs.GetString(key);
		} else {
			return defaultValue;
		}
	}
}
