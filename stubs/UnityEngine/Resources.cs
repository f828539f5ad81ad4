// Stand-in for UnityEngine.Resources: assets are files under the repository's Resources/ folder,
// named as the code asks for them without their extension (prefabs: see Views.cs; art: Assets.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] myBytes;

		public TextAsset() : this(string.Empty) { }

		public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }

		internal TextAsset(byte[] bytes) => myBytes = bytes;

		public byte[] bytes => myBytes;

		public string text
		{
			get
			{
				var start = myBytes.Length >= 3 && myBytes[0] == 0xEF && myBytes[1] == 0xBB && myBytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(myBytes, start, myBytes.Length - start);
			}
		}

		public override string ToString() => text;
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static partial class Resources
	{
		private static string ourRootPath;

		/// <summary>Loaders by asset type; a type without one is read as a TextAsset.</summary>
		public static readonly Dictionary<Type, Func<string, Object>> Loaders = DefaultLoaders();

		/// <summary>The Resources folder; by default the nearest one above the program or the working directory.</summary>
		public static string RootPath
		{
			get => ourRootPath ??= FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory()) ?? "Resources";
			set => ourRootPath = value;
		}

		private static string FindRoot(string dir)
		{
			for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				var candidate = Path.Combine(d.FullName, "Resources");
				if (Directory.Exists(candidate) && File.Exists(Path.Combine(d.FullName, "Game.sln")))
				{
					return candidate;
				}
			}
			return null;
		}

		/// <summary>The file for a resource name: any extension, or none.</summary>
		public static string FindFile(string path)
		{
			var full = Path.Combine(RootPath, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			var name = Path.GetFileName(full);
			return Directory.GetFiles(dir).Where(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name)
				.OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
		}

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (var pair in Loaders)
			{
				if (systemTypeInstance.IsAssignableFrom(pair.Key) && systemTypeInstance != typeof(Object))
				{
					return pair.Value(path);
				}
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			var file = FindFile(path);
			return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}

		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

		public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

		/// <summary>Loads at once; the request reads as done.</summary>
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest { asset = Load(path, type) };
			request.isDone = true;
			return request;
		}
	}
}
