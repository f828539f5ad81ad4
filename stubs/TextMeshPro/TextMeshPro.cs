// Stand-in for TextMeshPro's 3D text component (TMPro.TextMeshPro): the text is kept as plain
// state; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}
}
