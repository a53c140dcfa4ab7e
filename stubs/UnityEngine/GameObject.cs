// Stand-in for Unity's UnityEngine.GameObject: name, tag, layer, active flag, components, Find by name or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset;

		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool unused) {
			this.name = name;
			activeSelf = true;
			Attach(typeof(Transform));
			all.Add(this);
		}

		internal Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) MonoBehaviour.live.Add((MonoBehaviour)c);
			return c;
		}

		// A RectTransform (or any Transform kind) takes the place of the plain Transform, keeping the hierarchy.
		internal Transform ReplaceTransform(Type type) {
			Transform old = transform;
			if (old.GetType() == type) return old;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t.gameObject = this;
			t.TakeOver(old);
			components[0] = t;
			return t;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
			Component c = Attach(type);
			Activate();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}
		void Collect<T>(List<T> list) {
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform child in transform) child.gameObject.Collect(list);
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			Activate();
		}

		internal bool InScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		// Sends Awake / OnEnable / OnDisable to every script in the tree whose state no longer matches its object's.
		internal void Activate() {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Refresh(false);
			foreach (Transform child in transform) child.gameObject.Activate();
		}

		public static GameObject Find(string name) {
			foreach (GameObject go in all)
				if (go.name == name && go.activeInHierarchy && go.InScene) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in all)
				if (go.tag == tag && go.activeInHierarchy && go.InScene) return go;
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return null;
		}
	}
}
