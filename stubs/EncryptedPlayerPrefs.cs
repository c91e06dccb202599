/*
 * Replacement for a plug-in that keeps PlayerPrefs records under their own keys: HasKey and
 * DeleteKey, over the engine's PlayerPrefs.
 */
using UnityEngine;

public static class EncryptedPlayerPrefs {
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);
	}
}
