/*
 * Static helpers that store bools, vectors and arrays in Unity PlayerPrefs, which holds only ints,
 * floats and strings. Bools become 1 or 0. Number arrays are joined with "|" and split again on
 * read, and string arrays are joined with a chosen separator, newline by default. When the key is
 * absent, readers return an empty array, Vector3.zero or a filled default array. The separator
 * must not appear inside stored strings, or reading yields more elements than were written.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerPrefsX : MonoBehaviour {

	static public void SetBool(String name, bool value) {
		PlayerPrefs.SetInt(name, value?1:0);
	}

	static public bool GetBool(String name) {
		// Any stored int other than 1, and a missing key, read as false.
		return PlayerPrefs.GetInt(name) == 1;
	}

	static public bool GetBool(String name, bool defaultValue) {
		if(!PlayerPrefs.HasKey(name))
			return defaultValue;
		return GetBool(name);
	}
	
	static public bool SetVector3(String key, Vector3 vector) {
		return SetFloatArray(key, new float[]{vector.x, vector.y, vector.z});
	}
	
	static public Vector3 GetVector3(String key) {
		float[] floatArray = GetFloatArray(key);
		
		// A stored array shorter than three values, including a missing key, gives Vector3.zero;
		// values past the third are ignored.
		if(floatArray.Length < 3)
			return Vector3.zero;
		
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	
	static public bool SetIntArray(String key, int[] intArray) {
		// An empty array writes nothing and returns false, so any earlier value under the key
		// stays in place.
		if(intArray.Length == 0)
			return false;
			
		var builder = new System.Text.StringBuilder();
		int i;
		// Every value except the last is appended with a trailing "|", and the last is appended
		// alone, so {4, 7, 9} becomes "4|7|9".
		for(i = 0; i < intArray.Length-1; ++i) {
			builder.Append(intArray[i]).Append("|");
		}
		builder.Append(intArray[i]);
			
		try {
			PlayerPrefs.SetString(key, builder.ToString());
		}catch(Exception) {
			return false;
		}
		
		return true;
	}

	static public int[] GetIntArray(String key) {
		int[] intArray = new int[0];
		if(PlayerPrefs.HasKey(key)) {
			// Each "|"-separated piece is parsed as an int, so "4|7|9" gives {4, 7, 9}.
			String[] tempsplit = PlayerPrefs.GetString(key).Split('|');
			intArray = new int[tempsplit.Length];
			for(int i = 0; i < tempsplit.Length; i++) {
				intArray[i] = UnityScript.Lang.UnityBuiltins.parseInt(tempsplit[i]);
			}
		}else{
			intArray = new int[0];
		}
		return intArray;
	}
	
	static public int[] GetIntArray(String key, int defaultValue, int defaultSize) {
		// When the key is missing, returns defaultSize copies of defaultValue, so (0, 3) gives {0,
		// 0, 0}; when the key exists, both defaults are ignored.
		if(!PlayerPrefs.HasKey(key)) {
			var intArray = new int[defaultSize];
			for(int i=0; i < defaultSize; i++)
				intArray[i] = defaultValue;
			return intArray;
		}
		
		return GetIntArray(key);
		
	}
	
	static public bool SetFloatArray(String key, float[] floatArray) {
		
		if(floatArray.Length == 0)
			return false;
			
		var builder = new System.Text.StringBuilder();
		int i;
		for(i = 0; i < floatArray.Length-1; ++i) {
			builder.Append(floatArray[i]).Append("|");
		}
		builder.Append(floatArray[i]);
			
		try {
			PlayerPrefs.SetString(key, builder.ToString());
		}catch(Exception) {
			return false;
		}
		
		return true;
	}

	static public float[] GetFloatArray(String key) {
		float[] floatArray = new float[0];
		if(PlayerPrefs.HasKey(key)) {
			// Uses the same format as GetIntArray, but each piece is parsed as a float.
			String[] tempsplit = PlayerPrefs.GetString(key).Split('|');
			floatArray = new float[tempsplit.Length];
			for(int i = 0; i < tempsplit.Length; i++) {
				floatArray[i] = UnityScript.Lang.UnityBuiltins.parseFloat(tempsplit[i]);
			}
		}else{
			floatArray = new float[0];
		}
		return floatArray;
	}
	
	static public float[] GetFloatArray(String key, float defaultValue, int defaultSize) {
		if(!PlayerPrefs.HasKey(key)) {
			var floatArray = new float[defaultSize];
			for(int i=0; i < defaultSize; i++)
				floatArray[i] = defaultValue;
			return floatArray;
		}
		return GetFloatArray(key);
	}
	
	static public bool SetStringArray(String key, String[] stringArray, char separator) {
		// An empty array writes nothing and returns false.
		if(stringArray.Length == 0)
			return false;
		
		try {
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}catch(Exception) {
			return false;
		}
		
		return true;
	}
	
	static public bool SetStringArray(String key, String[] stringArray) {
		// Newline is the default separator, matching the GetStringArray overloads that take no
		// separator.
		return SetStringArray(key, stringArray, '\n');
	}

	// separator should be the same char used in SetStringArray
	static public String[] GetStringArray(String key, char separator) {
		if(!PlayerPrefs.HasKey(key))
			return new String[0];
		
		return PlayerPrefs.GetString(key).Split(separator);
	}
	
	static public String[] GetStringArray(String key) {
		if(!PlayerPrefs.HasKey(key))
			return new String[0];
		
		return PlayerPrefs.GetString(key).Split('\n');
	}
	
	static public String[] GetStringArray(String key, char separator, String defaultValue, int defaultSize) {
		if(!PlayerPrefs.HasKey(key)) {
			var stringArray = new String[defaultSize];
			for(int i=0; i<defaultSize; i++)
				stringArray[i] = defaultValue;
			return stringArray;
		}
		
		return PlayerPrefs.GetString(key).Split(separator);
	}
	
	static public String[] GetStringArray(String key, String defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}

}
