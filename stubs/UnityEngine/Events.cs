// Stand-in for the Unity engine's UnityEvent: persistent (scene-set) listeners are counted apart from runtime ones (no Unity here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		public int GetPersistentEventCount()
		{
			return PersistentCount;
		}

		internal abstract int PersistentCount { get; }
	}

	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		private readonly List<UnityAction> persistent = new List<UnityAction>();
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		internal override int PersistentCount
		{
			get { return persistent.Count; }
		}

		/// <summary>A listener as a scene sets it in the inspector; GetPersistentEventCount counts these.</summary>
		public void AddPersistentListener(UnityAction call)
		{
			persistent.Add(call);
		}

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction a in persistent.ToArray()) a();
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}

	[System.Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		internal override int PersistentCount
		{
			get { return 0; }
		}

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
		}
	}
}
