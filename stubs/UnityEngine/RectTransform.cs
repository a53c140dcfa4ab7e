// Stand-in for Unity's UnityEngine.RectTransform: anchors and size as plain values; the anchored position is the local position.
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

		// The corners around a centred pivot.
		public Vector2 offsetMin {
			get { return anchoredPosition - sizeDelta * 0.5f; }
			set { SetCorners(value, offsetMax); }
		}
		public Vector2 offsetMax {
			get { return anchoredPosition + sizeDelta * 0.5f; }
			set { SetCorners(offsetMin, value); }
		}
		void SetCorners(Vector2 min, Vector2 max) {
			sizeDelta = max - min;
			anchoredPosition = (min + max) * 0.5f;
		}
	}
}
