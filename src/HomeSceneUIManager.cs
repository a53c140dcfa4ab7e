/*
 * Builds the home screen. Start chooses music and effects from the static EnterShowType, spawns a
 * random background, may open the rate popup, and attaches handlers to the menu buttons. Popup
 * buttons hide the main UI through OnPopupShow and restore it through OnPopupClose in the popup's
 * close callback. Mode buttons store a GameMode in DataCenter and load the fight scene. Escape
 * removes the victory popup first, and otherwise toggles a quit popup.
 */
using UnityEngine;
using UnityEngine.UI;
//游戏初始化场景界面管理
public class HomeSceneUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other components can test it for null to learn
    /// whether the home screen still exists.
    /// </summary>
    public static HomeSceneUIManager Instance;

    private GameObject coinDisplayObject;

    public Button setupButton;//设置按钮
    public Button achievementButton;//成就按钮

    public Transform mainRootTransform;//主菜单

    public GameObject leftCornerButton;

    public Button customizeButton;//个性化按钮

    public Transform logoTransform;//游戏logo点位

    public Button quickButton;//快速模式按钮
    public Button challengeButton;//挑战模式按钮
    public Button swingBottleButton;//摇瓶子按钮
    public Button shootBirdButton;//射小鸟按钮
    public Button shootAppleButton;//射苹果按钮
    public Button shootKnifeButton;//射飞刀按钮
    public Button careerModeButton;//生涯按钮
	public Button throwBottleButto;//飞瓶子按钮

    /// <summary>
    /// Read once in Start to choose the victory, fail or normal entry. OnDestroy resets it to
    /// Normal, so a later load that sets no new value plays the normal entry.
    /// </summary>
    public static HomeSceneEnterShowType EnterShowType = HomeSceneEnterShowType.Normal;

    //界面显示的收集背景个数索引
    public int[] backgroundIndexArray;

    void Awake()
    {
        // Time.timeScale is global and carries over between scenes, so it is set back to 1 here.
        Time.timeScale = 1;
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
        //显示类型重置
        EnterShowType = HomeSceneEnterShowType.Normal;
    }

    /// <summary>
    /// Quit popup opened by Escape, kept so a second Escape destroys it instead of opening another.
    /// </summary>
    GameObject stopPopupGameObject = null;//暂停弹窗
    GameObject victoryGameObject = null;

    void Start()
    {
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);

        victoryGameObject = null;
        coinDisplayObject = CoinDisplay.Create();
        switch (EnterShowType)
        {
            case HomeSceneEnterShowType.Normal:
                AudioManager.Instance.PlayRandomMusic(MusicType.bgmusic1home1, 2);
                break;
            case HomeSceneEnterShowType.Victory:
                AudioManager.Instance.StopMusic();
                AudioManager.Instance.PlayMusic(MusicType.bgmusic3victory);
                // The ribbon is parented to this object and captured by the close callback below,
                // which hides it.
                GameObject ribbon = EffectManager.Instance.PlayEffect(EffectManager.EffectType.UI_Ribbon, logoTransform.position, Quaternion.identity, transform , false);
                PlayerRoleController.Instance.PlayAnimation(PlayerAnimationType.Victory);

                //弹出显示玩家升级奖励弹窗
                OnPopupShow();
                PopupBase victoryPopup = PopupFactory.PopupCreatePopup(PopupType.Victory);
                victoryPopup.closeCallbackDelegate = delegate
                {
                    OnPopupClose();
                    AudioManager.Instance.StopMusic();
                    AudioManager.Instance.PlayRandomMusic(MusicType.bgmusic1home1, 2);
                    ribbon.SetActive(false);
                };
                // Stored so Escape removes the victory popup before anything else.
                victoryGameObject = victoryPopup.gameObject;
                break;
            case HomeSceneEnterShowType.Fail:
                PlayerRoleController.Instance.PlayAnimation(PlayerAnimationType.Fail);
                AudioManager.Instance.PlayRandomMusic(MusicType.bgmusic1home1, 2);
                break;
            default:
                break;
        }
        //入场特效
        FadeScreenManager.CreateFadeIn();

        //随机创建背景
        int backgroundIndex = backgroundIndexArray[Random.Range(0, backgroundIndexArray.Length)];
        GameObject bgPrefab = Resources.Load("Prefab/Background/bg" + backgroundIndex) as GameObject;
        GameObject bgClone = GameObject.Instantiate(bgPrefab) as GameObject;
        BackGroundManager bc = bgClone.GetComponent<BackGroundManager>();
        bc.transform.localPosition = Vector3.zero;

        //判断是否显示好评弹窗
        if (DataCenter.Instance.AllowRateusPopup)
        {
            PopupBase ratePopup = PopupFactory.PopupCreatePopup(PopupType.Rate);
        }

        setupButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            OnPopupShow();
            PopupBase p = PopupFactory.PopupCreatePopup(PopupType.Setup);
            p.closeCallbackDelegate = delegate { OnPopupClose(); };
        });

        achievementButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            OnPopupShow();
            PopupBase p = PopupFactory.PopupCreatePopup(PopupType.Achievement);
            p.closeCallbackDelegate = delegate { OnPopupClose(); };
        });
        careerModeButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            OnPopupShow();
            PopupBase p = PopupFactory.PopupCreatePopup(PopupType.Careermode);
            p.closeCallbackDelegate = delegate { OnPopupClose(); };
        });

        customizeButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            OnPopupShow();
            PopupBase p = PopupFactory.PopupCreatePopup(PopupType.Customize);
            p.closeCallbackDelegate = delegate
            {
                OnPopupClose();
                // Guards against the popup closing after the player object is gone.
                if (PlayerRoleController.Instance != null)
                {
                    PlayerRoleController.Instance.PlayAnimation(PlayerAnimationType.Special);
                }
            };
        });
        quickButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            // The mode buttons differ only in the GameMode value stored here before LoadFightScene
            // is called.
            DataCenter.CurentGameMode = GameMode.FastMode;
            SceneLoader.Instance.LoadFightScene();
        });
        challengeButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            DataCenter.CurentGameMode = GameMode.ChallengeMode;
            SceneLoader.Instance.LoadFightScene();
        });
        swingBottleButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            DataCenter.CurentGameMode = GameMode.SwingBottleMode;
            SceneLoader.Instance.LoadFightScene();
        });
		throwBottleButto.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            DataCenter.CurentGameMode = GameMode.ShotThrowBottleMode;
            SceneLoader.Instance.LoadFightScene();
        });

		shootAppleButton.onClick.AddListener(delegate
		                                  {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			DataCenter.CurentGameMode = GameMode.ShotAppleMode;
			SceneLoader.Instance.LoadFightScene();
		});

		shootBirdButton.onClick.AddListener(delegate
		                                  {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			DataCenter.CurentGameMode = GameMode.ShotBirdMode;
			SceneLoader.Instance.LoadFightScene();
		});

		shootKnifeButton.onClick.AddListener(delegate
		                                  {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			DataCenter.CurentGameMode = GameMode.ShotKnifeMode;
			SceneLoader.Instance.LoadFightScene();
		});
    }


    //弹窗显示时，所有按钮失效
    public void OnPopupShow()
    {
        // Hides the setup and achievement buttons, coin display, main menu and left corner. Calls
        // are not counted, so one OnPopupClose re-shows everything even after several OnPopupShow
        // calls.
        setupButton.gameObject.SetActive(false);
        achievementButton.gameObject.SetActive(false);
        coinDisplayObject.SetActive(false);
        mainRootTransform.gameObject.SetActive(false);
        leftCornerButton.gameObject.SetActive(false);
    }

    //关闭弹窗，设置按钮有效
    public void OnPopupClose()
    {
        setupButton.gameObject.SetActive(true);
        achievementButton.gameObject.SetActive(true);
        coinDisplayObject.SetActive(true);
        mainRootTransform.gameObject.SetActive(true);
        leftCornerButton.gameObject.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A quit popup destroyed by its own cancel button compares equal to null here under
            // Unity's destroyed-object rules, so the next Escape opens a fresh one.
            if (victoryGameObject != null)
            {
                GameObject.Destroy(victoryGameObject);
                victoryGameObject = null;
            }
            else if (stopPopupGameObject != null)
            {
                GameObject.Destroy(stopPopupGameObject);
                stopPopupGameObject = null;
            }
            else
            {
                PopupBase p = PopupFactory.PopupCreatePopup(PopupType.QuitGame);
                stopPopupGameObject = p.gameObject;
            }
        }
    }
}
