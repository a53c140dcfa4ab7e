/*
 * A singleton that survives scene loads and owns the profile database, the current Profile and the
 * GameData asset. Awake copies a bundled database to writable storage on first launch and opens
 * it. Init must then run with a user id and GameData to load the profile, unlocked items and
 * achievement counts, and to start in-app purchasing. Finished purchases return through
 * OnPurchaseEnd. The double-coin and rate-us flags live in PlayerPrefs rather than the database.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using System.IO;
using Soomla.Store;

public class DataCenter : MonoBehaviour {
	public static DataCenter Instance;
	public static string KEY_REMOVE_ADS = "remove_ads";
	public static string KEY_DOUBLE_COIN = "double_coin";
	public static string KEY_ALLOW_RATE_US = "allow_rate_us";
	GameData gameData;
	public GameData GameData{
		get{
			return gameData;
		}
	}
	DbAccess profileDbAccess;
	public DbAccess ProfileDbAccess{
		get{
			return profileDbAccess;
		}	
	}



	public static GameMode CurentGameMode;


	Profile currentProfile;
	public Profile CurrentProfile{
		get{
			return currentProfile;
		}
	}

	bool doubleCoin;
	public bool DoubleCoin{
		get{
			return doubleCoin;
		}
		set{
			PlayerPrefs.SetInt(KEY_DOUBLE_COIN,1);
			doubleCoin = value;
		}
	}

	bool allowRateusPopup;
	public bool AllowRateusPopup{
		get{
			return allowRateusPopup;
		}

		set{
			if(value)
				PlayerPrefs.SetInt(KEY_ALLOW_RATE_US,1);
			else
				PlayerPrefs.SetInt(KEY_ALLOW_RATE_US,0);

			allowRateusPopup = value;
		}
	}

	[HideInInspector]public bool playerTouchDisable;

	[HideInInspector]public bool allowFire;

	[HideInInspector]public int fastGameEnemyId;

	/// <summary>
	/// Builds a quoted SQL string literal by doubling single quotes, so O'Neil becomes 'O''Neil';
	/// null becomes the bare keyword NULL.
	/// </summary>
	public static string SqlLiteral(string value){
		if(value == null)
			return "NULL";
		return "'" + value.Replace("'","''") + "'";
	}

	void OnDestroy(){
		Instance = null;
	}

	void Awake(){
		Instance = this;
		DontDestroyOnLoad(this.gameObject);

		Application.targetFrameRate = 60;
		string path = Application.persistentDataPath+"/profile.db";

		Debug.Log(path);
		// Only the first launch copies the bundled database; later launches keep the saved file.
		if(!File.Exists(path)){
			TextAsset ta = Resources.Load("Database/profile",typeof(TextAsset)) as TextAsset;
			File.WriteAllBytes(path,ta.bytes);
		}
		
		profileDbAccess = new DbAccess("Data Source="+path);
		
	}

	public void Init(string userid,GameData gd){
		gameData = gd;
		currentProfile = new Profile(userid);

		// gameData must already be set, because each row's eid is used directly as an index into
		// the player or gun array; type values other than Player and Gun are ignored.
		using (SqliteDataReader sqReader = profileDbAccess.ReadFullTable("object_unlock","where userid="+SqlLiteral(userid)))
		{
			while(sqReader.Read())
			{
				int entityType = sqReader.GetInt32(sqReader.GetOrdinal("type"));
				switch((UnlockObjectType)entityType){
				case UnlockObjectType.Player:
					int entityId = sqReader.GetInt32(sqReader.GetOrdinal("eid"));
					gameData.playerInfoArray[entityId].unlock = true;
					break;
				case UnlockObjectType.Gun:
					 entityId = sqReader.GetInt32(sqReader.GetOrdinal("eid"));
					gameData.gunInfoArray[entityId].unlock = true;
					break;
				}
			}
		}

		using (SqliteDataReader sqReader = profileDbAccess.ReadFullTable("achievement","where userid="+SqlLiteral(userid)))
		{
			while(sqReader.Read())
			{
				int aid = sqReader.GetInt32(sqReader.GetOrdinal("aid"));
				// aid indexes achievementArray directly, so the array must be ordered to match the
				// stored ids.
				gameData.achievementArray[aid].count = sqReader.GetInt32(sqReader.GetOrdinal("count"));
			}
		}

		InitGlobalValue();

		PluginManager.Instance.InitIab();
		PluginManager.Instance.purchaseEndDelegate += OnPurchaseEnd;
	}

	void OnPurchaseEnd(bool result,PurchaseObject purchaseObject){
		if(!result || purchaseObject == null)
			return;

		switch(purchaseObject.purchaseType){
		case PurchaseObjectType.Coin:
			// Going through the CoinCount setter also records the achievement, fires the refresh
			// event and saves the coins.
			Instance.CurrentProfile.CoinCount+= purchaseObject.coinCost;
			break;
		case PurchaseObjectType.Gun:
			purchaseObject.unlock = true;
			UnlockObject(UnlockObjectType.Gun,purchaseObject.id);
			break;
		case PurchaseObjectType.Player:
			purchaseObject.unlock = true;
			UnlockObject(UnlockObjectType.Player,purchaseObject.id);
			break;
		case PurchaseObjectType.SpecialReward:
			SpecialRewardPack p = (SpecialRewardPack)purchaseObject;
			// Pack id 0 grants coins, turns off ads and enables double coins. Id 1 grants coins
			// plus an optional player and gun, where -1 means none. Other ids do nothing.
			if(p.id == 0){
				currentProfile.CoinCount+= p.coinCost;
				PluginManager.Instance.SetDontShowAds();
				DoubleCoin = true;
			}
			else if(p.id == 1){
				currentProfile.CoinCount+= p.coinCost;
				if(p.playerId!=-1)
				{
					gameData.playerInfoArray[p.playerId].unlock = true;
					UnlockObject(UnlockObjectType.Player,p.playerId);
				}
				if(p.gunId!=-1){
					gameData.gunInfoArray[p.gunId].unlock = true;
					UnlockObject(UnlockObjectType.Gun,p.gunId);
				}
			}
						 
			break;
		}
	}

	public void UpdateAchievement(){
		List<int> list = new List<int>();
		for(int i = 0;i<gameData.achievementArray.Length;i++){
			list.Add(gameData.achievementArray[i].count);
		}

		// Counts are passed in achievementArray order, one per element.
		profileDbAccess.TransactionUpdateInto("achievement",list,"userid",currentProfile.userid);
	}

	/// <summary>
	/// Changes only the in-memory count; it reaches the database when UpdateAchievement runs.
	/// </summary>
	public void AddAchievement(AchievementType type,int count){
		gameData.achievementArray[(int)type].count +=count;
	}

	public void UnlockObject(UnlockObjectType type,int eid){
		if(type==UnlockObjectType.Player){
			gameData.playerInfoArray[eid].unlock = true;
		}else if(type == UnlockObjectType.Gun){
			gameData.gunInfoArray[eid].unlock = true;
		}

		using(profileDbAccess.InsertIntoSpecific("object_unlock",new string[]{"eid","type","userid"},new string[]{eid+string.Empty,(int)type+string.Empty,currentProfile.userid})){}

	}

	public void UpdateProfile (){
		currentProfile.SaveAllToDatabase();
	}

	public void InitGlobalValue(){
		if(PlayerPrefs.HasKey(KEY_DOUBLE_COIN))
			doubleCoin = true;
		else
			doubleCoin  =false;


		if(!PlayerPrefs.HasKey(KEY_ALLOW_RATE_US))
			PlayerPrefs.SetInt(KEY_ALLOW_RATE_US,1);

		int capr = PlayerPrefs.GetInt(KEY_ALLOW_RATE_US);
		if(capr == 0)
			allowRateusPopup = false;
		else{
			ClaimTimer ct = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.DailyGift);
			// With prompts allowed, the flag turns on only after at least four continued
			// daily-gift periods; below that it keeps its current value, which is false unless set
			// earlier.
			if(ct.ContinuePeriods>=4)
				allowRateusPopup = true;
		}
	}
}
