/*
 * Replacement for a storage plug-in: each key is one record file under the data path, made as
 * needed. With encryptionOn the record is encrypted with AES under a key drawn from
 * encryptionPassword, so it can't be read as plain text, and loads decrypt it. The mode names where
 * the plug-in keeps records on macOS; here every record is a file.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class EasySave {
	public enum Mode { OS_X_KEYCHAIN }

	public static string osxDataPath;
	public static string windowsDataPath;
	public static bool encryptionOn;
	public static string encryptionPassword;

	public static void save(int[] value, string key, Mode mode) {
		write(key, string.Join(",", value));
	}

	public static void saveString(string value, string key) {
		write(key, value);
	}

	public static void saveString(string value, string key, Mode mode) {
		write(key, value);
	}

	public static void saveBool(bool value, string key, Mode mode) {
		write(key, value ? "1" : "0");
	}

	public static int[] loadIntArray(string key) {
		string text = read(key);
		return text == "" ? new int[0] : Array.ConvertAll(text.Split(','), int.Parse);
	}

	public static string loadString(string key) {
		return read(key);
	}

	public static bool loadBool(string key) {
		return read(key) == "1";
	}

	public static bool fileExists(string key) {
		return File.Exists(path(key));
	}

	private static string path(string key) {
		return Path.Combine(OperatingSystem.IsMacOS() ? osxDataPath : windowsDataPath, key);
	}

	private static void write(string key, string text) {
		Directory.CreateDirectory(Path.GetDirectoryName(path(key)));
		byte[] data = Encoding.UTF8.GetBytes(text);
		if(encryptionOn) {
			using(Aes aes = cipher()) data = aes.EncryptCbc(data, aes.IV);
		}
		File.WriteAllBytes(path(key), data);
	}

	private static string read(string key) {
		byte[] data = File.ReadAllBytes(path(key));
		if(encryptionOn) {
			using(Aes aes = cipher()) data = aes.DecryptCbc(data, aes.IV);
		}
		return Encoding.UTF8.GetString(data);
	}

	private static Aes cipher() {
		Aes aes = Aes.Create();
		byte[] derived = Rfc2898DeriveBytes.Pbkdf2(encryptionPassword, Encoding.UTF8.GetBytes(nameof(EasySave)), 10000, HashAlgorithmName.SHA256, 48);
		aes.Key = derived[..32];
		aes.IV = derived[32..];
		return aes;
	}
}
