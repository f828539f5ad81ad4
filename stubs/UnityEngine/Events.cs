// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent, whose Invoke calls the
// listeners added at run time, in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> myListeners = new List<Delegate>();

		protected void Add(Delegate call) => Listeners.Add(call);

		protected void Remove(Delegate call) => Listeners.RemoveAll(d => d.Equals(call));

		/// <summary>The listeners as they stand when the event starts (a listener may add or remove others).</summary>
		protected Delegate[] Snapshot() => Listeners.ToArray();

		public void RemoveAllListeners() => Listeners.Clear();

		private List<Delegate> Listeners => myListeners ??= new List<Delegate>();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);

		public void RemoveListener(UnityAction call) => Remove(call);

		public void Invoke()
		{
			foreach (UnityAction call in Snapshot())
			{
				call();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);

		public void RemoveListener(UnityAction<T0> call) => Remove(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Snapshot())
			{
				call(arg0);
			}
		}
	}
}
