// Stand-in for the Universal render pipeline's 2D light
// (UnityEngine.Experimental.Rendering.Universal.Light2D): nothing is lit; the light keeps its values.
namespace UnityEngine.Experimental.Rendering.Universal
{
	public sealed class Light2D : MonoBehaviour
	{
		/// <summary>The light types that the code names, with the pipeline's numbering.</summary>
		public enum LightType
		{
			Point = 3
		}

		public LightType lightType { get; set; }
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float pointLightInnerRadius { get; set; }
		public float pointLightOuterRadius { get; set; } = 1f;
	}
}
