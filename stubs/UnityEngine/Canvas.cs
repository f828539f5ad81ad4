// Stand-in for UnityEngine.Canvas, CanvasGroup and RectOffset: the canvas draws nothing here and
// keeps its values; it covers the screen (pixelRect) at the scale factor set on it.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		[SerializeField] private float myScaleFactor = 1f;
		[SerializeField] private Camera myWorldCamera;

		public float scaleFactor
		{
			get => myScaleFactor;
			set => myScaleFactor = value;
		}

		/// <summary>The camera of a camera or world-space canvas; none for an overlay canvas.</summary>
		public Camera worldCamera
		{
			get => myWorldCamera;
			set => myWorldCamera = value;
		}

		public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] private bool myInteractable = true;
		[SerializeField] private bool myBlocksRaycasts = true;
		[SerializeField] private bool myIgnoreParentGroups;

		public bool interactable
		{
			get => myInteractable;
			set => myInteractable = value;
		}

		public bool blocksRaycasts
		{
			get => myBlocksRaycasts;
			set => myBlocksRaycasts = value;
		}

		public bool ignoreParentGroups
		{
			get => myIgnoreParentGroups;
			set => myIgnoreParentGroups = value;
		}
	}

	[System.Serializable]
	public class RectOffset
	{
		[SerializeField] private int myLeft;
		[SerializeField] private int myRight;
		[SerializeField] private int myTop;
		[SerializeField] private int myBottom;

		public RectOffset() { }

		public RectOffset(int left, int right, int top, int bottom)
		{
			myLeft = left;
			myRight = right;
			myTop = top;
			myBottom = bottom;
		}

		public int left { get => myLeft; set => myLeft = value; }
		public int right { get => myRight; set => myRight = value; }
		public int top { get => myTop; set => myTop = value; }
		public int bottom { get => myBottom; set => myBottom = value; }
		public int horizontal => myLeft + myRight;
		public int vertical => myTop + myBottom;
	}
}
