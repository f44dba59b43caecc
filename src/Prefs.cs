/*
 * Caches int and bool settings over PlayerPrefs: Get loads each key once, Set changes only the
 * cache and marks the key, and Flush writes the marked keys back.
 */
using UnityEngine;
using System.Collections.Generic;


public static class Prefs  
{
	[System.NonSerialized]
	private static Dictionary<string, bool> _bools = new Dictionary<string, bool>();
	[System.NonSerialized]
	private static Dictionary<string, int> _ints = new Dictionary<string, int>();
	[System.NonSerialized]
	private static List<string> _updated_keys = new List<string>();

	public static int Get(string name, int defaultValue)
	{
		if (!_ints.ContainsKey(name))
			_ints[name] = PlayerPrefs.GetInt(name, defaultValue);

		return _ints[name];
	}

	public static void Set(string name, int value)
	{
		AddKey(name);
		_ints[name] = value;
	}

	public static bool Get(string name, bool defaultValue)
	{
		if (!_bools.ContainsKey(name))
			if (PlayerPrefs.HasKey(name))
				_bools[name] = PlayerPrefs.GetInt(name) == 1;
			else
				_bools[name] = defaultValue;

		return _bools[name];
	}

	public static void Set(string name, bool value)
	{
		AddKey(name);
		_bools[name] = value;
	}

	private static void AddKey(string key)
	{
		if (!_updated_keys.Contains(key))
			_updated_keys.Add(key);
	}

	public static void Clear()
	{
		_updated_keys.Clear();
		_ints.Clear();
		_bools.Clear();

		PlayerPrefs.DeleteAll();
	}

	public static void Flush()
	{
		foreach (string name in _updated_keys) {
			if (_ints.ContainsKey(name))
				PlayerPrefs.SetInt(name, _ints[name]);

			// A key set as both int and bool ends up holding the bool's 0 or 1, since that is
			// written second.
			if (_bools.ContainsKey(name))
				PlayerPrefs.SetInt(name, _bools[name] == false ? 0 : 1);
		}

		_updated_keys.Clear();
	}

}
