// Stand-in for UnityEngine.UI's selectables as plain state with Unity's rules: Button invokes
// onClick when clicked while active and interactable; Toggle flips on a click, and a ToggleGroup
// keeps at most one of its toggles on (and one on unless allowSwitchOff); Slider clamps its value
// to [minValue, maxValue]; InputField reports text changes. Change events fire only on a change.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField] private bool myInteractable = true;
		[SerializeField] private Graphic myTargetGraphic;

		public bool interactable
		{
			get => myInteractable;
			set => myInteractable = value;
		}

		public Graphic targetGraphic
		{
			get => myTargetGraphic;
			set => myTargetGraphic = value;
		}

		/// <summary>Interactable, and no CanvasGroup above forbids it (up to one that ignores its parents).</summary>
		public virtual bool IsInteractable()
		{
			if (!myInteractable)
			{
				return false;
			}
			for (var t = transform; t != null; t = t.parent)
			{
				foreach (var group in t.GetComponents<CanvasGroup>())
				{
					if (group.enabled && !group.interactable)
					{
						return false;
					}
					if (group.enabled && group.ignoreParentGroups)
					{
						return true;
					}
				}
			}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }

		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent myOnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get => myOnClick;
			set => myOnClick = value;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// The pointer button is not checked here. Unity's Button and Toggle react only to the
			// left button.
			if (IsActive() && IsInteractable())
			{
				myOnClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] private bool myIsOn;
		[SerializeField] private ToggleGroup myGroup;
		[SerializeField] private ToggleEvent myOnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged
		{
			get => myOnValueChanged;
			set => myOnValueChanged = value;
		}

		public bool isOn
		{
			get => myIsOn;
			set => Set(value, true);
		}

		public ToggleGroup group
		{
			get => myGroup;
			set => SetToggleGroup(value, true);
		}

		public void SetIsOnWithoutNotify(bool value) => Set(value, false);

		protected override void OnEnable()
		{
			base.OnEnable();
			SetToggleGroup(myGroup, false);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null, false);
			base.OnDisable();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}

		private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			myGroup?.UnregisterToggle(this);
			if (setMemberValue)
			{
				myGroup = newGroup;
			}
			if (newGroup != null && IsActive())
			{
				newGroup.RegisterToggle(this);
				if (myIsOn)
				{
					newGroup.NotifyToggleOn(this);
				}
			}
		}

		private void Set(bool value, bool sendCallback)
		{
			if (myIsOn == value)
			{
				return;
			}
			myIsOn = value;
			if (myGroup != null && myGroup.isActiveAndEnabled && IsActive())
			{
				if (myIsOn || (!myGroup.AnyTogglesOn() && !myGroup.allowSwitchOff))
				{
					myIsOn = true;
					myGroup.NotifyToggleOn(this, sendCallback);
				}
			}
			if (sendCallback)
			{
				myOnValueChanged.Invoke(myIsOn);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool myAllowSwitchOff;
		private readonly List<Toggle> myToggles = new List<Toggle>();

		public bool allowSwitchOff
		{
			get => myAllowSwitchOff;
			set => myAllowSwitchOff = value;
		}

		protected override void Start()
		{
			EnsureValidState();
			base.Start();
		}

		protected override void OnEnable()
		{
			EnsureValidState();
			base.OnEnable();
		}

		/// <summary>Turns the group's other toggles off.</summary>
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			// A toggle that is not in the group, or null, is accepted here. Unity throws
			// ArgumentException for it.
			foreach (var other in myToggles.ToArray())
			{
				if (other == toggle)
				{
					continue;
				}
				if (sendCallback)
				{
					other.isOn = false;
				}
				else
				{
					other.SetIsOnWithoutNotify(false);
				}
			}
		}

		public void UnregisterToggle(Toggle toggle) => myToggles.Remove(toggle);

		public void RegisterToggle(Toggle toggle)
		{
			if (!myToggles.Contains(toggle))
			{
				myToggles.Add(toggle);
			}
		}

		/// <summary>With switching off forbidden, turns the first toggle on when none is; keeps only the first of several on.</summary>
		public void EnsureValidState()
		{
			if (!myAllowSwitchOff && !AnyTogglesOn() && myToggles.Count != 0)
			{
				myToggles[0].isOn = true;
				NotifyToggleOn(myToggles[0]);
			}
			var active = ActiveToggles().ToList();
			foreach (var toggle in active.Skip(1))
			{
				toggle.isOn = false;
			}
		}

		public bool AnyTogglesOn() => myToggles.Any(t => t.isOn);

		public IEnumerable<Toggle> ActiveToggles() => myToggles.Where(t => t.isOn);

		public void SetAllTogglesOff(bool sendCallback = true)
		{
			var oldAllowSwitchOff = myAllowSwitchOff;
			myAllowSwitchOff = true;
			foreach (var toggle in myToggles.ToArray())
			{
				if (sendCallback)
				{
					toggle.isOn = false;
				}
				else
				{
					toggle.SetIsOnWithoutNotify(false);
				}
			}
			myAllowSwitchOff = oldAllowSwitchOff;
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] private float myMinValue;
		[SerializeField] private float myMaxValue = 1f;
		[SerializeField] private float myValue;
		[SerializeField] private SliderEvent myOnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged
		{
			get => myOnValueChanged;
			set => myOnValueChanged = value;
		}

		public float minValue
		{
			get => myMinValue;
			set
			{
				myMinValue = value;
				Set(myValue, true);
			}
		}

		public float maxValue
		{
			get => myMaxValue;
			set
			{
				myMaxValue = value;
				Set(myValue, true);
			}
		}

		public float value
		{
			get => myValue;
			set => Set(value, true);
		}

		private void Set(float input, bool sendCallback)
		{
			// There is no wholeNumbers rounding here. Unity's Slider also rounds the clamped value
			// when wholeNumbers is set.
			var newValue = Mathf.Clamp(input, myMinValue, myMaxValue);
			if (myValue == newValue)
			{
				return;
			}
			myValue = newValue;
			if (sendCallback)
			{
				myOnValueChanged.Invoke(newValue);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] private string myText = string.Empty;
		[SerializeField] private OnChangeEvent myOnValueChanged = new OnChangeEvent();
		[SerializeField] private SubmitEvent myOnEndEdit = new SubmitEvent();

		public OnChangeEvent onValueChanged
		{
			get => myOnValueChanged;
			set => myOnValueChanged = value;
		}

		public SubmitEvent onEndEdit
		{
			get => myOnEndEdit;
			set => myOnEndEdit = value;
		}

		public string text
		{
			get => myText;
			set
			{
				var newText = value ?? string.Empty;
				if (myText == newText)
				{
					return;
				}
				myText = newText;
				myOnValueChanged.Invoke(newText);
			}
		}
	}

	public class Dropdown : Selectable { }
}
