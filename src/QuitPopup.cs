/*
 * Confirms quitting: Quit calls Application.Quit, and Cancel destroys the popup. Each handler
 * plays the click tone first.
 */
using UnityEngine;
using UnityEngine.UI;

//退出弹窗
public class QuitPopup : PopupBase
{
    public Button cancelButton;
    public Button quitButton;

    protected override void Start()
    {
        base.Start();

        quitButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Application.Quit();
        });

        cancelButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Destroy(gameObject);
        });
    }
}
