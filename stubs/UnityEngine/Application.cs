// Stand-in for the Unity engine: time, the screen, quitting and the saved prefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime {
			get { return Engine.deltaTime; }
		}

		/// <summary>
		/// Seconds since the engine started, as at the start of this frame.
		/// </summary>
		public static float time {
			get { return (float)(Engine.frameCount * (double)Engine.deltaTime); }
		}
	}

	/// <summary>
	/// A 480x800 phone.
	/// </summary>
	public static class Screen {
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		/// <summary>
		/// Set by Quit; the host stops playing frames then.
		/// </summary>
		public static bool quitRequested { get; internal set; }

		public static void Quit () {
			quitRequested = true;
		}
	}

	/// <summary>
	/// Kept in a file beside the program, one key=value a line, so the values outlast the program.
	/// </summary>
	public static class PlayerPrefs {
		static string path {
			get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, int> Load () {
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] pair = line.Split('=');
					prefs[pair[0]] = int.Parse(pair[1]);
				}
			}
			return prefs;
		}

		static void Save (Dictionary<string, int> prefs) {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in prefs) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(path, lines);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			Save(prefs);
		}

		public static bool HasKey (string key) {
			return Load().ContainsKey(key);
		}

		public static void DeleteAll () {
			Save(new Dictionary<string, int>());
		}
	}
}
