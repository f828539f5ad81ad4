// Stand-in for UnityEngine.Input: there is no device here and the host presses nothing, so the
// mouse (or the one touch it stands for) is never down.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;

		public static bool GetMouseButton(int button) => false;

		public static bool GetMouseButtonDown(int button) => false;

		public static bool GetMouseButtonUp(int button) => false;
	}
}
