/*
 * Each Set writes the value and then calls Remember, which rewrites the key list; Get calls never
 * touch the list. GetAll reads the list back and chooses the typed getter from each entry's first
 * character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
	/// <summary>
	/// PlayerPrefs with bools (stored as 0/1) and a list of the keys set through it, kept in a pref of its
	/// own as "type:key" lines, so GetAll can list every value with its type.
	/// </summary>
	public static class ExtendedPlayerPrefs
	{
		/// <summary>
		/// The list is written with PlayerPrefs.SetString directly, so it never lists itself.
		/// </summary>
		const string KEYS = "__keys";

		public static bool GetBool(string key, bool def = false)
		{
			// Any nonzero stored int reads as true.
			return PlayerPrefs.GetInt(key, def ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			Remember('b', key);
		}

		public static int GetInt(string key, int def = 0)
		{
			return PlayerPrefs.GetInt(key, def);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			Remember('i', key);
		}

		public static float GetFloat(string key, float def = 0f)
		{
			return PlayerPrefs.GetFloat(key, def);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
			Remember('f', key);
		}

		public static string GetString(string key, string def = "")
		{
			return PlayerPrefs.GetString(key, def);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			Remember('s', key);
		}

		public static void Flush()
		{
			PlayerPrefs.Save();
		}

		public static Hashtable GetAll()
		{
			Hashtable all = new Hashtable();
			foreach (string entry in Keys())
			{
				// Substring(2) skips the type letter and the colon; for example, "i:session_count"
				// gives key "session_count" with type 'i'.
				string key = entry.Substring(2);
				switch (entry[0])
				{
					case 'b': all[key] = GetBool(key); break;
					case 'i': all[key] = GetInt(key); break;
					case 'f': all[key] = GetFloat(key); break;
					// 's' and any unknown letter are read as strings.
					default: all[key] = GetString(key); break;
				}
			}
			return all;
		}

		public static void DeleteAll()
		{
			// This also wipes the key list, because the list is itself a PlayerPrefs entry.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		static List<string> Keys()
		{
			string keys = PlayerPrefs.GetString(KEYS, "");
			// An empty pref gives an empty list instead of a single empty entry that Substring(2)
			// would fail on.
			return keys.Length == 0 ? new List<string>() : new List<string>(keys.Split('\n'));
		}

		static void Remember(char type, string key)
		{
			string entry = type + ":" + key;
			List<string> keys = Keys();
			if (keys.Contains(entry))
				return;
			// The same key under another type is replaced; for example, SetInt("x") then
			// SetString("x") leaves only "s:x".
			keys.RemoveAll(k => k.Substring(2) == key);
			keys.Add(entry);
			PlayerPrefs.SetString(KEYS, string.Join("\n", keys));
		}
	}
}
