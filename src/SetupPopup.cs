/*
 * A settings popup that toggles music, sound and notifications, opens the rating and email
 * actions, and picks one of three blood colours. Each toggle flips the stored flag on AudioManager
 * or Utility and then rewrites its label from the new value. The colour buttons store their colour
 * and show only their own check mark. Every handler plays the click tone first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupPopup : PopupBase
{
	/// <summary>
	/// 音乐文本，声音文本
	/// </summary>
	public Text musicText;
	public Text soundText;
	public Text notificationText;
	
	/// <summary>
	/// 音乐按钮,声音按钮
	/// </summary>
	public Button musicButton;
	public Button soundButton;
	public Button notificationButton;
	
	public Button rateusButton;
	public Button emailButton;

	public Button redBloodColourButton;
	public Button yellowBloodColourButton;
	public Button greenBloodColourButton;

	public GameObject redCheckObject;
	public GameObject yellowCheckObject;
	public GameObject greenCheckObject;

	protected override void Start ()
	{
		base.Start ();
		
		// The labels are set from the stored flags before any listener is added, so they show the
		// saved state when the popup opens.
		RefreshMusicStatus ();
		RefreshSoundStatus ();
		RefreshNotificationStatus ();
		
		musicButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
			RefreshMusicStatus ();
		});
		
		soundButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
			RefreshSoundStatus ();
		});
		
		notificationButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.NotificationSwitch = !Utility.Instance.NotificationSwitch;
			RefreshNotificationStatus ();
		});
		
		rateusButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.RateUs ();
		});

		emailButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.SendEmail ();
		});

		Color color = Utility.Instance.BloodColor;
		// A check is ticked only on an exact match with one of the three built-in colours. Any
		// other stored colour leaves the check objects as the prefab has them.
		if (color == Color.red)
		{
			redCheckObject.SetActive (true);
		}
		else if (color == Color.yellow)
		{
			yellowCheckObject.SetActive (true);
		}
		else if (color == Color.green)
		{						
			greenCheckObject.SetActive (true);
		}

		// Each colour handler sets all three check objects explicitly, so exactly one stays
		// visible after any click.
		redBloodColourButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.BloodColor = Color.red;
			redCheckObject.SetActive (true);
			yellowCheckObject.SetActive (false);
			greenCheckObject.SetActive (false);
		});

		yellowBloodColourButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.BloodColor = Color.yellow;
			redCheckObject.SetActive (false);
			yellowCheckObject.SetActive (true);
			greenCheckObject.SetActive (false);
		});

		greenBloodColourButton.onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			Utility.Instance.BloodColor = Color.green;
			yellowCheckObject.SetActive (false);
			redCheckObject.SetActive (false);
			greenCheckObject.SetActive (true);
		});
	}

	#region private methods

	/// <summary>
	/// Localization key "119" is shown when the flag is true and "120" when it is false. The music
	/// and notification refreshes use the same pair.
	/// </summary>
	private void RefreshSoundStatus ()
	{
		if (AudioManager.Instance.SoundStatus) {
			soundText.text = LTLocalization.GetText ("119");
		}
		else {
			soundText.text = LTLocalization.GetText ("120");
		}
	}

	private void RefreshMusicStatus ()
	{
		if (AudioManager.Instance.MusicStatus) {
			musicText.text = LTLocalization.GetText ("119");
		}
		else {
			musicText.text = LTLocalization.GetText ("120");
		}
	}

	private void RefreshNotificationStatus ()
	{
		if (Utility.Instance.NotificationSwitch) {
			notificationText.text = LTLocalization.GetText ("119");
		}
		else {
			notificationText.text = LTLocalization.GetText ("120");
		}
	}

	#endregion
}
