/*
 * Popup shown after losing a round, with three exits. Quit runs failDelegate. Watching an ad or
 * paying coins runs successDelegate. Every exit destroys the popup, which triggers PopupBase's
 * close callback and mask removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentRoundFailPopup : PopupBase {

    public Button quitButton;

    public ButtonCoin payCoinButton;

    public ButtonWatchAds adsButton;

    [HideInInspector]
    public System.Action successDelegate;
    [HideInInspector]
    public System.Action failDelegate;

    protected override void Start()
    {

        base.Start();

        quitButton.onClick.AddListener(() => {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            quitButton.enabled = false;

            failDelegate();

            Destroy(this.gameObject);
        
        });

        // The ad button's label is text id "82", and its reward callback is the same success path
        // as paying coins.
        adsButton.Init(LTLocalization.GetText("82"), () =>
        {
            successDelegate();
            Destroy(gameObject);
        });

        // ButtonCoin has already subtracted its cost when this runs.
        payCoinButton.successDelegate = ()=>{
            successDelegate();
            Destroy(gameObject);
        };

    }
}
