/*
 * Button that plays a reward ad. Init stores the label and the reward callback and starts a
 * coroutine that checks whether an ad is available for buttonText. A completed ad runs the
 * callback and then raises the profile's AdsWatched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWatchAds : MonoBehaviour {

	public Button button;
	public Text buttonText;

	private string availableText;
	private System.Action successDelegate;

	void Start () {
		button.onClick.AddListener (() => {
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			PluginManager.Instance.ShowRewardAds (() => {
				// Init must have run before a click completes an ad, since successDelegate is set
				// only there.
				successDelegate ();
				DataCenter.Instance.CurrentProfile.AdsWatched++;
			});
		});
	}

	public void Init(string text, System.Action cb){
		availableText = text;
		successDelegate = cb;
		StartCoroutine (PluginManager.Instance.IsReardAdsAvailable (buttonText, availableText));
	}
}
