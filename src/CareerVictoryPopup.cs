/*
 * Popup shown after a career win. Init writes the coin count. The next-round and quit buttons each
 * turn themselves off, run their delegate, then destroy the popup, which also runs the base close
 * callback and removes the mask.
 */
using UnityEngine;

public class CareerVictoryPopup : PopupBase {

    //UI
    public  UnityEngine.UI.Text coinCoutText;

    public UnityEngine.UI.Button nextRoundButton;
    public UnityEngine.UI.Button quitButton;

    [HideInInspector]
    public System.Action nextRoundDelegate;

    [HideInInspector]
    public System.Action quitDelegate;

	protected override void Start ()
	{

        // Runs first so the mask and the type-specific setup exist before these buttons are wired.
        base.Start();

        nextRoundButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            // Turned off before the delegate, so a second click cannot run it again while the
            // popup is still being destroyed.
            nextRoundButton.enabled = false;

            nextRoundDelegate();

            Destroy(this.gameObject);
        });

        quitButton.onClick.AddListener(()=>{
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            quitButton.enabled = false;

            quitDelegate();
            Destroy(this.gameObject);
        
        });
	}

    public void Init(int coinCount)
    {
        
        coinCoutText.text = coinCount+"";
    }
}
