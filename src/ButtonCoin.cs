/*
 * Button that spends coins. A click turns it off, then subtracts CoinCost and calls
 * successDelegate when the profile has enough coins; otherwise it opens the buy-coin popup. It
 * stays off until Init turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCoin : MonoBehaviour {

	private int coinCost;
	private Button button;

	public Text coinText;

	public System.Action successDelegate;

	public int CoinCost {
		get {
			return coinCost;
		}
		set {
			coinCost = value;
			// The setter also redraws the label, so coinText must be assigned first.
			coinText.text = coinCost + "";
		}
	}

	void Start () {
		button = gameObject.GetComponent<Button> ();
		button.onClick.AddListener (() => {
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			// Turned off before the check, so repeated clicks do nothing in either branch until
			// Init; with 50 coins and a cost of 30, one click leaves 20.
			button.enabled = false;

			if (DataCenter.Instance.CurrentProfile.CoinCount >= coinCost) {
				DataCenter.Instance.CurrentProfile.CoinCount -= coinCost;
				if (successDelegate != null)
					successDelegate ();
			} else {
				PopupFactory.PopupCreatePopup (PopupType.Buycoin);
			}
		});
	}

	void OnEnable(){
		coinText.text = coinCost + "";
	}

	public void Init(){
		if (button != null)
			button.enabled = true;
	}
}
