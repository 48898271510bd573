// Stand-in for the Unity engine's Object: identity, names, deferred Destroy and Unity's null comparison (no Unity here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_name = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value ?? ""; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool anull = ReferenceEquals(a, null) || a.destroyed;
			bool bnull = ReferenceEquals(b, null) || b.destroyed;
			if (anull || bnull) return anull && bnull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && this == null);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			// The delay t is ignored here and the object is queued at once, whereas Unity destroys
			// it only after t seconds.
			EngineLoop.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Here the flag goes on the root of any object, whereas Unity honours
			// DontDestroyOnLoad only for root objects and warns for the rest.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		/// <summary>Copies a GameObject tree with its components and field values; references inside the tree point into the copy.</summary>
		public static Object Instantiate(Object original, Transform parent)
		{
			GameObject srcgo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject root = CloneTree(srcgo, map);
			foreach (var pair in map.ToArray())
			{
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
			}
			root.name = srcgo.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			EngineLoop.Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, true);
			go.activeSelf_ = src.activeSelf;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform;
			if (st is RectTransform srt) go.ReplaceTransform(new RectTransform { sizeDelta = srt.sizeDelta });
			go.transform.localPosition = st.localPosition;
			go.transform.localRotation = st.localRotation;
			go.transform.localScale = st.localScale;
			map[st] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).enabled_ = b.enabled_;
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(go.transform, false);
			}
			return go;
		}

		private static readonly HashSet<Type> engineBases = new HashSet<Type>
		{
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject)
		};

		internal static IEnumerable<FieldInfo> InstanceFields(Type t)
		{
			for (; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return f;
				}
			}
		}

		private static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in InstanceFields(src.GetType()))
			{
				// Every instance field is copied here, private and unserialized ones too, and
				// delegates and objects of non-serializable classes are shared with the original;
				// Unity copies serialized fields only.
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
		}

		private static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Delegate) return v;
			if (map.TryGetValue(v, out object done)) return done;
			Type t = v.GetType();
			if (v is Array arr)
			{
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object nv = t.IsValueType ? v : Activator.CreateInstance(t, true);
				if (!t.IsValueType) map[v] = nv;
				for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
				{
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(nv, CopyValue(f.GetValue(v), map));
					}
				}
				return nv;
			}
			return v;
		}
	}
}
