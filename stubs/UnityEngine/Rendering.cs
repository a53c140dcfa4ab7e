// Stand-in for Unity's rendering: camera, sprites, renderers, particles, textures and the immediate-mode GUI hold the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object { }

	public class Texture : Object { }

	public sealed class Texture2D : Texture {
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public static class SortingLayer {
		static readonly List<string> names = new List<string> { "Default" };
		public static int NameToID(string name) {
			// An unknown name is added here as a new layer; Unity cannot add sorting layers at
			// runtime.
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		/// <summary>
		/// The name and the ID are separate fields here, while in Unity setting one changes the
		/// other.
		/// </summary>
		public string sortingLayerName = "Default";
		public int sortingLayerID;
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public sealed class TrailRenderer : Renderer {
		public float time = 5, startWidth = 1, endWidth = 1;
	}

	public sealed class ParticleSystem : Component {
		public Color startColor = Color.white;
		public void Play() { }
		public void Stop() { }
	}

	public struct ParticleCollisionEvent { }

	// An orthographic camera looking down +z: the screen's centre is the camera's position.
	public sealed class Camera : Behaviour {
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unit, c.y + (p.y - Screen.height * 0.5f) * unit, c.z + p.z);
		}
	}

	public class GUIContent {
		public static readonly GUIContent none = new GUIContent();
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
	}
}
