// Stand-in for UnityEngine.PlayerPrefs: values kept in memory, read from a JSON file under the
// user's home at the start and saved there when the application quits.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> ourValues = new Dictionary<string, object>();
		private static readonly string ourFilePath;

		static PlayerPrefs()
		{
			Application.quitting += Save;
			ourFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-client", "PlayerPrefs.json");
			if (File.Exists(ourFilePath))
			{
				foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(ourFilePath)))
				{
					// JSON numbers come back as long/double: keep ints and floats apart as Unity does.
					ourValues[pair.Key] = pair.Value is long l ? (object)(int)l : pair.Value is double d ? (object)(float)d : pair.Value;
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

		private static void Save()
		{
			lock (ourValues)
			{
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
