// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (no Unity here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return go.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			return go.GetComponentsInParent<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			go.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				bool was = isActiveAndEnabled;
				enabled_ = value;
				if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
				{
					if (!was && value) EngineLoop.Call(mb, "OnEnable");
					else if (was && !value) EngineLoop.Call(mb, "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabled_ && go != null && go.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public MonoBehaviour()
		{
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			EngineLoop.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.Root == routine) co.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) co.Stop();
		}
	}
}
