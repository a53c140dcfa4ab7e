// Stand-in for Unity's UnityEngine.UI: Text, Image, Button and ScrollRect holding the values set on them.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
		public void SetNativeSize() { }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : MonoBehaviour {
		public RectTransform content;
		public void StopMovement() { }
	}
}
