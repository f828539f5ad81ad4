// Stand-in for UnityEngine.Transform's pose and RectTransform: local position, rotation and scale,
// world values through the parent chain (an affine map per level, as Unity composes them), and a
// RectTransform's anchors, pivot, sizeDelta and rect, kept coherent with localPosition.

namespace UnityEngine
{
	public partial class Transform
	{
		[SerializeField] private Vector3 myLocalPosition;
		[SerializeField] private Quaternion myLocalRotation = Quaternion.identity;
		[SerializeField] private Vector3 myLocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get => GetLocalPosition(parent);
			set => SetLocalPosition(value, parent);
		}

		/// <summary>The local position as it reads (or is set) under the given parent.</summary>
		internal virtual Vector3 GetLocalPosition(Transform p) => myLocalPosition;

		internal virtual void SetLocalPosition(Vector3 value, Transform p) => myLocalPosition = value;

		public Quaternion localRotation
		{
			get => myLocalRotation;
			set => myLocalRotation = value.normalized;
		}

		public Vector3 localScale
		{
			get => myLocalScale;
			set => myLocalScale = value;
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? myLocalRotation : parent.rotation * myLocalRotation;
			set => myLocalRotation = parent == null ? value.normalized : (Quaternion.Inverse(parent.rotation) * value).normalized;
		}

		/// <summary>The world scale as the product of the scales up the chain (Unity's lossyScale is an approximation too).</summary>
		public Vector3 lossyScale => parent == null ? myLocalScale : Vector3.Scale(parent.lossyScale, myLocalScale);

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p)
		{
			var local = localPosition + myLocalRotation * Vector3.Scale(myLocalScale, p);
			return parent == null ? local : parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var inParent = parent == null ? p : parent.InverseTransformPoint(p);
			return Vector3.Scale(Inverse(myLocalScale), Quaternion.Inverse(myLocalRotation) * (inParent - localPosition));
		}

		private static Vector3 Inverse(Vector3 scale)
		{
			return new Vector3(scale.x == 0f ? 0f : 1f / scale.x, scale.y == 0f ? 0f : 1f / scale.y, scale.z == 0f ? 0f : 1f / scale.z);
		}

		partial void OnBeforeParentChange(Transform p, bool worldPositionStays)
		{
			if (!worldPositionStays)
			{
				return;
			}
			// Keep the world pose: express it in the new parent's space before the move.
			var worldPosition = position;
			var worldRotation = rotation;
			var worldScale = lossyScale;
			SetLocalPosition(p == null ? worldPosition : p.InverseTransformPoint(worldPosition), p);
			myLocalRotation = p == null ? worldRotation : (Quaternion.Inverse(p.rotation) * worldRotation).normalized;
			myLocalScale = p == null ? worldScale : Vector3.Scale(worldScale, Inverse(p.lossyScale));
		}

		/// <summary>Sends a message to the active and enabled behaviours of this object, as Unity does for hierarchy changes.</summary>
		internal void SendToActive(string message)
		{
			foreach (var component in gameObject.myComponents.ToArray())
			{
				if (component is MonoBehaviour mb && mb.isActiveAndEnabled)
				{
					EngineLoop.Invoke(mb, message);
				}
			}
		}

		/// <summary>Takes over the pose of the plain Transform that a RectTransform replaces.</summary>
		internal void CopyPoseFrom(Transform other)
		{
			SetLocalPosition(other.localPosition, other.parent);
			myLocalRotation = other.myLocalRotation;
			myLocalScale = other.myLocalScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		[SerializeField] private Vector2 myAnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 myAnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 mySizeDelta = new Vector2(100f, 100f);
		[SerializeField] private Vector2 myPivot = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 myAnchoredPosition;

		public Vector2 anchorMin
		{
			get => myAnchorMin;
			set => SetDimension(ref myAnchorMin, value);
		}

		public Vector2 anchorMax
		{
			get => myAnchorMax;
			set => SetDimension(ref myAnchorMax, value);
		}

		public Vector2 pivot
		{
			get => myPivot;
			set => SetDimension(ref myPivot, value);
		}

		public Vector2 sizeDelta
		{
			get => mySizeDelta;
			set => SetDimension(ref mySizeDelta, value);
		}

		/// <summary>The pivot's position relative to the anchors' reference point (kept when the parent resizes).</summary>
		public Vector2 anchoredPosition
		{
			get => myAnchoredPosition;
			set => myAnchoredPosition = value;
		}

		internal override Vector3 GetLocalPosition(Transform p)
		{
			var reference = AnchorReference(p);
			return new Vector3(myAnchoredPosition.x + reference.x, myAnchoredPosition.y + reference.y, base.GetLocalPosition(p).z);
		}

		internal override void SetLocalPosition(Vector3 value, Transform p)
		{
			base.SetLocalPosition(value, p);
			var reference = AnchorReference(p);
			myAnchoredPosition = new Vector2(value.x - reference.x, value.y - reference.y);
		}

		/// <summary>The rectangle in local space, relative to the pivot.</summary>
		public Rect rect
		{
			get
			{
				var size = ParentSize();
				var w = size.x * (myAnchorMax.x - myAnchorMin.x) + mySizeDelta.x;
				var h = size.y * (myAnchorMax.y - myAnchorMin.y) + mySizeDelta.y;
				return new Rect(-myPivot.x * w, -myPivot.y * h, w, h);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var parentSize = ParentSize();
			var i = (int)axis;
			var delta = mySizeDelta;
			delta[i] = size - parentSize[i] * (myAnchorMax[i] - myAnchorMin[i]);
			sizeDelta = delta;
		}

		/// <summary>The four corners in world space: bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			for (var i = 0; i < 4; i++)
			{
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
			}
		}

		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		/// <summary>A change of the rect's size or anchors is sent to the object as OnRectTransformDimensionsChange.</summary>
		private void SetDimension(ref Vector2 field, Vector2 value)
		{
			if (field == value)
			{
				return;
			}
			field = value;
			SendToActive("OnRectTransformDimensionsChange");
		}

		private Vector2 ParentSize() => parent is RectTransform p ? p.rect.size : Vector2.zero;

		/// <summary>Where anchoredPosition (0, 0) lies in the parent's local space.</summary>
		private Vector2 AnchorReference(Transform p)
		{
			if (!(p is RectTransform rt))
			{
				return Vector2.zero;
			}
			var r = rt.rect;
			return new Vector2(
				r.x + r.width * (myAnchorMin.x + (myAnchorMax.x - myAnchorMin.x) * myPivot.x),
				r.y + r.height * (myAnchorMin.y + (myAnchorMax.y - myAnchorMin.y) * myPivot.y));
		}
	}
}
