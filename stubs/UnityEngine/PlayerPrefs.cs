// Stand-in for UnityEngine.PlayerPrefs: values kept in memory and saved as JSON to a file under
// the user's home (on Save and when the application quits); FilePath points it elsewhere, e.g. a
// test's own file, and reloads from there.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> ourValues = new Dictionary<string, object>();
		private static string ourFilePath;

		static PlayerPrefs()
		{
			Application.quitting += Save;
			FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-client", "PlayerPrefs.json");
		}

		/// <summary>The file the values are saved in; setting it reloads the values from that file (none when it is missing).</summary>
		public static string FilePath
		{
			get => ourFilePath;
			set
			{
				lock (ourValues)
				{
					ourFilePath = value;
					ourValues.Clear();
					if (value != null && File.Exists(value))
					{
						foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(value)))
						{
							// JSON numbers come back as long/double: keep ints and floats apart as Unity does.
							ourValues[pair.Key] = pair.Value is long l ? (object)(int)l : pair.Value is double d ? (object)(float)d : pair.Value;
						}
					}
				}
			}
		}

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetFloat(string key, float value) => Set(key, value);

		public static void SetString(string key, string value) => Set(key, value ?? string.Empty);

		public static int GetInt(string key, int defaultValue) => Get(key, out var v) && v is int i ? i : defaultValue;

		// Unity declares the one-argument forms apart, so they convert to Func<string, T>.
		public static int GetInt(string key) => GetInt(key, 0);

		public static float GetFloat(string key, float defaultValue) => Get(key, out var v) && v is float f ? f : defaultValue;

		public static float GetFloat(string key) => GetFloat(key, 0f);

		public static string GetString(string key, string defaultValue) => Get(key, out var v) && v is string s ? s : defaultValue;

		public static string GetString(string key) => GetString(key, "");

		public static bool HasKey(string key) => Get(key, out _);

		public static void Save()
		{
			lock (ourValues)
			{
				if (ourFilePath == null)
				{
					return;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ourFilePath)));
				File.WriteAllText(ourFilePath, JsonConvert.SerializeObject(ourValues, Formatting.Indented));
			}
		}

		private static void Set(string key, object value)
		{
			lock (ourValues)
			{
				ourValues[key] = value;
			}
		}

		private static bool Get(string key, out object value)
		{
			lock (ourValues)
			{
				return ourValues.TryGetValue(key, out value);
			}
		}
	}
}
