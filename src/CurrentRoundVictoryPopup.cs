/*
 * Round-win popup: the coin setter refreshes its label, and each button plays a click, disables
 * itself, calls the caller's action and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;




public class CurrentRoundVictoryPopup : PopupBase {

    [HideInInspector]
    int coinCount;
    public int CoinCount
    {
        get { return coinCount; }
        set { coinCount = value; coinText.text = coinCount + string.Empty; }
    }
	public Text coinText ;
    
	public Button quitButton;    
	public Button nextButton;
    [HideInInspector]
	public  Action nextDelegate;
    [HideInInspector]
	public  Action quitDelegate;


    protected override void Start()
    {
        base.Start();
		quitButton.onClick.AddListener(delegate
		{
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			// Disabled before the action runs so a repeat click cannot fire it twice before the
			// deferred Destroy.
			quitButton.enabled = false;
			quitDelegate();
			Destroy(this.gameObject);
		});

		nextButton.onClick.AddListener(delegate
		{
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			nextButton.enabled = false;
			nextDelegate();
			Destroy(this.gameObject);
		});
    }
}
