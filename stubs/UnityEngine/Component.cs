// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups, the enabled flag, messages by name, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() {
			T[] found = go.GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		internal bool enabledSelf = true;
		public bool enabled {
			get { return enabledSelf; }
			set {
				enabledSelf = value;
				if (this is MonoBehaviour) ((MonoBehaviour)this).Refresh(false);
			}
		}
		public bool isActiveAndEnabled { get { return enabledSelf && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal bool awoken, onEnabled, started;

		// Awake once the object is active, then OnEnable / OnDisable as the script and its object turn on and off.
		internal void Refresh(bool dying) {
			if (destroyed || Host.holding) return;
			bool objectOn = !dying && go.InScene && go.activeInHierarchy;
			if (!objectOn) StopAllCoroutines();
			else if (!awoken) {
				awoken = true;
				Send("Awake");
				Refresh(dying);
				return;
			}
			bool on = objectOn && enabledSelf;
			if (on == onEnabled) return;
			onEnabled = on;
			Send(on ? "OnEnable" : "OnDisable");
		}

		// Finds the message on the most-derived class first, private ones too, as the engine does.
		internal static MethodInfo Find(Type type, string name, int args) {
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			// A message is matched by name and parameter count only, so a handler declared without
			// the argument the host passes (a parameterless OnCollisionEnter2D, say) is never
			// called in this stub, whereas Unity also calls such a handler with the parameter left
			// out.
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length == args) { m = c; break; }
			return methods[key] = m;
		}

		internal void Send(string name, params object[] args) {
			MethodInfo m = Find(GetType(), name, args.Length);
			if (m == null) return;
			try {
				m.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			if (c.Step()) Host.coroutines.Add(c);
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() {
			foreach (Coroutine c in Host.coroutines)
				if (c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Call { owner = this, method = methodName, due = Time.timeD + time }); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}
}
