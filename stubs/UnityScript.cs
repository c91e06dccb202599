/*
 * Replacement for the engine's script runtime library (UnityScript.Lang): the dynamic Array that
 * PlayerData.getAchievedLevels fills and its readers read back, and the number parsers that
 * PlayerPrefsX uses.
 */
using System.Collections.Generic;

namespace UnityScript.Lang {

	public class Array {
		private List<object> items = new List<object>();

		public void Push(object value) {
			items.Add(value);
		}

		public int length {
			get { return items.Count; }
		}

		public object this[int index] {
			get { return items[index]; }
		}
	}

	public static class UnityBuiltins {
		public static int parseInt(string value) {
			return int.Parse(value);
		}

		public static float parseFloat(string value) {
			return float.Parse(value);
		}
	}
}
