// Stand-in for Unity's data services: PlayerPrefs, Resources, TextAsset, ScriptableObject, JsonUtility, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;

namespace UnityEngine {
	// One file under persistentDataPath, written on each change; each value kept as "i:" or "s:" plus its text.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string file;

		static Dictionary<string, string> Values {
			get {
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (values == null || path != file) {
					file = path;
					values = File.Exists(path) ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		internal static void Forget() { values = null; }

		static string Get(string key, string kind) {
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(2) : null;
		}
		static void Set(string key, string value) {
			Values[key] = value;
			// Writes to disk on every change, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(file, JsonMapper.ToJson(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			string v = Get(key, "i:");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
	}

	public class TextAsset : Object {
		public byte[] bytes { get; internal set; }
		public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd(); } }
	}

	public class ScriptableObject : Object { }

	// Loads from the Resources folder next to the game's assembly; prefabs come from the host.
	public static class Resources {
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
			if (!Directory.Exists(Path.GetDirectoryName(full))) return null;
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*")) {
				string ext = Path.GetExtension(f);
				// Only these text kinds and .asset files load; a path with only other files, such
				// as images or sounds, gives null, whereas Unity loads any asset type.
				if (ext == ".bytes" || ext == ".txt" || ext == ".json")
					o = new TextAsset { bytes = File.ReadAllBytes(f) };
				else if (ext == ".asset") {
					JsonData asset = JsonMapper.ToObject(File.ReadAllText(f));
					string cls = (string)asset["class"];
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cls)).First(t => t != null);
					o = (Object)Activator.CreateInstance(type);
					JsonUtility.FromJsonOverwrite(asset["data"].ToJson(), o);
				} else continue;
				o.name = Path.GetFileName(full);
				return loaded[path] = o;
			}
			return null;
		}
		public static Object Load(string path, Type systemTypeInstance) {
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// Loads at once and returns a finished request, whereas Unity loads in the background and
		/// finishes the request in a later frame.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path), isDone = true }; }
	}

	// Hands on to LitJson: public fields by name, unknown keys skipped.
	public static class JsonUtility {
		public static T FromJson<T>(string json) { return JsonMapper.ToObject<T>(json); }
		public static void FromJsonOverwrite(string json, object objectToOverwrite) {
			Type type = objectToOverwrite.GetType();
			object read = JsonMapper.ToObject(json, type);
			foreach (string key in JsonMapper.ToObject(json).Keys) {
				FieldInfo f = type.GetField(key);
				if (f != null) f.SetValue(objectToOverwrite, f.GetValue(read));
			}
		}
	}

	// A real HTTP GET on a worker thread; a coroutine that yields it waits for the answer.
	public class WWW : CustomYieldInstruction {
		readonly Thread thread;
		public string text { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// Blocks until the download ends and then reports false, so a coroutine yielding it stalls
		/// the frame, unlike Unity's WWW, which never blocks.
		/// </summary>
		public override bool keepWaiting { get { thread.Join(); return false; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public WWW(string url) {
			thread = new Thread(() => {
				try {
					using (var client = new WebClient { Encoding = Encoding.UTF8 }) text = client.DownloadString(url);
				} catch (Exception e) {
					error = e.Message;
					text = "";
				}
			}) { IsBackground = true };
			thread.Start();
		}
	}
}
