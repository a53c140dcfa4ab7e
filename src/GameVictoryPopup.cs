/*
 * Shows the victory result, with a box animation, a firework effect and the coins won taken from
 * the static winCoinCount. The close button destroys the firework and the popup. The watch-ads
 * button replaces this popup with a free chest popup. When that popup closes, the home scene UI
 * manager is notified if one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameVictoryPopup : PopupBase
{
	public static int winCoinCount;
	public ButtonWatchAds watchAdsButton;
	public Button closeButton;
	public Text coinCountText;
	public Animator boxAnimator;
	protected override void Start()
	{
		base.Start();
		boxAnimator.Play("victory");
		// The firework is parented to this popup and also destroyed explicitly on close.
		GameObject firework = EffectManager.Instance.PlayEffect(EffectManager.EffectType.UI_Victory_Firework, coinCountText.transform.position, Quaternion.identity, this.transform);
		closeButton.onClick.AddListener(()=> {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			Destroy(firework);
			Destroy(this.gameObject);
		});

		watchAdsButton.Init(LTLocalization.GetText("98"), ()=> {
			Destroy(this.gameObject);
			PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.FreeChest);
			popup.closeCallbackDelegate = ()=> {
				if (HomeSceneUIManager.Instance != null) {
                    HomeSceneUIManager.Instance.OnPopupClose();
                }
			};
		});
		
		coinCountText.text = winCoinCount + string.Empty;
	}
}
