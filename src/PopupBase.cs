/*
 * Base for popups. On Start it creates a dimming mask and places itself just after the mask in the
 * sibling order. Depending on type, it wires a close button and adds a coin counter. When it is
 * destroyed, it runs closeCallbackDelegate and removes its mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBase : MonoBehaviour {

	public PoupType type;
	public Color maskColor;

	private UIMask mask;
	protected Button goBackButton;

	GameObject coinDisplay;

	[HideInInspector]
	public System.Action closeCallbackDelegate;

	protected virtual void Start () {

		mask = UIMask.Create (maskColor);
	
		// The next sibling index draws over the mask; both sit under the UIRoot object when
		// created through PopupFactory and UIMask.
		transform.SetSiblingIndex (mask .transform .GetSiblingIndex()+1);
		switch (type) {
		case PoupType.Normal :
			//Normal popup start
			goBackButton = transform.Find("goback_button").GetComponent<Button>();
			goBackButton.onClick.AddListener(() =>
			                                       	{
				AudioManager.Instance.PlayTone(ToneType.ButtonClick);
				Destroy(this.gameObject);
			}
			                                       	);

			coinDisplay = CoinDisplay.Create (transform);

			break;

		case PoupType.PurePopup:

			break;
		case PoupType.OnlyCoinPopup:
			coinDisplay = CoinDisplay.Create (transform);

			break;


		default:
			break;

		}

	}

	/// <summary>
	/// Every way of closing ends here, so the callback runs and the mask is removed whether the
	/// back button or a subclass destroyed the popup.
	/// </summary>
	void OnDestroy(){
		if(closeCallbackDelegate != null)
			closeCallbackDelegate();
		Destroy (mask.gameObject);
	}

}
