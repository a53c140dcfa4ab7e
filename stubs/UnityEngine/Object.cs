// Stand-in for Unity's UnityEngine.Object: name, the "destroyed equals null" rule, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Comparison and truthiness treat a destroyed object as null, so after a queued Destroy has
	/// run, a reference to it reads as null.
	/// </summary>
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) {
			bool na = Dead(a), nb = Dead(b);
			return na || nb ? na && nb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (obj) Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
		}
		/// <summary>
		/// Unity's DontDestroyOnLoad only accepts a root GameObject or a component on one, and logs
		/// a warning otherwise; this stub instead marks the whole root above the target.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			go.transform.root.gameObject.keep = true;
		}

		// Clones a GameObject tree (or the tree a component sits in); fields referring inside the tree point at the copies.
		static Object Copy(Object original) {
			// Only GameObjects and components can be cloned here, and any other Object throws
			// InvalidCastException; Unity clones any Object.
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			copy.Activate();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			foreach (Component c in src.components) {
				Component n = c is Transform ? go.ReplaceTransform(c.GetType()) : go.Attach(c.GetType());
				map[c] = n;
			}
			foreach (Transform child in src.transform) {
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
				cc.transform.localScale = child.localScale;
			}
			return go;
		}

		static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			if (from is Behaviour) ((Behaviour)to).enabledSelf = ((Behaviour)from).enabledSelf;
			for (Type t = from.GetType(); Array.IndexOf(baseTypes, t) < 0; t = t.BaseType)
				CopyDeclared(t, from, to, map);
		}
		static void CopyDeclared(Type t, object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : v;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			// A serializable class of the game's or the engine's (a UnityEvent too) is held by value, as the engine's serializer copies it.
			if (v == null || v is Delegate || !v.GetType().IsClass || v.GetType().Assembly == typeof(object).Assembly) return v;
			bool serializable = false;
			for (Type t = v.GetType(); t != typeof(object); t = t.BaseType) serializable |= t.IsSerializable;
			if (!serializable) return v;
			object c = Activator.CreateInstance(v.GetType(), true);
			for (Type t = v.GetType(); t != typeof(object); t = t.BaseType) CopyDeclared(t, v, c, map);
			return c;
		}
	}
}
