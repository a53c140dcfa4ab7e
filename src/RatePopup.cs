/*
 * Asks the player to rate the game. The tick button flips DataCenter.AllowRateusPopup, which the
 * home screen reads in Start to decide whether to open this popup. The tick image is shown only
 * while that flag is true. Rate leaves the popup open, while cancel destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : PopupBase
{
    public Button cancelButton;

    public Button RateButton;

    public Button tickCheckButton;

    protected override void Start()
    {
        base.Start();
        cancelButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Destroy(gameObject);
        });
        RateButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Utility.Instance.RateUs();
        });
        tickCheckButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            DataCenter.Instance.AllowRateusPopup = !DataCenter.Instance.AllowRateusPopup;

            if (DataCenter.Instance.AllowRateusPopup)
            {
                transform.Find("background/tickchoose/tick").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("background/tickchoose/tick").gameObject.SetActive(false);
            }
        });
    }
}
