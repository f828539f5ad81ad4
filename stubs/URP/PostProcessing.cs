// Stand-in for the Universal render pipeline's post-processing overrides (Bloom, Vignette,
// SplitToning): the parameters that the code reads and writes, as plain values.
namespace UnityEngine.Rendering.Universal
{
	public sealed class Bloom : VolumeComponent
	{
		/// <summary>
		/// These are plain parameters with no clamping or minimum, unlike URP, whose Bloom uses
		/// clamped and minimum-limited parameter types.
		/// </summary>
		public VolumeParameter<float> threshold = new VolumeParameter<float>();
		public VolumeParameter<float> intensity = new VolumeParameter<float>();
		public VolumeParameter<float> scatter = new VolumeParameter<float>();
		public VolumeParameter<Color> tint = new VolumeParameter<Color>();
		public VolumeParameter<float> dirtIntensity = new VolumeParameter<float>();
	}

	public sealed class Vignette : VolumeComponent
	{
		public VolumeParameter<Color> color = new VolumeParameter<Color>();
		public VolumeParameter<Vector2> center = new VolumeParameter<Vector2>();
		public VolumeParameter<float> intensity = new VolumeParameter<float>();
		public VolumeParameter<float> smoothness = new VolumeParameter<float>();
	}

	public sealed class SplitToning : VolumeComponent
	{
		public VolumeParameter<Color> shadows = new VolumeParameter<Color>();
		public VolumeParameter<Color> highlights = new VolumeParameter<Color>();
		public VolumeParameter<float> balance = new VolumeParameter<float>();
	}
}
