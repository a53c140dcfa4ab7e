/*
 * A pause menu that freezes the game while it is active. Enabling it sets timeScale to 0 and
 * blocks player touch, and disabling it restores both. Start fills the music and sound labels and
 * wires four buttons. Resume destroys the popup, the music and sound toggles flip AudioManager
 * flags and update their labels, and main menu goes back home.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : PopupBase
{
    public Text musicText;
    public Text soundText;

    /// <summary>
    /// 继续游戏
    /// </summary>
    public Button resumeButton;

    /// <summary>
    /// 音效
    /// </summary>
    public Button soundButton;

    /// <summary>
    /// 音乐
    /// </summary>
    public Button musicButton;

    /// <summary>
    /// 回到主页
    /// </summary>
    public Button mainMenuButton;

    void OnEnable()
    {
        Time.timeScale = 0;
        DataCenter.Instance.playerTouchDisable = true;
    }

    void OnDisable()
    {
        // This also runs when resume destroys the popup, so destroying it is enough to unpause and
        // give back touch input.
        Time.timeScale = 1;
        DataCenter.Instance.playerTouchDisable = false;
    }

	protected override  void Start ()
    {
        base.Start();
        RefreshMusicStatus();
        RefreshSoundStatus();

        resumeButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            Destroy(this.gameObject);
        });

        musicButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            // Flips the stored flag first, then updates the label from the new value.
            AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
            RefreshMusicStatus();
        });

        soundButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
            RefreshSoundStatus();
        });

        mainMenuButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);

            // Time scale is set back to 1 here before ToHomeScene is called, rather than left to
            // OnDisable.
            Time.timeScale = 1;
            FightSceneUIManager.Instance.ToHomeScene();
        });
	}

    /// <summary>
    /// 刷新音效按钮显示
    /// </summary>
    private void RefreshSoundStatus()
    {
        if (AudioManager.Instance.SoundStatus)
        {
            soundText.text = LTLocalization.GetText("119");
        }
        else
        {
            soundText.text = LTLocalization.GetText("120");
        }
    }

    /// <summary>
    /// 刷新音乐按钮显示
    /// </summary>
    private void RefreshMusicStatus()
    {
        if (AudioManager.Instance.MusicStatus)
        {
            musicText.text = LTLocalization.GetText("119");
        }
        else
        {
            musicText.text = LTLocalization.GetText("120");
        }
    }
}
