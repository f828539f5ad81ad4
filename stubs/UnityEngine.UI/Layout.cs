// Stand-in for UnityEngine.UI's layout and scrolling: layout groups keep their settings and place
// nothing (placing only draws); ContentSizeFitter sizes its rect to the preferred size of the
// object's layout element (a Text or an Image); ScrollRect moves its content by the drag deltas
// it is sent and keeps its velocity as a value.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] private RectOffset myPadding = new RectOffset();

		public RectOffset padding
		{
			get => myPadding;
			set => myPadding = value;
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		[SerializeField] private Axis myStartAxis;
		[SerializeField] private Vector2 myCellSize = new Vector2(100f, 100f);
		[SerializeField] private Vector2 mySpacing;

		public Axis startAxis
		{
			get => myStartAxis;
			set => myStartAxis = value;
		}

		public Vector2 cellSize
		{
			get => myCellSize;
			set => myCellSize = value;
		}

		public Vector2 spacing
		{
			get => mySpacing;
			set => mySpacing = value;
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		[SerializeField] private FitMode myHorizontalFit;
		[SerializeField] private FitMode myVerticalFit;

		public FitMode horizontalFit
		{
			get => myHorizontalFit;
			set => myHorizontalFit = value;
		}

		public virtual void SetLayoutHorizontal() => Fit(RectTransform.Axis.Horizontal, myHorizontalFit);

		public virtual void SetLayoutVertical() => Fit(RectTransform.Axis.Vertical, myVerticalFit);

		private void Fit(RectTransform.Axis axis, FitMode fit)
		{
			var element = GetComponent<ILayoutElement>();
			if (fit != FitMode.PreferredSize || element == null)
			{
				return;
			}
			var rt = (RectTransform)transform;
			rt.SetSizeWithCurrentAnchors(axis, axis == RectTransform.Axis.Horizontal ? element.preferredWidth : element.preferredHeight);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] private RectTransform myContent;
		[SerializeField] private RectTransform myViewport;
		[SerializeField] private bool myHorizontal = true;
		[SerializeField] private bool myVertical = true;
		[SerializeField] private bool myInertia = true;
		[SerializeField] private ScrollRectEvent myOnValueChanged = new ScrollRectEvent();

		public RectTransform content
		{
			get => myContent;
			set => myContent = value;
		}

		public RectTransform viewport
		{
			get => myViewport;
			set => myViewport = value;
		}

		public bool horizontal
		{
			get => myHorizontal;
			set => myHorizontal = value;
		}

		public bool vertical
		{
			get => myVertical;
			set => myVertical = value;
		}

		public bool inertia
		{
			get => myInertia;
			set => myInertia = value;
		}

		public Vector2 velocity { get; set; }

		/// <summary>0 shows the content's left edge in the viewport, 1 its right edge.</summary>
		public float horizontalNormalizedPosition
		{
			get => GetNormalizedPosition(0);
			set => SetNormalizedPosition(value, 0);
		}

		/// <summary>0 shows the content's bottom edge in the viewport, 1 its top edge.</summary>
		public float verticalNormalizedPosition
		{
			get => GetNormalizedPosition(1);
			set => SetNormalizedPosition(value, 1);
		}

		public ScrollRectEvent onValueChanged
		{
			get => myOnValueChanged;
			set => myOnValueChanged = value;
		}

		public virtual void OnBeginDrag(PointerEventData eventData) => velocity = Vector2.zero;

		/// <summary>Moves the content by the drag's delta along the directions that scroll.</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (myContent == null || !IsActive())
			{
				return;
			}
			var delta = new Vector2(myHorizontal ? eventData.delta.x : 0f, myVertical ? eventData.delta.y : 0f);
			if (delta != Vector2.zero)
			{
				myContent.anchoredPosition += delta;
				myOnValueChanged.Invoke(myContent.anchoredPosition);
			}
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }

		protected virtual void LateUpdate() { }

		private RectTransform ViewRect => myViewport != null ? myViewport : (RectTransform)transform;

		/// <summary>The content's and the viewport's lower edge and size along an axis, in the viewport's space.</summary>
		private void Bounds(int axis, out float contentMin, out float contentSize, out float viewMin, out float viewSize)
		{
			var view = ViewRect;
			var low = view.InverseTransformPoint(myContent.TransformPoint(new Vector3(myContent.rect.xMin, myContent.rect.yMin)));
			var high = view.InverseTransformPoint(myContent.TransformPoint(new Vector3(myContent.rect.xMax, myContent.rect.yMax)));
			contentMin = Mathf.Min(low[axis], high[axis]);
			contentSize = Mathf.Abs(high[axis] - low[axis]);
			viewMin = axis == 0 ? view.rect.xMin : view.rect.yMin;
			viewSize = view.rect.size[axis];
		}

		private float GetNormalizedPosition(int axis)
		{
			if (myContent == null)
			{
				return 0f;
			}
			Bounds(axis, out var contentMin, out var contentSize, out var viewMin, out var viewSize);
			var hidden = contentSize - viewSize;
			if (hidden <= 0f)
			{
				return viewMin > contentMin ? 1f : 0f;
			}
			return (viewMin - contentMin) / hidden;
		}

		/// <summary>Moves the content so that the given share of its hidden part lies below (left of) the viewport, as Unity does.</summary>
		private void SetNormalizedPosition(float value, int axis)
		{
			if (myContent == null)
			{
				return;
			}
			Bounds(axis, out var contentMin, out var contentSize, out var viewMin, out var viewSize);
			var hidden = contentSize - viewSize;
			var delta = viewMin - value * hidden - contentMin;
			if (Mathf.Abs(delta) > 0.01f)
			{
				var position = myContent.anchoredPosition;
				position[axis] += delta;
				myContent.anchoredPosition = position;
				myOnValueChanged.Invoke(new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)));
			}
		}
	}
}
