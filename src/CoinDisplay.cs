/*
 * Shows the current profile's coin count. It redraws whenever the profile raises coinRefreshEvent
 * while the display is enabled, and plays the AddCoin effect at the coin image when coins were
 * gained. Create instantiates the shared prefab and pins it to its parent's top-right corner.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour {


	/// <summary>
	//number text
	/// </summary>
	public Text coinText;
	public Transform coinImageTransform;


	void Start () {
		Refresh(0);
	}


	/// <summary>
	/// gap is the change in coins; only a positive gap plays the effect, parented to the coin image
	/// so it follows it.
	/// </summary>
	public void Refresh(int gap)
	{
		if (coinText != null) {
			coinText.text = DataCenter.Instance.CurrentProfile.CoinCount.ToString ();
		}
		if (gap > 0) {		
			EffectManager.Instance.PlayEffect (EffectManager.EffectType.AddCoin, coinImageTransform.position, Quaternion.identity, coinImageTransform);
		}
	}



	void OnEnable(){
		Refresh (0);
		// Subscribed only while enabled; OnDisable removes the handler, so a hidden or destroyed
		// display gets no more calls.
		DataCenter.Instance .CurrentProfile .coinRefreshEvent +=  Refresh;
	}
	void OnDisable(){
		// Guards teardown order, when DataCenter may already be gone.
		if (DataCenter.Instance != null) {
			DataCenter.Instance .CurrentProfile .coinRefreshEvent -= Refresh;
		}
	}

	static public  GameObject  Create(Transform parent = null){
		
		GameObject tempPrefab = Resources.Load ("Prefab/UI/Common/coin_display") as GameObject;
		
		
		GameObject go =  (GameObject) GameObject.Instantiate (tempPrefab);

		RectTransform rt = go.GetComponent<RectTransform> ();
		if (parent == null ) {
			// Without a parent, it looks up the object named UIRoot by name, not by tag as the
			// popup code does.
			rt.SetParent (GameObject.Find ("UIRoot").transform);
		} else {
			rt.SetParent(parent);
		}

		rt.localScale = Vector3.one;
		rt.anchorMax = Vector2.one;
		rt.anchorMin = Vector2.one;
		// With both anchors at (1,1), the pivot sits 60 units left of and 35 below the parent's
		// top-right corner.
		rt.anchoredPosition3D = new Vector3(-60,-35,0);


		return go;
	}
}
