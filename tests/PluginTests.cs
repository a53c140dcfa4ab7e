/*
 * Checks PluginManager and OnlineConfig through counters that GameStart.Run resets in Plugins and
 * SoomlaStore: ad counts, the banner flag and the paid switch. Some settings are checked again
 * after GameStart.Run on the same data path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Plugins;
using Soomla.Store;
using Xunit;

public class PluginTests {
	/// <summary>
	/// The order matches the PlayerPrefs keys config_a to config_f and the JSON keys a to f used
	/// below.
	/// </summary>
	static int[] Config() {
		OnlineConfig c = OnlineConfig.Instance;
		return new[] { c.StartAds, c.MiddleAds, c.EndAds, c.MixAdsProp, c.MiddleAdsProp, c.ShowBanner };
	}

	[Fact]
	public void OnlineConfigTakesPlayerPrefsDefaultsThenTheServersValuesAndKeepsTheDefaultsWhenItIsDown() {
		GameStart.Run();
		// With nothing answering, the defaults are 1, 2, 4, 30, 100 and 1.
		Assert.Equal(new[] { 1, 2, 4, 30, 100, 1 }, Config());
		int[] saved = { 0, 5, 6, 7, 8, 0 };
		// i = 0 writes config_a and i = 5 writes config_f.
		for (int i = 0; i < 6; i++)
			PlayerPrefs.SetInt("config_" + (char)('a' + i), saved[i]);
		GameStart.Run(GameStart.DataPath);
		Assert.Equal(saved, Config());

		// Port 0 lets the system pick a free port, which is read and released for the config
		// server.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		string file = Path.Combine(GameStart.DataPath, "config.json");
		File.WriteAllText(file, "{\"a\":2,\"b\":9,\"c\":11,\"d\":13,\"e\":15,\"f\":3}");
		ConfigServer.Start(prefix, file);
		try {
			// The run reads the server's values, and one more frame passes before the server
			// stops.
			GameStart.Run(GameStart.DataPath, prefix + "onlineconfig/config.php?appkey=");
			Host.Frame();
		} finally {
			ConfigServer.Stop();
		}
		Assert.Equal(new[] { 2, 9, 11, 13, 15, 3 }, Config());
	}

	[Fact]
	public void UnpaidPurchaseEndsWithFalseAndGrantsNothingWhileAPaidOneGrants() {
		GameStart.Run();
		GameData gd = DataCenter.Instance.GameData;
		var ends = new List<KeyValuePair<bool, PurchaseObject>>();
		PluginManager.Instance.purchaseEndDelegate += (paid, po) => ends.Add(new KeyValuePair<bool, PurchaseObject>(paid, po));
		PurchaseObject coins = gd.iabCoinPackArray[0], player = gd.playerInfoArray[1];
		Assert.False(player.unlock);
		PluginManager.Instance.BuyProduct(coins);
		PluginManager.Instance.BuyProduct(player);
		// Without payment, each purchase ends with false in call order and grants neither coins
		// nor the unlock.
		Assert.Equal(new[] { false, false }, ends.Select(e => e.Key).ToArray());
		Assert.Equal(new[] { coins, player }, ends.Select(e => e.Value).ToArray());
		Assert.Equal(0, DataCenter.Instance.CurrentProfile.CoinCount);
		Assert.False(player.unlock);

		// With PaidByTest set, the coin pack pays its coinCost; the unpaid player stays locked
		// after a restart.
		SoomlaStore.PaidByTest = true;
		PluginManager.Instance.BuyProduct(coins);
		Assert.True(ends.Last().Key);
		Assert.Equal(coins.coinCost, DataCenter.Instance.CurrentProfile.CoinCount);
		GameStart.Run(GameStart.DataPath);
		Assert.False(DataCenter.Instance.GameData.playerInfoArray[1].unlock);
	}

	[Fact]
	public void RewardAdIsOfferedAndRunsItsRewardOnceWatched() {
		GameStart.Run();
		Text label = new GameObject("label").AddComponent<Text>();
		// The coroutine sets the label to the given text once a reward ad is available. The reward
		// has already run once when ShowRewardAds returns.
		PluginManager.Instance.StartCoroutine(PluginManager.Instance.IsReardAdsAvailable(label, "watch"));
		Host.Frame();
		Assert.Equal("watch", label.text);
		int rewarded = 0;
		PluginManager.Instance.ShowRewardAds(() => rewarded++);
		Assert.Equal(1, rewarded);
		Assert.Equal(1, AdService.RewardAdsShown);
	}

	[Fact]
	public void AfterSetDontShowAdsNoBannerOrInterstitialIsShownInANewRun() {
		GameStart.Run();
		PluginManager.Instance.ShowBanner();
		PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);
		Assert.True(AdService.BannerShown);
		Assert.Equal(1, AdService.InterstitialsShown);
		// SetDontShowAds hides the banner and is kept: after a restart AdsDisable holds and
		// neither banner nor interstitial shows.
		PluginManager.Instance.SetDontShowAds();
		Assert.False(AdService.BannerShown);

		GameStart.Run(GameStart.DataPath);
		Assert.True(PluginManager.Instance.AdsDisable);
		PluginManager.Instance.ShowBanner();
		PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);
		Assert.False(AdService.BannerShown);
		Assert.Equal(0, AdService.InterstitialsShown);
	}

	[Fact]
	public void OnlineConfigZeroesTurnOffTheBannerAndTheStartInterstitial() {
		GameStart.Run();
		// Zero in ShowBanner and StartAds blocks both the banner and the game-start interstitial.
		OnlineConfig.Instance.ShowBanner = 0;
		OnlineConfig.Instance.StartAds = 0;
		PluginManager.Instance.ShowBanner();
		PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);
		Assert.False(AdService.BannerShown);
		Assert.Equal(0, AdService.InterstitialsShown);
	}
}
