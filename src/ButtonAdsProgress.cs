/*
 * Button that plays a reward ad and shows how many ads have been watched out of adsNeedCount. Each
 * completed ad raises the profile's AdsWatched and calls successDelegate. The bar redraws whenever
 * the profile signals a change in the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAdsProgress : MonoBehaviour {

	public Image progressBar;
	public Text progressText;

	[HideInInspector]
	public System.Action successDelegate;

	[HideInInspector]
	public int adsNeedCount;

	void Start () {
		Refresh ();
		GetComponent<Button> ().onClick.AddListener (() => {
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			// The reward callback runs only when the ad completes, and successDelegate must be set
			// by then.
			PluginManager.Instance.ShowRewardAds (() => {
				DataCenter.Instance.CurrentProfile.AdsWatched++;
				successDelegate ();
			});
		});
	}

	void OnEnable(){
		Refresh ();
		DataCenter.Instance.CurrentProfile.adsCountRefreshDelegate += Refresh;
	}

	void OnDisable(){
		DataCenter.Instance.CurrentProfile.adsCountRefreshDelegate -= Refresh;
	}

	void Refresh(){
		int adsWatched = DataCenter.Instance.CurrentProfile.AdsWatched;
		if (progressBar != null) {
			// Integer operands are cast first, so 2 watched of 5 needed gives fill 0.4 and the
			// text "2/5". The text is written only when progressBar is set.
			progressBar.fillAmount = (float)adsWatched / adsNeedCount;
			progressText.text = adsWatched + "/" + adsNeedCount;
		}
	}
}
