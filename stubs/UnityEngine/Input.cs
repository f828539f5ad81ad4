// Stand-in for UnityEngine.Input: there is no device here, so the mouse (or the one touch it
// stands for) is state that the host sets with SetMouseButton and mousePosition; a button reads as
// pressed down (or released) during the first frame step after the change, as in Unity.
namespace UnityEngine
{
	public static class Input
	{
		private static readonly bool[] ourPressed = new bool[3];
		private static readonly bool[] ourPressedBefore = new bool[3];

		/// <summary>The pointer in screen pixels (set by the host).</summary>
		public static Vector3 mousePosition { get; set; }

		/// <summary>Presses or releases a mouse button (host side); 0 is the left button or the touch.</summary>
		public static void SetMouseButton(int button, bool pressed) => ourPressed[button] = pressed;

		public static bool GetMouseButton(int button) => ourPressed[button];

		public static bool GetMouseButtonDown(int button) => ourPressed[button] && !ourPressedBefore[button];

		public static bool GetMouseButtonUp(int button) => !ourPressed[button] && ourPressedBefore[button];

		/// <summary>Called at the end of each frame step: the buttons' state becomes the previous frame's.</summary>
		internal static void EndFrame() => ourPressed.CopyTo(ourPressedBefore, 0);
	}
}
