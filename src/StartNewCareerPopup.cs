/*
 * Confirming resets the current profile's career round and score to 0, then closes the popup by
 * destroying its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartNewCareerPopup : PopupBase
{
	public Button confirmButton;

	void Start(){
		base.Start();

		confirmButton.onClick.AddListener (()=>{

			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			DataCenter.Instance.CurrentProfile.CareerRound=0;
			DataCenter.Instance.CurrentProfile.CurrentScore=0;
			Destroy(gameObject);

		});
	}
}
