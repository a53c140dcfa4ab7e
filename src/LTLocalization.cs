/*
 * The game's texts by id, from Resources "Localization/<LanguageType>", loaded on first use.
 */
using UnityEngine;
using LitJson;

public static class LTLocalization {
	static LTLocalizationData data;

	public static string GetText(string id){
		if(data == null){
			data = new LTLocalizationData();
			data.LanguageType = "EN";
			TextAsset ta = Resources.Load("Localization/"+data.LanguageType,typeof(TextAsset)) as TextAsset;
			data.FromJsonData(JsonMapper.ToObject(ta.text));
		}
		return data.LanguageData[id];
	}
}
