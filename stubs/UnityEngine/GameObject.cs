// Stand-in for the Unity engine's GameObject: components, activation and hierarchy lookups (no Unity here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool dontDestroyOnLoad;
		private Transform m_transform;

		/// <summary>
		/// Any integer is stored here; Unity accepts only layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool _)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			EngineLoop.objects.Add(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return activeSelf_; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelf_ || destroyed) return false;
				Transform p = m_transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = m_transform;
			t.go = this;
			components[components.IndexOf(old)] = t;
			m_transform = t;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			Transform p = old.parent;
			foreach (Transform c in old.children.ToArray()) c.SetParent(t, false);
			if (p != null)
			{
				int i = p.children.IndexOf(old);
				p.children[i] = t;
				t.parentT = p;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			EngineLoop.FillSerialized(c);
			Attach(c);
			if (activeInHierarchy) EngineLoop.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			for (Transform t = m_transform; t != null; t = t.parent)
			{
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			}
			return list.ToArray();
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			if (value)
			{
				activeSelf_ = true;
				EngineLoop.Activate(this);
			}
			else
			{
				EngineLoop.Deactivate(this);
				activeSelf_ = false;
			}
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object (what NGUI does).</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName, 0);
				// A missing receiver is skipped silently here, whereas Unity by default logs an
				// error when no component has the method.
				if (m == null) continue;
				object r = m.Invoke(c, null);
				if (r is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
		}

		/// <summary>
		/// Only an exact name matches here, while Unity also accepts a slash-separated hierarchy
		/// path, which this stub compares as a plain name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return EngineLoop.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
		}
	}
}
