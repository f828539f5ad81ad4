// Stand-in for UnityEngine.EventSystems: UIBehaviour (the base of the UI components), the pointer
// and drag handler interfaces, PointerEventData, and ExecuteEvents, through which the host (in
// place of Unity's input module) sends a click to an object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }

		protected virtual void OnEnable() { }

		protected virtual void Start() { }

		protected virtual void OnDisable() { }

		protected virtual void OnDestroy() { }

		protected virtual void OnRectTransformDimensionsChange() { }

		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		/// <summary>The enabled event system, as Unity keeps it.</summary>
		public static EventSystem current { get; set; }

		/// <summary>No pointer is down here (see Input), so it is over nothing.</summary>
		public bool IsPointerOverGameObject() => false;

		protected override void OnEnable()
		{
			base.OnEnable();
			current = this;
		}

		protected override void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
			base.OnDisable();
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, e) => h.OnPointerClick((PointerEventData)e);

		/// <summary>Calls the handler on every active and enabled component of the object that has it; true if any did.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = new List<T>();
			if (target != null && target.activeInHierarchy)
			{
				foreach (var component in target.GetComponents<Component>())
				{
					if (component is T handler && (!(component is Behaviour b) || b.isActiveAndEnabled))
					{
						handlers.Add(handler);
					}
				}
			}
			foreach (var handler in handlers)
			{
				functor(handler, eventData);
			}
			return handlers.Count > 0;
		}
	}
}
