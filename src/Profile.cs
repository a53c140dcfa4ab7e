/*
 * Holds one player's saved stats in memory and mirrors each change into the profile table owned by
 * DataCenter. The constructor loads the row for a user id. Each property setter then updates its
 * field and writes just that one column back, keyed by userid. CoinCount and AdsWatched also feed
 * DataCenter's achievement counts and fire refresh callbacks.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;

public class Profile {
	public string userid;
	
	int playerid;
	int weapenid;
	int currentScore;
	int highScore;
	int careerRound;
	int coinCount;

	/// <summary>
	/// Public field: assigning it directly skips the achievement update, the callback and the save
	/// that the AdsWatched property performs.
	/// </summary>
	public int adsWatched;
	
	/// <summary>
	/// Receives the coin change, not the new total, so gaining 50 coins passes 50 and spending
	/// passes a negative number.
	/// </summary>
	public Action<int> coinRefreshEvent;

	public Action adsCountRefreshDelegate;

	public Profile(string uid){
		
		// The loop keeps the values of the last matching row; if no row matches, every field stays
		// zero and userid stays null.
		using (SqliteDataReader sqReader = DataCenter.Instance.ProfileDbAccess.ReadFullTable("profile","where userid="+DataCenter.SqlLiteral(uid)))
		{
			while(sqReader.Read())
			{
				userid = uid;
				playerid = sqReader.GetInt32(sqReader.GetOrdinal("playerid"));
				weapenid = sqReader.GetInt32(sqReader.GetOrdinal("weapenid"));
				currentScore = sqReader.GetInt32(sqReader.GetOrdinal("current_score"));
				highScore = sqReader.GetInt32(sqReader.GetOrdinal("high_score"));
				careerRound = sqReader.GetInt32(sqReader.GetOrdinal("career_round"));
				coinCount = sqReader.GetInt32(sqReader.GetOrdinal("coin_count"));
				adsWatched = sqReader.GetInt32(sqReader.GetOrdinal("ads_watched"));
			}
		}
	}

	public int Playerid
	{
		set{
			playerid = value;
			SavePlayerId();
		}
		
		get{
			return playerid;
		}
	}

	public int Weapenid
	{
		set{
			weapenid = value;
			SaveWeapenId();
		}
		
		get{
			return weapenid;
		}
	}

	public int CurrentScore
	{
		set{
			currentScore = value;
			SaveCurrentScore();
		}
		
		get{
			return currentScore;
		}
	}

	public int HighScore
	{
		set{
			highScore = value;
			SaveHighScore();
		}

		get{
			return highScore;
		}
	}

	public int CareerRound
	{
		set{
			careerRound = value;
			SaveCareerRound();
		}

		get{
			return careerRound;
		}
	}

	public int CoinCount{
		set{
			// Worked example: going from 100 to 150 gives dc 50, which is added to the CoinReward
			// achievement. Going from 150 to 120 gives -30, which skips the achievement but still
			// reaches coinRefreshEvent.
			int dc = value -coinCount;
			if(dc>0)
				DataCenter.Instance.AddAchievement(AchievementType.CoinReward,value-coinCount);
			coinCount = value;

			if(coinRefreshEvent!=null)
				coinRefreshEvent(dc);

			SaveCoin();
		}

		get{
			return coinCount;
		}
	}

	public int AdsWatched{
		set{
			DataCenter.Instance.AddAchievement(AchievementType.WatchAds,value-adsWatched);
			adsWatched = value;

			if(adsCountRefreshDelegate!=null)
				adsCountRefreshDelegate();
			
			SaveAdsCount();
		}
		
		get{
			return adsWatched;
		}
	}

	public void SaveAllToDatabase(){
		// Column names and values pair up by position, so both arrays must list the seven columns
		// in the same order.
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"playerid","weapenid","current_score","high_score","career_round","coin_count","ads_watched"},
		                                                     new int[]{playerid,weapenid,currentScore,highScore,careerRound,coinCount,adsWatched},"userid",userid)){}
	}

	void SaveCoin(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"coin_count"},new int[]{coinCount},"userid",userid)){}
	}
	
	void SaveAdsCount(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"ads_watched"},new int[]{adsWatched},"userid",userid)){}
	}
	
	void SaveCareerRound(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"career_round"},new int[]{careerRound},"userid",userid)){}
	}
	
	void SaveCurrentScore(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"current_score"},new int[]{currentScore},"userid",userid)){}
	}
	
	void SaveHighScore(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"high_score"},new int[]{highScore},"userid",userid)){}
	}
	
	void SavePlayerId(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"playerid"},new int[]{playerid},"userid",userid)){}
	}
	
	void SaveWeapenId(){
		using(DataCenter.Instance.ProfileDbAccess.UpdateInto("profile",new string[]{"weapenid"},new int[]{weapenid},"userid",userid)){}
	}

}
