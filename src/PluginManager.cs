/*
 * Front for purchases, ads and the leaderboard: it starts the online configuration request with
 * appkey on Start, and gates interstitials and banners on the remove-ads flag in PlayerPrefs and
 * on OnlineConfig's StartAds and ShowBanner values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Soomla.Store;
using Plugins;

public class PluginManager : MonoBehaviour {
	public static PluginManager Instance;

	public Color fadeColor = Color.black;
	public string appkey;

	public Action<bool,PurchaseObject> purchaseEndDelegate;

	public bool AdsDisable{
		get{
			return PlayerPrefs.GetInt(DataCenter.KEY_REMOVE_ADS,0) == 1;
		}
	}

	void Awake(){
		Instance = this;
	}

	void Start(){
		StartCoroutine(OnlineConfig.Instance.Init(appkey));
	}

	public void InitIab(){
		SoomlaStore.Initialize();
	}

	public void BuyProduct(PurchaseObject po){
		// The store item id is the IabProduct name, such as coinpack1; the result and the purchase
		// object go to purchaseEndDelegate if one is set.
		SoomlaStore.BuyMarketItem(po.iabProduct.ToString(),(result) => {
			if(purchaseEndDelegate != null)
				purchaseEndDelegate(result,po);
		});
	}

	public void ShowRewardAds(Action onWatched){
		AdService.ShowRewardAd((finished) => {
			if(finished)
				onWatched();
		});
	}

	public IEnumerator IsReardAdsAvailable(Text buttonText,string availableText){
		// Polls once a second and keeps going until an ad is ready; only then is the button text
		// changed.
		while(!AdService.IsRewardAdReady())
			yield return new WaitForSeconds(1);
		buttonText.text = availableText;
	}

	public void RequestInterstitial(AdsPosition position){
		//StartAds为0时开局不弹广告
		if(AdsDisable || (position == AdsPosition.GameStart && OnlineConfig.Instance.StartAds == 0))
			return;
		AdService.ShowInterstitial();
	}

	public void ShowBanner(){
		if(AdsDisable || OnlineConfig.Instance.ShowBanner == 0)
			return;
		AdService.ShowBanner();
	}

	public void HideBanner(){
		AdService.HideBanner();
	}

	public void SetDontShowAds(){
		// Stored as 1 under the same key AdsDisable reads, so ads stay off in later runs; the
		// banner is hidden right away.
		PlayerPrefs.SetInt(DataCenter.KEY_REMOVE_ADS,1);
		HideBanner();
	}

	public void ShowLeaderBoard(){
		LeaderboardService.ShowBoard();
	}

	public void SubmitScore(int score){
		LeaderboardService.SubmitScore(score);
	}
}
