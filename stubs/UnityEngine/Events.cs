// Stand-in for the Unity engine's UnityEvent: persistent (scene-set) listeners are counted apart from runtime ones (no Unity here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> persistent = new List<UnityAction>();
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public int GetPersistentEventCount()
		{
			return persistent.Count;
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

		public void Invoke()
		{
			foreach (UnityAction a in persistent.ToArray()) a();
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}
