/*
 * A game-over choice popup. Quitting runs failDelegate, the watch-ads callback runs
 * successDelegate, and either path then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuickAndCareerGameFailPopup : PopupBase
{
    public Button quitButton;
    public ButtonWatchAds watchAdsButton;

    /// <summary>
    /// Whoever opens the popup must set both delegates, because calling a null one throws when its
    /// button is used.
    /// </summary>
    [HideInInspector]
    public Action successDelegate;
    [HideInInspector]
    public Action failDelegate;

    protected override void Start()
    {
        base.Start();

        quitButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);

            quitButton.enabled = false;
            failDelegate();
            Destroy(this.gameObject);
        });

        watchAdsButton.Init(LTLocalization.GetText("82"), delegate
        {
            successDelegate();
            Destroy(this.gameObject);
        });
    }
}
