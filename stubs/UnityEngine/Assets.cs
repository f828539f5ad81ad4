// Stand-in for Unity's art assets (Sprite, Texture, Texture2D, AudioClip, AudioMixer and its groups, Font, Material, Mesh,
// AnimationClip): there is no art here, so each is a blank placeholder that keeps its values.
// Resources hands out one placeholder per path (named after the path's last part) and reads
// prefabs from view files (Views.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public partial class Resources
	{
		private static readonly Dictionary<(Type, string), Object> ourPlaceholders = new Dictionary<(Type, string), Object>();

		private static Dictionary<Type, Func<string, Object>> DefaultLoaders()
		{
			return new Dictionary<Type, Func<string, Object>>
			{
				[typeof(GameObject)] = Views.LoadPrefab,
				[typeof(Sprite)] = path => Placeholder<Sprite>(path),
				[typeof(Texture2D)] = path => Placeholder<Texture2D>(path),
				[typeof(AudioClip)] = path => Placeholder<AudioClip>(path),
				[typeof(Audio.AudioMixer)] = path => Placeholder<Audio.AudioMixer>(path),
				[typeof(Audio.AudioMixerGroup)] = path => Placeholder<Audio.AudioMixerGroup>(path),
				[typeof(Font)] = path => Placeholder<Font>(path),
				[typeof(Material)] = path => Placeholder<Material>(path),
				[typeof(AnimationClip)] = path => Placeholder<AnimationClip>(path),
				[typeof(U2D.SpriteAtlas)] = path => Placeholder<U2D.SpriteAtlas>(path),
			};
		}

		/// <summary>The blank stand-in for a missing art asset, the same object for the same path.</summary>
		public static T Placeholder<T>(string path) where T : Object, new()
		{
			lock (ourPlaceholders)
			{
				if (!ourPlaceholders.TryGetValue((typeof(T), path), out var asset))
				{
					asset = new T { name = Path.GetFileName(path) };
					ourPlaceholders[(typeof(T), path)] = asset;
				}
				return (T)asset;
			}
		}

		/// <summary>Forgets the loaded assets, for a fresh start between tests.</summary>
		internal static void ClearLoaded()
		{
			lock (ourPlaceholders)
			{
				ourPlaceholders.Clear();
			}
			Views.Clear();
		}
	}

	public enum SpriteAlignment
	{
		Center = 0,
		TopLeft = 1,
		TopCenter = 2,
		TopRight = 3,
		LeftCenter = 4,
		RightCenter = 5,
		BottomLeft = 6,
		BottomCenter = 7,
		BottomRight = 8,
		Custom = 9
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}

	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		private Texture2D myTexture;

		public Texture2D texture => myTexture ??= new Texture2D { name = name };
		public Rect rect => new Rect(0f, 0f, texture.width, texture.height);
		public Rect textureRect => rect;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public bool isLooping { get; set; }
	}

	public class Material : Object
	{
		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Mesh : Object
	{
		public int subMeshCount { get; set; } = 1;

		/// <summary>No geometry here: only the sub-mesh count follows.</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			subMeshCount = mergeSubMeshes ? 1 : combine.Length;
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}
}
