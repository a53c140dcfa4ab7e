/*
 * Builds popups by kind. It maps each PopupType to a prefab path under Resources, instantiates
 * that prefab, and fills the object tagged UIRoot with it. It returns the PopupBase on the new
 * object, whose Start then adds the mask and buttons.
 */
using UnityEngine;

public class PopupFactory  {

	/// <summary>
	/// The returned component is the prefab's PopupBase subclass, such as CareerVictoryPopup, so
	/// callers can cast it to set delegates before Start runs.
	/// </summary>
	public static PopupBase PopupCreatePopup(PopupType type){

		string popupUrl = string.Empty;
		// Paths are relative to a Resources folder and have no file extension, as Resources.Load
		// expects; home scene, fight scene and shared prefabs sit in separate folders.
		switch (type) {

		case PopupType.Setup:
			popupUrl = "Prefab/UI/HomeScene/setup_popup";
			break;
		case PopupType.Achievement:
			
			popupUrl = "Prefab/UI/HomeScene/achievement_popup";
			break;
		case PopupType.Careermode:
			
			popupUrl = "Prefab/UI/HomeScene/Careermode_popup";
			break;
		case PopupType.StartNewCareer:
			
			popupUrl = "Prefab/UI/HomeScene/startcareer_popup";
			break;
		case PopupType.FreeChest:
			
			popupUrl = "Prefab/UI/HomeScene/freechest_popup";
			break;
		case PopupType.DailyGift:
			
			popupUrl = "Prefab/UI/HomeScene/dailyreward_popup";
			break;
		case PopupType.SpecialReward:
			
			popupUrl = "Prefab/UI/HomeScene/specialreward_popup";
			break;
		case PopupType.Buycoin:
			
			popupUrl = "Prefab/UI/Common/buycoin_popup";
			break;
		case PopupType.DailyGiftBigbox:
			
			popupUrl = "Prefab/UI/HomeScene/dailyreward_bigbox_popup";
			break;

		case PopupType.Customize:
			
			popupUrl ="Prefab/UI/HomeScene/customize_popup";
			break;
		case PopupType.QuitGame:
			
			popupUrl ="Prefab/UI/HomeScene/quitgame_popup";
			break;
		case PopupType.Rate:
			
			popupUrl ="Prefab/UI/HomeScene/rate_popup";
			break;

		case PopupType.Victory:
			
			popupUrl ="Prefab/UI/FightScene/game_victory_popup";
			break;
		case PopupType.QuickAndCareerGameFail:
			
			popupUrl ="Prefab/UI/FightScene/quick_career_fail_popup";
			break;


		case PopupType.CurrentRoundVictory:
			
			popupUrl ="Prefab/UI/FightScene/currentroundvictory_popup";
			break;
		case PopupType.CurrentRoundFail:
			
			popupUrl ="Prefab/UI/FightScene/currentroundfail_popup";
			break;
		case PopupType.CareerVictory:
			
			popupUrl ="Prefab/UI/FightScene/careervictory_popup";
			break;


		case PopupType.Pause:
			
			popupUrl ="Prefab/UI/FightScene/pause_popup";
			break;


		}

		// A path with no prefab behind it makes Load return null, and Instantiate then throws.
		GameObject popupPrefab = Resources.Load(popupUrl) as GameObject;
		
		GameObject go =  GameObject.Instantiate (popupPrefab) as GameObject;
		 
		RectTransform rt = go.GetComponent<RectTransform> ();
		// Same root as UIMask.Create, so a popup and its mask end up siblings and PopupBase can
		// order them.
		rt.SetParent (GameObject.FindGameObjectWithTag ("UIRoot").transform);
		// SetParent keeps world values by default, so scale and position are reset to local
		// defaults here.
		rt.localScale = Vector3.one;
		rt.localPosition = Vector3.zero;
		// Zero offsets on both corners make the rect cover exactly its anchor area.
		rt.offsetMax = Vector2.zero;
		rt.offsetMin = Vector2.zero;
		 
		return go.GetComponent<PopupBase> ();
	}

}
