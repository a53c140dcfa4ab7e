/*
 * Fills six ad-related integers from values cached in PlayerPrefs or built-in defaults, then
 * replaces them with a JSON response fetched for the given app key and caches the new values. Init
 * is a coroutine and must be run with StartCoroutine. The cached values stay in effect until the
 * request finishes.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Field names match the JSON keys, and JsonUtility leaves any key the response omits at 0.
/// </summary>
[System.Serializable]
class ConfigData
{
	public int a;
	public int b;
	public int c;
	public int d;
	public int e;
	public int f;
}

public class OnlineConfig : MonoBehaviour
{
	public static OnlineConfig Instance;
	public string url = "http://203.0.113.10/onlineconfig/config.php?appkey=";
	[HideInInspector]
	public string appkey;

	[HideInInspector]
	public int StartAds;

	[HideInInspector]
	public int MiddleAds;

	[HideInInspector]
	public int EndAds;

	[HideInInspector]
	public int MixAdsProp;

	[HideInInspector]
	public int MiddleAdsProp;

	[HideInInspector]
	public int ShowBanner;
	
	private string keyPrefix = "config_";

	private int defaultA = 1;
	private int defaultB = 2;
	private int defaultC = 4;
	private int defaultD = 30;
	private int defaultE = 100;
	private int defaultF = 1;

	void Awake ()
	{
		Instance = this;
	}

	void OnDestroy ()
	{
		Instance = null;
	}

	public IEnumerator Init (string appkey)
	{//设置默认值
		StartAds = PlayerPrefs.GetInt(keyPrefix+"a",defaultA);
		MiddleAds = PlayerPrefs.GetInt(keyPrefix+"b",defaultB);
		EndAds = PlayerPrefs.GetInt(keyPrefix+"c",defaultC);
		MixAdsProp = PlayerPrefs.GetInt(keyPrefix+"d",defaultD);
		MiddleAdsProp = PlayerPrefs.GetInt(keyPrefix+"e",defaultE);
		ShowBanner = PlayerPrefs.GetInt(keyPrefix+"f",defaultF);
		WWW www = new WWW(url + appkey);
		yield return www;
		// A network error or an empty body keeps the cached or default values unchanged.
		if (string.IsNullOrEmpty (www.error) && !string.IsNullOrEmpty (www.text)) {
			ConfigData configData = JsonUtility.FromJson<ConfigData> (www.text);
			if (configData != null) {
				StartAds = configData.a;
				MiddleAds = configData.b;
				EndAds = configData.c;
				MixAdsProp = configData.d;
				MiddleAdsProp = configData.e;
				ShowBanner = configData.f;
				// The keys match the ones read at the top of Init, so the next launch starts from
				// these values.
				PlayerPrefs.SetInt(keyPrefix+"a",StartAds);
				PlayerPrefs.SetInt(keyPrefix+"b",MiddleAds);
				PlayerPrefs.SetInt(keyPrefix+"c",EndAds);
				PlayerPrefs.SetInt(keyPrefix+"d",MixAdsProp);
				PlayerPrefs.SetInt(keyPrefix+"e",MiddleAdsProp);
				PlayerPrefs.SetInt(keyPrefix+"f",ShowBanner);
			} 
		} 		
	}
}
