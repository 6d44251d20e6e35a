// Stand-in for the Unity engine (not Unity's code): time, screen, input, application, PlayerPrefs and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// In this stub the size is fixed at 1024 by 768, while Unity reports the size of the
		/// current window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow, W, A, S, D, Escape, F1, F5, F6 }

	public enum TouchPhase { Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public static class Application
	{
		public static bool runInBackground { get; set; }

		// Takes effect at the start of the next frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Engine.Quit();
		}

		// No browser here: the address is printed and kept.
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
			Engine.openedUrls.Add(url);
		}
	}

	// Kept in a plain file of key<TAB>value lines: $SHOOT_THINGS_PREFS, else .shoot-things-prefs in the home folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("SHOOT_THINGS_PREFS")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shoot-things-prefs");
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (ScriptableObject.constructing) throw new InvalidOperationException("PlayerPrefs is not allowed to be called from a ScriptableObject constructor, call it in Awake instead.");
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
						{
							values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
						}
					}
				}
				return values;
			}
		}

		internal static void Forget()
		{
			values = null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		/// <summary>
		/// This stub turns line breaks into spaces, so the value read back can differ from the
		/// value set; Unity keeps the string as given.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value.Replace("\n", " "); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
