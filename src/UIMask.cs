/*
 * Creates a full-screen dimming layer from a shared prefab under the object tagged UIRoot and
 * tints its Image with the given colour. PopupBase makes one for each popup and destroys it with
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIMask : MonoBehaviour {


	public static UIMask Create(Color color){
		
		GameObject maskPrefab = Resources.Load ("Prefab/UI/Common/mask") as GameObject;
		
		GameObject go =  (GameObject)GameObject.Instantiate (maskPrefab);
		RectTransform rt = go.GetComponent<RectTransform> ();
		rt.SetParent (GameObject.FindGameObjectWithTag ("UIRoot").transform);
		rt.localScale = Vector3.one;
		rt.localPosition = Vector3.zero;
		rt.offsetMax = Vector2.zero;
		rt.offsetMin = Vector2.zero;
		rt.GetComponent<Image>().color = color;
		return go.GetComponent<UIMask>();
	}
}
