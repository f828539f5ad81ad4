// Stand-in for UnityEngine's renderers, camera, particle system, collider, Gizmos and LayerMask:
// they only draw here, so they keep their values and do nothing else. Camera maps between screen
// and world with a plain pinhole (or orthographic) projection of its own transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private bool myEnabled = true;
		[SerializeField] private Material[] mySharedMaterials = new Material[0];
		private Material[] myInstances;

		public bool enabled
		{
			get => myEnabled;
			set => myEnabled = value;
		}

		public Material[] sharedMaterials
		{
			get => mySharedMaterials.ToArray();
			set
			{
				mySharedMaterials = value ?? new Material[0];
				myInstances = null;
			}
		}

		/// <summary>The renderer's own copies of its materials, made on first use as in Unity.</summary>
		public Material[] materials
		{
			get
			{
				if (myInstances == null)
				{
					if (mySharedMaterials.Length == 0)
					{
						mySharedMaterials = new[] { new Material { name = "Default-Material" } };
					}
					myInstances = mySharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
				}
				return myInstances.ToArray();
			}
			set
			{
				myInstances = value ?? new Material[0];
				mySharedMaterials = myInstances;
			}
		}

		public Material material
		{
			get => materials.FirstOrDefault();
			set => materials = new[] { value };
		}
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] private Sprite mySprite;
		[SerializeField] private Color myColor = Color.white;

		public Sprite sprite
		{
			get => mySprite;
			set => mySprite = value;
		}

		public Color color
		{
			get => myColor;
			set => myColor = value;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh mySharedMesh;

		public Mesh sharedMesh
		{
			get => mySharedMesh;
			set => mySharedMesh = value;
		}
	}

	public class ParticleSystem : Component
	{
		[SerializeField] private bool myEmitting = true;
		[SerializeField] private float mySimulationSpeed = 1f;
		[SerializeField] private bool mySubEmittersEnabled = true;
		private bool myPlaying;

		public bool isPlaying => myPlaying;
		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);
		public SubEmittersModule subEmitters => new SubEmittersModule(this);

		public void Play() => myPlaying = true;

		public void Stop() => myPlaying = false;

		public struct MainModule
		{
			private readonly ParticleSystem myOwner;

			internal MainModule(ParticleSystem owner) => myOwner = owner;

			public float simulationSpeed
			{
				get => myOwner.mySimulationSpeed;
				set => myOwner.mySimulationSpeed = value;
			}
		}

		public struct SubEmittersModule
		{
			private readonly ParticleSystem myOwner;

			internal SubEmittersModule(ParticleSystem owner) => myOwner = owner;

			public bool enabled
			{
				get => myOwner.mySubEmittersEnabled;
				set => myOwner.mySubEmittersEnabled = value;
			}
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem myOwner;

			internal EmissionModule(ParticleSystem owner) => myOwner = owner;

			public bool enabled
			{
				get => myOwner.myEmitting;
				set => myOwner.myEmitting = value;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		[SerializeField] private bool myOrthographic;
		[SerializeField] private float myOrthographicSize = 5f;
		[SerializeField] private float myFieldOfView = 60f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public bool orthographic
		{
			get => myOrthographic;
			set => myOrthographic = value;
		}

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		/// <summary>Screen pixels (x, y) and the distance z in front of the camera to a world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var halfHeight = HalfHeightAt(position.z);
			var x = (position.x / pixelWidth * 2f - 1f) * halfHeight * aspect;
			var y = (position.y / pixelHeight * 2f - 1f) * halfHeight;
			return transform.TransformPoint(Unscaled(new Vector3(x, y, position.z)));
		}

		/// <summary>The ray from the camera through a screen point: from the eye (or, orthographic, the view plane) along the view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			var target = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			if (myOrthographic)
			{
				var forward = transform.rotation * Vector3.forward;
				return new Ray(target - forward, forward);
			}
			return new Ray(transform.position, target - transform.position);
		}

		/// <summary>A world point to screen pixels (x, y) and its distance z in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var halfHeight = HalfHeightAt(local.z);
			if (halfHeight == 0f)
			{
				return new Vector3(pixelWidth / 2f, pixelHeight / 2f, local.z);
			}
			var x = (local.x / (halfHeight * aspect) + 1f) / 2f * pixelWidth;
			var y = (local.y / halfHeight + 1f) / 2f * pixelHeight;
			return new Vector3(x, y, local.z);
		}

		private float HalfHeightAt(float depth) => myOrthographic ? myOrthographicSize : depth * (float)Math.Tan(myFieldOfView * Mathf.Deg2Rad / 2f);

		private Vector3 Unscaled(Vector3 local)
		{
			var scale = transform.lossyScale;
			return new Vector3(scale.x == 0f ? 0f : local.x / scale.x, scale.y == 0f ? 0f : local.y / scale.y, scale.z == 0f ? 0f : local.z / scale.z);
		}
	}

	/// <summary>Editor drawing aids: they draw nothing here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public struct LayerMask
	{
		private static readonly string[] ourLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value { get; set; }

		/// <summary>The built-in layers by name; a project layer that is not set up reads as -1, as in Unity.</summary>
		public static int NameToLayer(string layerName) => Array.IndexOf(ourLayers, layerName);
	}
}
