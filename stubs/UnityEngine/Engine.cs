// Stand-in for Unity's engine services: Time, Debug, Application, Screen, Input, KeyCode, LayerMask and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	// Time moves only when the host runs a frame.
	public static class Time {
		internal static double timeD;
		internal static int frameCount;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception e) {
			Host.Errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static string bundleIdentifier { get { return "com.Company.ProductName"; } }
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
		public static void Quit() { Host.QuitAsked = true; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { Escape = 27 }

	// Set by the host: what is pressed this frame, what is held, where the pointer is.
	public static class Input {
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	// Layer names live in the editor's project settings; here "Default" is the built-in layer 0 and each
	// new name takes the next user layer.
	public static class LayerMask {
		internal static readonly List<string> names = new List<string>();
		public static int NameToLayer(string layerName) {
			if (layerName == "Default") return 0;
			if (!names.Contains(layerName)) names.Add(layerName);
			return 8 + names.IndexOf(layerName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}
}
