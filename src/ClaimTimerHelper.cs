/*
 * Tracks reward cooldowns. Each ClaimTimer stores its last claim time, in whole seconds since 1970
 * by the local clock, and a claim counter in PlayerPrefs. Both keys are built from slotName in
 * Init, so Init must run first. Refresh reloads IsReady and ContinuePeriods, Claim writes new
 * values, and GetTimeToClaim gives the seconds left.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ClaimTimer
{
	private static int SecondsOfDay = 24 * 60 * 60;
	private static DateTime TimeZeroPoint = new DateTime(1970, 1, 1, 0, 0, 0);

	public ClaimTimerType timerType;
	public string slotName;
	//secs
	public int period;
	public bool startAvailable;
	private bool isReady;
	private int continuePeriods;

	private string keyTimeStamp;
	private string keyContinuePeriods;

	public bool IsReady
	{
		get
		{
			return this.isReady;
		}
	}

	public int ContinuePeriods
	{
		get
		{
			return this.continuePeriods;
		}
	}

	public void Init()
	{
		this.keyTimeStamp = this.slotName + "_time_stamp";
		this.keyContinuePeriods = this.slotName + "_continue_periods";

		int timestamp = Convert.ToInt32((DateTime.Now - TimeZeroPoint).TotalSeconds);

		if (!PlayerPrefs.HasKey(this.keyTimeStamp))
		{
			// Back-dating the first stamp by one period makes a new timer ready at once.
			if (startAvailable)
			{
				PlayerPrefs.SetInt(this.keyTimeStamp, timestamp - this.period);
			}
			else
			{
				PlayerPrefs.SetInt(this.keyTimeStamp, timestamp);
			}
		}

		if (PlayerPrefs.HasKey(this.keyContinuePeriods))
		{
			continuePeriods = PlayerPrefs.GetInt(this.keyContinuePeriods);
		}
		else
		{
			// -1 means never claimed, so the first Claim stores 0.
			continuePeriods = -1;
		}
	}

	public void Refresh()
	{
		int currentTimestamp = Convert.ToInt32((DateTime.Now - TimeZeroPoint).TotalSeconds);
		int claimTimestamp = PlayerPrefs.GetInt(this.keyTimeStamp);

		int dis = currentTimestamp - claimTimestamp;

		if (dis >= this.period)
		{
			this.isReady = true;
		}
		else
		{
			this.isReady = false;
		}

		if (PlayerPrefs.HasKey(this.keyContinuePeriods))
		{
			continuePeriods = PlayerPrefs.GetInt(this.keyContinuePeriods);
		}
		else
		{
			continuePeriods = -1;
		}
	}

	public void Claim()
	{
		PlayerPrefs.SetInt(this.keyTimeStamp, Convert.ToInt32((DateTime.Now - TimeZeroPoint).TotalSeconds));

		// Only storage changes here; IsReady and ContinuePeriods keep their old values until the
		// next Refresh.
		PlayerPrefs.SetInt(this.keyContinuePeriods, continuePeriods + 1);
	}

	public int GetTimeToClaim()
	{
		int currentTimestamp = Convert.ToInt32((DateTime.Now - TimeZeroPoint).TotalSeconds);
		int stamp = PlayerPrefs.GetInt(this.keyTimeStamp);

		// With period 86400 and a claim 3600 seconds ago, this returns 82800; once the period has
		// passed, it returns 0.
		int timeToClaim = this.period - (currentTimestamp - stamp);
		return timeToClaim > 0 ? timeToClaim : 0;
	}
}

public class ClaimTimerHelper : MonoBehaviour
{
	public static ClaimTimerHelper Instance;
	public ClaimTimer[] claimTimerArray;

	private void Awake()
	{
		ClaimTimerHelper.Instance = this;
	}

	private void OnDestroy()
	{
		ClaimTimerHelper.Instance = null;
	}

	private void Start()
	{
		for (int i = 0; i < this.claimTimerArray.Length; i++)
		{
			this.claimTimerArray[i].Init();
		}
	}

	public ClaimTimer GetClaimTimer(ClaimTimerType type)
	{
		// The enum value is the array index, so claimTimerArray must be ordered like
		// ClaimTimerType.
		return this.claimTimerArray[(int)type];
	}
}
