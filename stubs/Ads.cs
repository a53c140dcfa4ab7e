// Stands in for the ad service (reward video, interstitial, banner) and the leaderboard service that
// PluginManager talks to. Nothing is shown: they record what they were asked.
using System;
using System.Collections.Generic;

namespace Plugins {
	public static class AdService {
		public static int RewardAdsShown;
		public static int InterstitialsShown;
		public static bool BannerShown;

		public static bool IsRewardAdReady () {
			return true;
		}

		// A reward ad is always watched to the end.
		public static void ShowRewardAd (Action<bool> finished) {
			RewardAdsShown++;
			finished (true);
		}

		public static void ShowInterstitial () {
			InterstitialsShown++;
		}

		public static void ShowBanner () {
			BannerShown = true;
		}

		public static void HideBanner () {
			BannerShown = false;
		}
	}

	public static class LeaderboardService {
		public static List<int> SubmittedScores = new List<int> ();
		public static int BoardShown;

		public static void SubmitScore (int score) {
			SubmittedScores.Add (score);
		}

		public static void ShowBoard () {
			BoardShown++;
		}
	}
}
