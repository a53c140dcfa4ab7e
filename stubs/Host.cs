// The editor's and the player loop's part, for the example and the tests: scenes, prefabs, frames, input, and what the game asked of the device.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Host {
		public const float Step = 1f / 60;

		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public double due;
		}
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static bool holding;
		internal static string pendingScene;
		// For the tween stand-in: run once a frame after the scripts' coroutines, and on Reset.
		internal static event Action Ticked, Cleared;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static bool mousePressed, mouseReleased;

		public static readonly List<string> LoadedScenes = new List<string>();
		public static string LastLoadedScene { get { return LoadedScenes.LastOrDefault(); } }
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitAsked;
		// Exceptions the engine would have logged and gone on from (thrown by messages, coroutines, Invoke).
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset() {
			holding = false;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			GameObject.all.Clear();
			MonoBehaviour.live.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Resources.loaded.Clear();
			PlayerPrefs.Forget();
			LayerMask.names.Clear();
			Time.timeD = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			keysPressed.Clear();
			Input.keysDown.Clear();
			mousePressed = mouseReleased = Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
			Input.mousePosition = Vector3.zero;
			pendingScene = null;
			LoadedScenes.Clear();
			OpenedUrls.Clear();
			QuitAsked = false;
			Errors.Clear();
			if (Cleared != null) Cleared();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// The prefab leaves the scene: it gets no more messages, is not found, and Resources.Load(path) returns it.
		// Built inside Build, it never gets any.
		public static void RegisterPrefab(string path, GameObject prefab) {
			prefab.asset = true;
			prefab.Activate();
			Resources.loaded[path] = prefab;
		}

		// An asset (a clip, a sprite) that Resources.Load(path) returns.
		public static void RegisterAsset(string path, Object asset) { Resources.loaded[path] = asset; }

		// Builds objects as a saved scene holds them: fields are set before any Awake, then all wake together.
		public static void Build(Action build) {
			holding = true;
			try {
				build();
			} finally {
				holding = false;
			}
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) go.Activate();
		}

		public static void RunFrames(int n) {
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			Time.frameCount++;
			Time.deltaTime = Step * Time.timeScale;
			Time.timeD += Time.deltaTime;
			Input.keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			if (mousePressed) Input.mouseDown = Input.mouseHeld = true;
			if (mouseReleased) {
				Input.mouseUp = true;
				Input.mouseHeld = false;
			}
			mousePressed = mouseReleased = false;

			MonoBehaviour[] scripts = MonoBehaviour.live.ToArray();
			foreach (MonoBehaviour b in scripts)
				if (b.onEnabled && !b.started) {
					b.started = true;
					b.Send("Start");
				}
			foreach (MonoBehaviour b in scripts)
				if (b.onEnabled && b.started) b.Send("Update");

			foreach (Call c in invokes.OrderBy(c => c.due).ToArray())
				if (c.due <= Time.timeD + 1e-6 && invokes.Remove(c)) c.owner.Send(c.method);
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			if (Ticked != null) Ticked();

			foreach (MonoBehaviour b in MonoBehaviour.live.ToArray())
				if (b.onEnabled) b.Send("OnGUI");

			for (int i = 0; i < destroyQueue.Count; i++)
				if (destroyQueue[i].Value <= Time.timeD + 1e-6) {
					Object o = destroyQueue[i].Key;
					destroyQueue.RemoveAt(i--);
					DestroyNow(o);
				}
			if (pendingScene != null) LoadScene();
			Input.keysDown.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		static void LoadScene() {
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null && !go.keep && go.InScene) DestroyNow(go);
			Action build;
			if (scenes.TryGetValue(name, out build)) Build(build);
		}

		// The end-of-frame half of Object.Destroy: OnDisable and OnDestroy, then the object is gone (== null).
		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					b.Refresh(true);
					if (b.awoken) b.Send("OnDestroy");
					MonoBehaviour.live.Remove(b);
					invokes.RemoveAll(i => i.owner == b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Component c in go.components.ToArray())
				if (!(c is Transform)) DestroyNow(c);
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			go.transform.SetParentRaw(null);
			go.transform.destroyed = go.destroyed = true;
			GameObject.all.Remove(go);
		}

		// A tap on the button, as the event system passes it on: only to an active, enabled button.
		public static void Press(Button button) {
			if (button.isActiveAndEnabled) button.onClick.Invoke();
		}

		public static void PressKey(KeyCode key) { keysPressed.Add(key); }
		public static void MouseDown(Vector3 position) {
			Input.mousePosition = position;
			mousePressed = true;
		}
		public static void MouseUp(Vector3 position) {
			Input.mousePosition = position;
			mouseReleased = true;
		}

		// What the engine sends on a collision, a trigger, a click on a collider or an animation event.
		public static void Send(GameObject target, string message, params object[] args) {
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Send(message, args);
		}
	}
}
