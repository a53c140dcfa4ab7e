/*
 * The two JsonData members LTLocalizationData calls, which LitJson 0.19 lacks.
 */
using System.Collections.Generic;
using LitJson;

public static class LitJsonExtensions {
	public static Dictionary<string,JsonData> ValueAsObject(this JsonData jd){
		Dictionary<string,JsonData> dic = new Dictionary<string,JsonData>();
		foreach(string key in jd.Keys)
			dic.Add(key,jd[key]);
		return dic;
	}

	public static string ValueAsString(this JsonData jd){
		return (string)jd;
	}
}
