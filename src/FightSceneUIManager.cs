/*
 * Runs the fight scene's HUD and round flow for the eight game modes handled in Init: fast,
 * career, challenge, swing bottle, throw bottle, shoot knife, shoot apple and shoot bird. Start
 * picks a random background, and Init turns on the mode's info panel and start popup and then
 * launches a coroutine that spawns the characters, wires their delegates and loops the rounds.
 * Update keeps firing locked until the start popup is dismissed. Hit callbacks from bottles,
 * knives, apples and birds add to coinSum. Round results open popups through delayed Invoke calls,
 * and each popup's delegates either restart the mode coroutine, set moveToNextRound, or leave
 * through ToHomeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Builds one fight scene per load: Start sets everything up from DataCenter.CurentGameMode. Most
/// gameplay outcomes come back here as delegates or callbacks fired by PlayerController,
/// BottleOnBody, Knife, Apple, FlyingObject and the result popups. The timing runs on Invoke and
/// coroutines owned by this component, so destroying the object ends all of it.
/// </summary>
public class FightSceneUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live fight-scene manager only
    /// between those two callbacks and is null once the scene object is gone.
    /// </summary>
    public static FightSceneUIManager Instance;

    /// <summary>
    /// 暂停按钮。
    /// </summary>
    public Button pauseButton;
    /// <summary>
    /// 单人模式显示的血条。
    /// </summary>
    public Transform onePlayerBloodTransform;
    /// <summary>
    /// 多人模式显示的血条。
    /// </summary>
    public Transform twoPlayerBloodTransform;

    /// <summary>
    /// 游戏过程中上方显示的信息。
    /// </summary>
    public Transform gameInfoTransform;
    /// <summary>
    /// 游戏开始前的弹出窗口，显示玩家信息、敌人信息等。
    /// </summary>
    public Transform startPopupTransform;
    /// <summary>
    /// 角色添加的金币数。
    /// </summary>
    public Text coinSumText;
    /// <summary>
    /// 金币图标。
    /// </summary>
    public Transform coinSumImageTransform;
    /// <summary>
    /// 玩家的血量显示。
    /// </summary>
    public Image playerBloodProgressBar;
    /// <summary>
    /// 对手的血量显示。
    /// </summary>
    public Image opponentBloodProgressBar;
    /// <summary>
    /// 玩家头像。
    /// </summary>
    public Image playerProfileImg;
    /// <summary>
    /// 对手头像。
    /// </summary>
    public Image opponentProfileImg;
    /// <summary>
    /// 血量显示。
    /// </summary>
    public Image singleBloodProgressBar;
    /// <summary>
    /// 单人模式下的人物头像。
    /// </summary>
    public Image singleProfileImg;
    /// <summary>
    /// 倒计时的根节点。
    /// </summary>
    public GameObject countDownObject;
    /// <summary>
    /// 倒计时数字。
    /// </summary>
    public Text countDownText;
    /// <summary>
    /// Birds flying object array.
    /// </summary>
    public MovingObject[] birdsFlyingObjectArray;
    /// <summary>
    /// 用于指示是否已经弹出窗口。窗口关闭后这个参数会重置为false。
    /// </summary>
    bool popupOn = false;
    // 倒计时。
    int countDownNumber = 3;
    /// <summary>
    /// 挑战难度。
    /// </summary>
    int challengeRound = -1;
    /// <summary>
    /// 挑战下一轮。
    /// </summary>
    bool moveToNextRound = false;
    /// <summary>
    /// 投掷道具频率。
    /// </summary>
    float throwPropsFrequence = 2.0f;
    /// <summary>
    /// 投掷苹果频率。
    /// </summary>
    float throwAppleFrequence = 3.0f;
    /// <summary>
    /// 当前所得金币总数。
    /// </summary>
    int coinSum = 0;
    /// <summary>
    /// 射击道具的数量。
    /// </summary>
    int shootPropSum = 0;
    /// <summary>
    /// 射击鸟发射道具次数限制基数。
    /// </summary>
    int shootBirdLimitBase = 10;
    /// <summary>
    /// 射击鸟发射道具次数限制增长。
    /// </summary>
    int shootBirdLimitIncrease = 10;
    /// <summary>
    /// 射击鸟时间限制。
    /// </summary>
    int shootBirdTimeLimit = 60;
    /// <summary>
    /// 鸟的翅膀声音发生频率。
    /// </summary>
    float birdWingToneFrequence = 1.0f;
    /// <summary>
    /// 鸟的歌声发生频率。
    /// </summary>
    float birdSingToneFrequence = 0.8f;

    /// <summary>
    /// Init loads a prop prefab from Resources only for the mode that uses it, and the others stay
    /// null for the whole scene. The knife, apple and throw-bottle delegates instantiate a fresh
    /// copy for each throw, while swing bottle mode makes its six copies once in Init.
    /// </summary>
    GameObject bottlePrefab;
    GameObject knifePrefab;
    GameObject applePrefab;
    /// <summary>
    /// Targets left in the current prop round. Each bottle, knife or apple round sets it to 6. The
    /// throw loops take one off per throw. In swing bottle mode SwingBottleShot takes one off per
    /// broken bottle instead, so reaching zero there means all six bottles were hit.
    /// </summary>
    int propsRemind;
    /// <summary>
    /// 投掷一个道具给玩家获得的金币数。
    /// </summary>
    int coinPerProp;
    /// <summary>
    /// 显示投掷一个道具给玩家获得的金币数。
    /// </summary>
    Text coinPerText;
    /// <summary>
    /// 抛瓶子对方身上的瓶子数量。
    /// </summary>
    BottleOnBody[] bottleArray;
    /// <summary>
    /// 快速挑战中左侧玩家。
    /// </summary>
    PlayerController propPlayer;
    /// <summary>
    /// The AI-driven character that carries or throws the targets in the prop modes. Every round
    /// destroys the previous one and creates a new one at a fresh random distance, on the side
    /// picked by the round parity.
    /// </summary>
    PlayerController propAssistant;
    /// <summary>
    /// The AI opponent in fast and career modes. It is created once per scene load and never
    /// replaced, because a new career round reloads the whole scene.
    /// </summary>
    PlayerController propEnemy;
    /// <summary>
    /// 玩家被击败。
    /// </summary>
    bool playerDead;
    /// <summary>
    /// 对手被击败。
    /// </summary>
    bool opponentDead;
    /// <summary>
    /// 当前协程。
    /// </summary>
    Coroutine currentCoroutine;
    /// <summary>
    /// The fight tips manager.
    /// </summary>
    [HideInInspector]
    public FightTipsManager fightTipsManager = null;

    /// <summary>
    /// Profile coin count captured at the end of Start. CareerModeVictor and ToHomeScene subtract
    /// it from the current count to report coins gained during this scene.
    /// </summary>
    int startCoinCount;
    /// <summary>
    /// The open pause popup, or null. While it is non-null, Update skips all mode input, including
    /// the bird movement updates. Escape toggles it, and the pause button's close callback clears
    /// it.
    /// </summary>
    GameObject stopPopupGameObject;
    #region 挑战模式
    /// <summary>
    /// The challenge info popup transform.
    /// </summary>
    Transform challengeInfoPopupTransform;
    /// <summary>
    /// The challenge player.
    /// </summary>
    PlayerController challengePlayer;
    /// <summary>
    /// The challenge enemy.
    /// </summary>
    PlayerController challengeEnemy;
    /// <summary>
    /// The challenge player dead.
    /// </summary>
    bool challengePlayerDead;
    /// <summary>
    /// The challenge enemy dead.
    /// </summary>
    bool challengeEnemyDead;
    /// <summary>
    /// 挑战排行。
    /// </summary>
    Text challengeDiedCountText;
    /// <summary>
    /// The right rule object.
    /// </summary>
    GameObject rightRuleObject;
    /// <summary>
    /// The left rule object.
    /// </summary>
    GameObject leftRuleObject;
    /// <summary>
    /// The difficulty transform.
    /// </summary>
    Transform difficultyTransform;
    /// <summary>
    /// The coin per opponent text.
    /// </summary>
    Text coinPerOpponentText;
    #endregion

    #region 摆瓶子模式
    /// <summary>
    /// Swing and throw bottle modes both look up the same "bottle_info_popup" child of the start
    /// popup and store it in separate fields; only the field for the running mode is ever set.
    /// </summary>
    Transform swingBottleInfoPopupTransform;
    /// <summary>
    /// 摆瓶子次数。
    /// </summary>
    int swingBottleShootCount;
    /// <summary>
    /// Shows swingBottleShootCount. That counter is never reset between rounds, so the text is a
    /// running total for the whole session.
    /// </summary>
    Text swingBottleCountText;
    #endregion

    #region 扔瓶子模式
    Transform throwBottleInfoPopupTransform;
    /// <summary>
    /// 扔瓶子击中对手次数。
    /// </summary>
    int throwBottleShootCount;
    /// <summary>
    /// Like the swing counter, throwBottleShootCount and the knife and apple hit counters below are
    /// never reset, so their texts show session totals. The bird hit counter is the one reset each
    /// round.
    /// </summary>
    Text throwBottleCountText;
    #endregion

    #region 射击飞刀模式
    Transform shootKnifeInfoPopupTransform;
    /// <summary>
    /// 击中飞刀次数。
    /// </summary>
    int shootKnifeShootCount;
    Text shootKnifeCountText;
    #endregion

    #region 射击苹果模式
    Transform shootAppleInfoPopupTransform;
    /// <summary>
    /// 击中对手次数。
    /// </summary>
    int shootAppleShootCount;
    Text shootAppleCountText;
    /// <summary>
    /// 未射中次数。
    /// </summary>
    int shootAppleMissCount;
    /// <summary>
    /// Parent of three miss markers. Each child has an "Image" child that AppleFall switches on;
    /// ShootAppleModeInit switches all three off at the start of every round.
    /// </summary>
    Transform shootAppleMissRootTransform;
    #endregion

    #region 射击飞鸟模式
    Transform shootBirdInfoPopupTransform;
    /// <summary>
    /// 击中飞鸟次数。
    /// </summary>
    int shootBirdShootCount;
    /// <summary>
    /// Hits on the four bird types this round. The counter is reset to 0 at each round start and
    /// compared with shootBirdCountLimit only when the timer runs out.
    /// </summary>
    Text shootBirdCountText;
    /// <summary>
    /// 射击鸟的剩余时间。
    /// </summary>
    int shootBirdTimerRemind;
    /// <summary>
    /// Shows shootBirdTimerRemind through Utility.GetFormatTime. The bird coroutine refreshes it
    /// once per second.
    /// </summary>
    Text shootBirdTimerText;
    /// <summary>
    /// 射击鸟限制次数。
    /// </summary>
    int shootBirdCountLimit;
    /// <summary>
    /// Text in the bird start popup showing this round's target, shootBirdCountLimit.
    /// </summary>
    Text shootBirdCountLimitText;
    #endregion

    /// <summary>
    /// 初始化。
    /// </summary>
    void Awake()
    {
        // Awake runs before any Start in the scene, so objects created during Start can already
        // reach Instance.
        Instance = this;
    }

    /// <summary>
    /// Teardown for the scene object: it clears the singleton, flushes achievements and hides the
    /// ad banner that Start showed.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        // UpdateAchievement pushes what AddAchievement gathered during the fight. It is skipped
        // when DataCenter.Instance is already null at teardown.
        if (DataCenter.Instance != null)
        {
            DataCenter.Instance.UpdateAchievement();
        }

        // Pairs with ShowBanner in Start, so the banner is visible only while this scene object
        // exists.
        PluginManager.Instance.HideBanner();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        fightTipsManager = null;
        // The banner is shown here and hidden again in OnDestroy.
        PluginManager.Instance.ShowBanner();

        // random background
        int bgIndex = Random.Range(1, DataCenter.Instance.GameData.backgroundCount + 1);
        // Integer Random.Range excludes its upper bound, hence the +1. With backgroundCount = 4,
        // bgIndex falls in 1..4 and loads Prefab/Background/bg1 through bg4. A path with no prefab
        // leaves bgPrefab null, and Instantiate then throws.
        GameObject bgPrefab = Resources.Load("Prefab/Background/bg" + bgIndex) as GameObject;
        GameObject bg = Instantiate(bgPrefab);
        BackGroundManager bm = bg.GetComponent<BackGroundManager>();
        // The background instance has no parent, so setting localPosition to zero puts it at the
        // world origin.
        bm.transform.localPosition = Vector3.zero;

        // reset the time scale
        Time.timeScale = 1.0f;

        // Stops whatever music was playing, then asks AudioManager for a random fight track,
        // passing bgmusic2fight1 and a count of 6.
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayRandomMusic(MusicType.bgmusic2fight1, 6);
        // set up data
        Init();

        // Bird setup runs after Init. By then ShootBirdModeInit has already run up to its first
        // yield, so the bird HUD texts and round values exist before any bird can be shot.
        if (DataCenter.CurentGameMode == GameMode.ShotBirdMode)
        {
            // Each MovingObject is initialised, and then every transform in its TransformList gets
            // its first child FlyingObject's shootCallback pointed at BirdShoot. All bird, coin
            // and time hits therefore arrive in one handler.
            for (int i = 0; i < birdsFlyingObjectArray.Length; i++)
            {
                birdsFlyingObjectArray[i].Init();

                List<Transform> list = birdsFlyingObjectArray[i].TransformList;
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].GetComponentInChildren<FlyingObject>().shootCallback = BirdShoot;
                }
            }

            // Only bird mode changes the camera view here; the other modes set CameraMove's player
            // and opponent in their own coroutines instead.
            CameraMove.Instance.SetShootBirdView();

            // Both ambient sound loops run while(true) with no exit. They end only when this
            // component's coroutines stop, for example when the scene object is destroyed.
            StartCoroutine(BirdWingFlap());
            StartCoroutine(BirdSing());
        }

        // pause button
        pauseButton.onClick.AddListener(() =>
        {
            // Disabling the button stops a second pause popup being stacked; the popup's close
            // callback below enables it again.
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
            pauseButton.enabled = false;
            popupOn = true;

            // Storing the popup's GameObject makes Update skip mode input while paused, and lets
            // Escape destroy the same popup.
            PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.Pause);
            stopPopupGameObject = popup.gameObject;
            // Runs when the pause popup closes. It only restores the button and clears the
            // reference; it does not reset popupOn.
            popup.closeCallbackDelegate = () =>
            {
                pauseButton.enabled = true;
                stopPopupGameObject = null;
            };
        });


        // save self's coin count
        startCoinCount = DataCenter.Instance.CurrentProfile.CoinCount;
    }

    /// <summary>
    /// Update the specified gameObject state every fram.
    /// </summary>
    void Update()
    {
        // The whole mode-input block is skipped while a pause popup exists. The Escape handling
        // after it still runs every frame.
        if (stopPopupGameObject == null)
        {
            #region 他机器事件，还是用鼠标空格是否按下进行判断。
            // Duel modes need a held press: mouse down hides the start popup and starts the
            // 3-second countdown, and releasing before it ends brings the popup back. Pressing at
            // t=0 shows 3, then 2 at t=1 and 1 at t=2, and firing unlocks at t=3. Releasing at
            // t=2.5 puts back the popup with the count at 3.
            switch (DataCenter.CurentGameMode)
            {
                case GameMode.FastMode:
                case GameMode.CareerMode:
                case GameMode.ChallengeMode:
                    // not in show popup, not allow fire yet.
                    if (!popupOn && !DataCenter.Instance.allowFire)
                    {
                        // GetMouseButtonDown is true only in the frame of the press. The
                        // activeSelf check means a press while the popup is already hidden does
                        // not start a second countdown. The return skips the Escape check for that
                        // frame.
                        if (Input.GetMouseButtonDown(0))
                        {
                            if (startPopupTransform.gameObject.activeSelf)
                            {
                                startPopupTransform.gameObject.SetActive(false);
                                CreateCountDown();
                                return;
                            }
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            // not allow fire, do not change the state
                            if (countDownNumber > 0)
                            {
                                // Releasing while countDownNumber is still above zero undoes the
                                // start. It shows the popup again, resets the count, cancels the
                                // pending CountDown tick and hides the countdown display.
                                startPopupTransform.gameObject.SetActive(true);
                                // reset the count
                                countDownNumber = 3;
                                CancelInvoke("CountDown");
                                countDownObject.SetActive(false);
                            }
                        }
                    }
                    break;

                // Prop modes have no countdown: the first click that finds the start popup open
                // hides it and unlocks firing at once. The mode coroutines poll allowFire and
                // begin throwing after that.
                case GameMode.ShotAppleMode:
                case GameMode.ShotKnifeMode:
                case GameMode.ShotThrowBottleMode:
                case GameMode.SwingBottleMode:
                    if (!DataCenter.Instance.allowFire)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            if (startPopupTransform.gameObject.activeSelf)
                            {
                                startPopupTransform.gameObject.SetActive(false);

                                // allow fire
                                DataCenter.Instance.allowFire = true;
                                return;
                            }
                        }
                    }
                    break;

                // Bird mode starts like the prop modes, and it also calls Update on each
                // MovingObject from here. Birds therefore move only while no pause popup is open,
                // and they move even before firing is unlocked.
                case GameMode.ShotBirdMode:
                    if (!DataCenter.Instance.allowFire)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            if (startPopupTransform.gameObject.activeSelf)
                            {
                                startPopupTransform.gameObject.SetActive(false);

                                // allow fire
                                DataCenter.Instance.allowFire = true;
                                return;
                            }
                        }
                    }

                    for (int i = 0; i < birdsFlyingObjectArray.Length; i++)
                    {
                        birdsFlyingObjectArray[i].Update();
                    }
                    break;
            }
            #endregion
        }

        #region PC键盘事件，响应返回键。
        // Escape toggles pause by destroying the stored popup directly or creating a new Pause
        // popup. Unlike the pause button, this path does not disable pauseButton, set popupOn or
        // register a close callback.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (stopPopupGameObject != null)
            {
                Destroy(stopPopupGameObject);
                stopPopupGameObject = null;
            }
            else
            {
                stopPopupGameObject = PopupFactory.PopupCreatePopup(PopupType.Pause).gameObject;
            }
        }
        #endregion
    }

    /// <summary>
    /// 创建倒计时。
    /// </summary>
    void CreateCountDown()
    {
        // Starts the countdown. The display shows the current countDownNumber before it is reset
        // to 3, and the first CountDown tick is scheduled one second later.
        AudioManager.Instance.PlayTone(ToneType.heartbeat);

        countDownObject.SetActive(true);
        countDownText.text = countDownNumber + string.Empty;
        // Invoke resolves methods by name at runtime. Renaming CountDown, HideCountDown,
        // ToHomeScene or any popup method called this way without changing its string means the
        // call no longer reaches that method.
        Invoke("CountDown", 1.0f);
        countDownNumber = 3;
    }

    /// <summary>
    /// 倒计时。
    /// </summary>
    void CountDown()
    {
        // Each tick plays a heartbeat and lowers the count by one. Starting from 3, the ticks show
        // 2 and then 1, and the third tick reaches 0, which unlocks firing.
        AudioManager.Instance.PlayTone(ToneType.heartbeat);

        countDownNumber--;
        // allow fire to shoot
        if (countDownNumber <= 0)
        {
            // At zero a localized text replaces the number, allowFire opens for every mode that
            // polls it, and the display hides half a second later.
            countDownText.text = LTLocalization.GetText("73");
            // begin fire 
            DataCenter.Instance.allowFire = true;
            Invoke("HideCountDown", 0.5f);
        }
        else
        {
            // count down
            countDownText.text = countDownNumber + string.Empty;
            // Schedules the next tick. Update can cancel this chain with CancelInvoke("CountDown")
            // if the mouse is released first.
            Invoke("CountDown", 1.0f);
        }
    }

    /// <summary>
    /// 隐藏倒计时。
    /// </summary>
    void HideCountDown()
    {
        // Resetting the count here makes it 3 again for the next use. Between the last tick and
        // this call it stays at 0, so a mouse release in that half second does not reopen the
        // start popup.
        countDownObject.SetActive(false);
        countDownNumber = 3;
    }

    /// <summary>
    /// Init the ui.
    /// 初始化信息。
    /// </summary>
    void Init()
    {
        // The coin display is created before the mode switch, whatever the mode.
        CoinDisplay.Create(null);

        // Each case turns on its mode's panel under gameInfoTransform and popup under
        // startPopupTransform by child path, caches the Text components and starts the mode
        // coroutine. Transform.Find returns null for a path that is missing, and the next
        // GetComponent or gameObject access then throws.
        switch (DataCenter.CurentGameMode)
        {
            // 迅速挑战的初始化
            case GameMode.FastMode:
            // Fast and career modes share one coroutine and hide the coin sum by turning off the
            // parent of coinSumText, since coins are not collected per opponent there.
            case GameMode.CareerMode:
                StartCoroutine(FastAndCareerModeInit());
                // not show the coin sum
                coinSumText.transform.parent.gameObject.SetActive(false);
                break;

            // 挑战的初始化
            case GameMode.ChallengeMode:
                // Challenge mode uses the two-player blood bars and keeps references to the rule
                // arrows, stars and coin text, which ChallengeModeInit refreshes every round.
                Transform challengeInfoTransform = gameInfoTransform.Find("challenge_info");
                challengeInfoTransform.gameObject.SetActive(true);
                challengeDiedCountText = gameInfoTransform.Find("challenge_info/Text").GetComponent<Text>();

                // 挑战模式的血条显示
                twoPlayerBloodTransform.gameObject.SetActive(true);

                challengeInfoPopupTransform = startPopupTransform.Find("challenge_info_popup");
                challengeInfoPopupTransform.gameObject.SetActive(true);
                rightRuleObject = challengeInfoPopupTransform.Find("bg/right_rule").gameObject;
                leftRuleObject = challengeInfoPopupTransform.Find("bg/left_rule").gameObject;
                difficultyTransform = challengeInfoPopupTransform.Find("bg/difficulty");
                coinPerOpponentText = challengeInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                StartCoroutine(ChallengeModeInit());
                break;

            // 转瓶子
            case GameMode.SwingBottleMode:
                gameInfoTransform.Find("swingbottle_info").gameObject.SetActive(true);
                swingBottleCountText = gameInfoTransform.Find("swingbottle_info/Text").GetComponent<Text>();

                onePlayerBloodTransform.gameObject.SetActive(true);
                swingBottleInfoPopupTransform = startPopupTransform.Find("bottle_info_popup");
                swingBottleInfoPopupTransform.gameObject.SetActive(true);

                coinPerText = swingBottleInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                // Swing bottle mode creates its six BottleOnBody instances once, for the whole
                // session. PutBottleOnBody places them on the assistant each round, and every
                // break calls SwingBottleShot. The count 6 matches propsRemind and the six slots
                // PutBottleOnBody fills.
                bottlePrefab = Resources.Load("Prefab/Props/BottleOnBody") as GameObject;
                bottleArray = new BottleOnBody[6];
                for (int i = 0; i < 6; i++)
                {
                    GameObject go = Instantiate(bottlePrefab);
                    BottleOnBody bodCom = go.GetComponent<BottleOnBody>();
                    bodCom.brokenCallback = SwingBottleShot;
                    bottleArray[i] = bodCom;
                }

                StartCoroutine(SwingBottleModeInit());
                break;

            // 投瓶子
            case GameMode.ShotThrowBottleMode:
                gameInfoTransform.Find("throwbottle_info").gameObject.SetActive(true);
                throwBottleCountText = gameInfoTransform.Find("throwbottle_info/Text").GetComponent<Text>();

                onePlayerBloodTransform.gameObject.SetActive(true);
                throwBottleInfoPopupTransform = startPopupTransform.Find("bottle_info_popup");
                throwBottleInfoPopupTransform.gameObject.SetActive(true);

                coinPerText = throwBottleInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                // Throw bottle mode only loads the prefab here. ShootBottleModeInit instantiates
                // one bottle per throw in the assistant's throwWeapenStartDelegate.
                bottlePrefab = Resources.Load("Prefab/Props/BottleOnBody") as GameObject;

                // The handle is kept so that death, miss and assistant-shot handlers can
                // StopCoroutine it, which cancels the rest of the throws and the victory Invoke at
                // its end.
                currentCoroutine = StartCoroutine(ShootBottleModeInit());
                break;

            // 射击飞刀
            case GameMode.ShotKnifeMode:
                gameInfoTransform.Find("shootknife_info").gameObject.SetActive(true);
                shootKnifeCountText = gameInfoTransform.Find("shootknife_info/Text").GetComponent<Text>();

                onePlayerBloodTransform.gameObject.SetActive(true);
                shootKnifeInfoPopupTransform = startPopupTransform.Find("shootknife_info_popup");
                shootKnifeInfoPopupTransform.gameObject.SetActive(true);

                coinPerText = shootKnifeInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                knifePrefab = Resources.Load("Prefab/Props/knife") as GameObject;

                currentCoroutine = StartCoroutine(ShootKnifeModeInit());
                break;

            // 射击苹果
            case GameMode.ShotAppleMode:
                gameInfoTransform.Find("shootapple_info").gameObject.SetActive(true);
                shootAppleCountText = gameInfoTransform.Find("shootapple_info/apple/Text").GetComponent<Text>();
                shootAppleMissRootTransform = gameInfoTransform.Find("shootapple_info/miss");

                shootAppleInfoPopupTransform = startPopupTransform.Find("shootapple_info_popup");
                shootAppleInfoPopupTransform.gameObject.SetActive(true);

                coinPerText = shootAppleInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                applePrefab = Resources.Load("Prefab/Props/apple") as GameObject;

                // The apple coroutine handle is stored the same way. AppleFall stops it on the
                // third miss.
                currentCoroutine = StartCoroutine(ShootAppleModeInit());
                break;

            // Shot Flying bird mode
            case GameMode.ShotBirdMode:
                gameInfoTransform.Find("shootbird_info").gameObject.SetActive(true);
                shootBirdCountText = gameInfoTransform.Find("shootbird_info/bird/Text").GetComponent<Text>();
                shootBirdTimerText = gameInfoTransform.Find("shootbird_info/time/Text").GetComponent<Text>();

                shootBirdInfoPopupTransform = startPopupTransform.Find("shootbird_info_popup");
                shootBirdInfoPopupTransform.gameObject.SetActive(true);

                // Text in the bird popup that ShootBirdModeInit fills with the round's hit target.
                shootBirdCountLimitText = shootBirdInfoPopupTransform.Find("bg/sd/pb/Text").GetComponent<Text>();
                coinPerText = shootBirdInfoPopupTransform.Find("bg/pb/coin/Text").GetComponent<Text>();

                // The challenge and swing bottle coroutines are not stored. Those two loop by
                // polling moveToNextRound and are never stopped.
                currentCoroutine = StartCoroutine(ShootBirdModeInit());
                break;
        }
    }

    #region 迅速挑战与生涯模式初始化与流程。
    /// <summary>
    /// 迅速挑战模式的初始化。
    /// </summary>
    /// <returns>The mode init.</returns>
    IEnumerator FastAndCareerModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 血条
        twoPlayerBloodTransform.gameObject.SetActive(true);

        // 敌人信息
        EnemyAIConfig ai = null;
        // Career difficulty follows the saved CareerRound. Fast mode draws a round from 0 to 29,
        // since the integer upper bound is excluded.
        if (DataCenter.CurentGameMode == GameMode.CareerMode)
        {
            ai = new EnemyAIConfig(DataCenter.CurentGameMode, DataCenter.Instance.CurrentProfile.CareerRound);
        }
        else if (DataCenter.CurentGameMode == GameMode.FastMode)
        {
            ai = new EnemyAIConfig(DataCenter.CurentGameMode, Random.Range(0, 30));
        }

        // 角色信息
        int pid = DataCenter.Instance.CurrentProfile.Playerid;
        // The player character and weapon come from the current profile.
        int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

        // The opponent's character is a random index into playerInfoArray and can match the
        // player's own character.
        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);
        // Pos Init
        propPlayer = PlayerController.Create(pid, new Vector3(-5.55f, -0.33f, 0f), false, Direction.Right, weapenId, null);
        // The two fighters spawn mirrored at x = ±5.55. Only the enemy gets the AI config,
        // together with its gunId.
        propEnemy = PlayerController.Create(eid, new Vector3(5.55f, -0.33f, 0f), true, Direction.Left, ai.gunId, ai);

        // The camera frames both fighters, and each one's Opponent is set to the other.
        CameraMove.Instance.player = propPlayer;
        CameraMove.Instance.opponent = propEnemy;
        propPlayer.Opponent = propEnemy;
        propEnemy.Opponent = propPlayer;

        // 弹窗标志
        popupOn = false;
        // 状态
        opponentDead = false;
        // The dead flags make each side's death handling run once per life.
        // FastModeAndCareerModeFail clears playerDead again on revive.
        playerDead = false;
        // 子弹标志
        propPlayer.allowShoot = true;
        // Both fighters may shoot at once. Update still blocks play until allowFire opens after
        // the countdown.
        propEnemy.allowShoot = true;
        // 重载回调
        propPlayer.shootDelegate = delegate ()
        {
            // Runs whenever the player's shootDelegate fires and refreshes the bar from BloodCount
            // / Utility.FullBlood; blood at half of FullBlood gives fillAmount 0.5.
            playerBloodProgressBar.fillAmount = propPlayer.BloodCount / Utility.FullBlood;

            // Once the enemy is dead, the player stops shooting and any lethal blood is raised to
            // 0.1. The fail branch below therefore cannot fire after a victory.
            if (opponentDead)
            {
                propPlayer.allowShoot = false;
                if (propPlayer.BloodCount <= 0)
                {
                    propPlayer.BloodCount = 0.1f;
                }
                return;
            }

            // The first time blood reaches zero, firing is locked for everyone and popupOn is set.
            // The fail popup opens one second later through FastModeAndCareerModeFail.
            if (!playerDead && propPlayer.BloodCount <= 0)
            {
                playerDead = true;
                DataCenter.Instance.allowFire = false;
                propPlayer.allowShoot = false;
                // open the fail popup
                popupOn = true;
                Invoke("FastModeAndCareerModeFail", 1.0f);
            }
        };
        // The enemy side mirrors the player side: it refreshes its own bar, and it stops shooting
        // once the player is dead so the victory branch cannot follow a loss.
        propEnemy.shootDelegate = delegate ()
        {
            opponentBloodProgressBar.fillAmount = propEnemy.BloodCount / Utility.FullBlood;

            if (playerDead)
            {
                propEnemy.allowShoot = false;
                return;
            }

            // A Kill achievement is counted for both modes. Fast mode also counts a FastGameRound
            // and goes home after VictoryExit's 2-second delay.
            if (!opponentDead && propEnemy.BloodCount <= 0)
            {
                opponentDead = true;
                // victory achievement
                DataCenter.Instance.AddAchievement(AchievementType.Kill, 1);
                if (DataCenter.CurentGameMode == GameMode.FastMode)
                {
                    DataCenter.Instance.AddAchievement(AchievementType.FastGameRound, 1);
                    VictoryExit();
                }
                else if (DataCenter.CurentGameMode == GameMode.CareerMode)
                {
                    // Career score is ai.round times CareerModeBaseScore, so round 5 with a base
                    // of 100 adds 500. The new total is submitted, and HighScore is raised if it
                    // was beaten.
                    int score = ai.round * DataCenter.Instance.GameData.valueInfoWrapper.CareerModeBaseScore;
                    // career round victor. update the score and wait for delegate.
                    DataCenter.Instance.CurrentProfile.CurrentScore += score;
                    PluginManager.Instance.SubmitScore(DataCenter.Instance.CurrentProfile.CurrentScore);
                    if (DataCenter.Instance.CurrentProfile.HighScore < DataCenter.Instance.CurrentProfile.CurrentScore)
                    {
                        DataCenter.Instance.CurrentProfile.HighScore = DataCenter.Instance.CurrentProfile.CurrentScore;
                    }

                    // Firing is locked and the career victory popup opens two seconds later.
                    DataCenter.Instance.allowFire = false;
                    popupOn = true;
                    Invoke("CareerModeVictor", 2.0f);
                }
            }
        };

        // 玩家与敌人的头像。
        PlayerInfo opponentInfo = DataCenter.Instance.GameData.playerInfoArray[eid];
        // The AI's gunId indexes gunInfoArray to get the weapon name shown in the opponent popup.
        GunInfo opponentGunInfo = DataCenter.Instance.GameData.gunInfoArray[ai.gunId];
        playerProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        opponentProfileImg.sprite = opponentInfo.profileSprite;

        // Opponent Info popup
        Transform opponentInfoTransform = startPopupTransform.Find("opponent_info_popup");
        opponentInfoTransform.gameObject.SetActive(true);
        opponentInfoTransform.Find("bg/pb/mask/profile").GetComponent<Image>().sprite = opponentInfo.profileSprite;
        opponentInfoTransform.Find("bg/name/Text").GetComponent<Text>().text = opponentInfo.name;
        opponentInfoTransform.Find("bg/weapon/Text").GetComponent<Text>().text = opponentGunInfo.gunName;
        Transform starsRootTransform = opponentInfoTransform.Find("bg/difficulty");
        // One star per 200 rounds, plus one, capped at five children. Rounds 0–199 light one star,
        // 200–399 two, and 800 and above all five. Fast mode's rounds 0–29 always give one star.
        int starsCount = ai.round / 200;
        for (int i = 0; i <= starsCount && i < 5; i++)
        {
            starsRootTransform.GetChild(i).Find("Image").gameObject.SetActive(true);
        }

        // All setup above runs when StartCoroutine is called; this single yield only ends the
        // coroutine on the next frame.
        yield return null;
    }
    #endregion

    #region 挑战模式初始化与流程。
    /// <summary>
    /// Challenge mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator ChallengeModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;
        // Clearing moveToNextRound here lets the polling loop at the end wait for the next
        // victory.
        moveToNextRound = false;

        // The start popup comes back every round, so Update's hold-to-start countdown runs again
        // before each opponent.
        startPopupTransform.gameObject.SetActive(true);

        // 挑战难次数增加
        challengeRound++;
        // gameModeInfoArray is indexed by the GameMode's integer value.
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.ChallengeMode];
        // Coins per opponent grow linearly. challengeRound goes from -1 to 0 on the first call, so
        // the first opponent pays the base. With base 10 and increase 5, the fourth opponent
        // (round 3) pays 25.
        int coinPerOpponent = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerOpponentText.text = "x" + coinPerOpponent;

        // Shows how many opponents were beaten before this one, which equals the round index.
        challengeDiedCountText.text = challengeRound + string.Empty;
        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // 显示难度
        int starsCount = challengeRound / 200;
        // Stars use the same one-per-200-rounds rule. Stars are only switched on here, never off,
        // so any lit earlier stay lit.
        for (int i = 0; i <= starsCount && i < 5; i++)
        {
            difficultyTransform.GetChild(i).Find("Image").gameObject.SetActive(true);
        }

        // The challenge player is created only on the first round and kept afterwards. Its Stamina
        // of 0.5 is set once, at creation.
        if (challengePlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;
            challengePlayer = PlayerController.Create(pid, new Vector3(0.0f, -0.33f, 0.0f), false, Direction.Right, weapenId, null);
            challengePlayer.Stamina = 0.5f;
            playerProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        }

        // 敌人
        EnemyAIConfig ai = new EnemyAIConfig(DataCenter.CurentGameMode, challengeRound);
        PlayerInfo opponentInfo = null;

        // A new random opponent character is picked every round.
        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);
        opponentInfo = DataCenter.Instance.GameData.playerInfoArray[eid];
        opponentProfileImg.sprite = opponentInfo.profileSprite;

        // 方向
        float positionX = 0f;
        Direction direction = Direction.Down;
        // The enemy alternates sides: even rounds spawn it at x = 11.1 facing left and show the
        // right-hand rule, odd rounds at x = -11.1 facing right. The player stays at x = 0.
        if (challengeRound % 2 == 0)
        {
            positionX = 11.1f;
            rightRuleObject.SetActive(true);
            leftRuleObject.SetActive(false);
            direction = Direction.Left;
        }
        else
        {
            positionX = -11.1f;
            rightRuleObject.SetActive(false);
            leftRuleObject.SetActive(true);
            direction = Direction.Right;
        }

        if (challengeEnemy != null)
        {
            // The previous enemy is destroyed before its replacement is created. Destroy takes
            // effect at the end of the frame.
            Destroy(challengeEnemy.gameObject);
        }

        // 敌人
        challengeEnemy = PlayerController.Create(eid, new Vector3(positionX, -0.33f, 0f), true, direction, ai.gunId, ai);
        // The opponent bar is refreshed right after spawning so the fresh enemy's blood shows
        // before any hit.
        opponentBloodProgressBar.fillAmount = challengeEnemy.BloodCount / Utility.FullBlood;
        // 相机跟随
        CameraMove.Instance.player = challengePlayer;
        CameraMove.Instance.opponent = challengeEnemy;
        challengePlayer.Opponent = challengeEnemy;
        challengeEnemy.Opponent = challengePlayer;
        // 子弹标志
        challengePlayer.allowShoot = true;
        // The dead flags are reset each round, and both fighters get shooting back.
        challengePlayerDead = false;
        challengeEnemy.allowShoot = true;
        challengeEnemyDead = false;
        // 弹窗标志
        popupOn = false;

        // 重载射击回调函数
        if (challengeRound == 0)
        {
            // The player's delegate is assigned only in round 0. The player object persists, and
            // the delegate reads the fields challengeEnemy and challengeEnemyDead on each call, so
            // later rounds see the new enemy.
            challengePlayer.shootDelegate = delegate ()
            {
                playerBloodProgressBar.fillAmount = challengePlayer.BloodCount / Utility.FullBlood;

                if (challengeEnemyDead)
                {
                    challengePlayer.allowShoot = false;
                    if (challengePlayer.BloodCount <= 0.0f)
                    {
                        challengePlayer.BloodCount = 0.1f;
                    }
                    return;
                }
                // 角色死亡
                if (!challengePlayerDead && challengePlayer.BloodCount <= 0)
                {
                    challengePlayerDead = true;
                    DataCenter.Instance.allowFire = false;
                    challengePlayer.allowShoot = false;
                    // open the fail popup
                    popupOn = true;
                    // When the player dies, the pay-to-continue popup opens after two seconds. Its
                    // success path revives the player in place against the same enemy.
                    Invoke("ChallengeCurrentRoundFailAddBlood", 2.0f);
                }
            };
        }

        // 敌人
        challengeEnemy.shootDelegate = delegate ()
        {
            // Registered on each new enemy. It captures this round's coinPerOpponent, so a kill
            // pays the value shown in this round's popup.
            opponentBloodProgressBar.fillAmount = challengeEnemy.BloodCount / Utility.FullBlood;

            if (challengePlayerDead)
            {
                challengeEnemy.allowShoot = false;
                return;
            }
            // 角色死亡
            if (!challengeEnemyDead && challengeEnemy.BloodCount <= 0)
            {
                // victory achievement
                DataCenter.Instance.AddAchievement(AchievementType.Kill, 1);
                // Setting challengeEnemyDead first makes the player's delegate stop the player
                // shooting and protects the player's blood. The counter shows challengeRound + 1
                // at once, ahead of the next round's own update.
                challengeEnemyDead = true;

                challengeDiedCountText.text = challengeRound + 1 + string.Empty;
                coinSum += coinPerOpponent;
                coinSumText.text = coinSum + string.Empty;
                // 金币动画
                EffectManager.Instance.PlayEffect(
                    EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

                // The victory popup opens two seconds after the kill. Its next button eventually
                // sets moveToNextRound.
                Invoke("ChallengeCurrentRoundVictor", 2.0f);
            }
        };

        // Polls every two seconds until MoveToNextChallenge sets the flag. The next round can
        // therefore start up to two seconds after the flag changes.
        while (!moveToNextRound)
        {
            yield return new WaitForSeconds(2.0f);
        }

        // The next round is a fresh coroutine instead of a loop, and its start raises
        // challengeRound again.
        StartCoroutine(ChallengeModeInit());
    }
    #endregion

    #region 转瓶子流程。
    /// <summary>
    /// Swing Bottle mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator SwingBottleModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 显示开始窗口
        startPopupTransform.gameObject.SetActive(true);

        // 投掷次数提醒
        propsRemind = 6;

        // 关卡提升
        challengeRound++;
        // Cleared so the polling loop below waits for this round's result popup.
        moveToNextRound = false;

        // Shows the session's running bottle-hit total.
        swingBottleCountText.text = swingBottleShootCount + string.Empty;

        swingBottleInfoPopupTransform.gameObject.SetActive(true);

        // 挑战等级 PK提高
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.SwingBottleMode];
        // Coins per bottle follow the same base-plus-increase rule as challenge mode, using the
        // swing bottle entry in gameModeInfoArray.
        coinPerProp = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerText.text = "x" + coinPerProp;

        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // 弹窗标志
        popupOn = false;

        // The player is created once on the first round and then reused. Its profile picture goes
        // to the single-player blood bar.
        if (propPlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

            propPlayer = PlayerController.Create(pid, new Vector3(0.0f, -0.33f, 0.0f), false, Direction.Right, weapenId, null);

            singleProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        }

        // 方向
        Direction direction = Direction.Down;
        float positionX;
        if (challengeRound % 2 == 0)
        {
            // The assistant stands 15 to 20 units away, right of the player on even rounds and
            // left on odd rounds, facing the player.
            positionX = Random.Range(15.0f, 20.0f);
            direction = Direction.Left;
        }
        else
        {
            positionX = -Random.Range(15.0f, 20.0f);
            direction = Direction.Right;
        }

        // 角色信息
        EnemyAIConfig ai = new EnemyAIConfig(GameMode.ChallengeMode, 999);

        // Every prop mode builds its assistant from a ChallengeMode config with a fixed round of
        // 999 and a random character.
        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);

        if (propAssistant != null)
        {
            // The previous assistant is removed before the new one is made.
            Destroy(propAssistant.gameObject);
        }

        // 道具投掷
        propAssistant = PlayerController.Create(eid, new Vector3(positionX, -0.33f, 0f), true, direction, ai.gunId, ai);

        // 相机跟随
        CameraMove.Instance.player = propPlayer;
        // Camera and Opponent links point at the assistant, so it aims toward the player.
        CameraMove.Instance.opponent = propAssistant;
        propPlayer.Opponent = propAssistant;
        propAssistant.Opponent = propPlayer;

        // 摆弄瓶子的动作，用动态添加节点的方法。
        PutBottleOnBody(propAssistant);

        // 重载射击回调函数
        // if not hit, load next challenge
        propAssistant.shootDelegate = delegate ()
        {
            // In swing bottle mode the assistant shooting at all ends the round as a failure.
            // There is no allowFire guard, unlike the throw modes. The fail popup opens two
            // seconds later.
            DataCenter.Instance.allowFire = false;
            // open the fail popup
            popupOn = true;
            Invoke("SwingBottleCurrentRoundFail", 2.0f);
        };

        // load next challenge
        while (!moveToNextRound)
        {
            // Waits in two-second steps for MoveToNextChallenge, which both the victory and the
            // fail popups of this mode schedule. Either one therefore moves to the next round.
            yield return new WaitForSeconds(2.0f);
        }

        // A fresh coroutine starts the next round and raises challengeRound again.
        StartCoroutine(SwingBottleModeInit());
    }
    #endregion

    #region 投瓶子流程。
    /// <summary>
    /// Shoot Bottle mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator ShootBottleModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 显示开始窗口
        startPopupTransform.gameObject.SetActive(true);

        // 投掷次数提醒
        propsRemind = 6;

        // 关卡提升
        challengeRound++;
        moveToNextRound = false;

        // Shows the session's running total of thrown bottles hit.
        throwBottleCountText.text = throwBottleShootCount + string.Empty;

        throwBottleInfoPopupTransform.gameObject.SetActive(true);

        // 挑战等级 PK提高
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.ShotThrowBottleMode];
        // Coins per bottle hit come from the throw bottle entry in gameModeInfoArray.
        coinPerProp = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerText.text = "x" + coinPerProp;

        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // 弹窗标志
        popupOn = false;

        if (propPlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

            propPlayer = PlayerController.Create(pid, new Vector3(0.0f, -0.33f, 0.0f), false, Direction.Right, weapenId, null);

            singleProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        }

        // Shooting is re-enabled every round, because the end of a round and the death path both
        // turn it off.
        propPlayer.allowShoot = true;

        // 方向
        Direction direction = Direction.Down;
        float positionX;
        if (challengeRound % 2 == 0)
        {
            // Throw bottle mode puts the assistant 18 to 25 units away, farther than the swing and
            // apple modes.
            positionX = Random.Range(18.0f, 25.0f);
            direction = Direction.Left;
        }
        else
        {
            positionX = -Random.Range(18.0f, 25.0f);
            direction = Direction.Right;
        }

        // 角色信息
        EnemyAIConfig ai = new EnemyAIConfig(GameMode.ChallengeMode, 999);

        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);

        if (propAssistant != null)
        {
            Destroy(propAssistant.gameObject);
        }

        // 道具投掷
        propAssistant = PlayerController.Create(eid, new Vector3(positionX, -0.33f, 0f), true, direction, ai.gunId, ai);

        // 相机跟随
        CameraMove.Instance.player = propPlayer;
        CameraMove.Instance.opponent = propAssistant;
        propPlayer.Opponent = propAssistant;
        propAssistant.Opponent = propPlayer;

        // 道具。
        // Register the call back when the gun raise up.
        BottleOnBody bob = null;
        // bob is shared by the two delegates. The start delegate makes a bottle on the gun root,
        // and the out delegate throws it. Each throw needs the start delegate to run before the
        // out delegate, or the out delegate finds bob null or still pointing at the previous
        // bottle.
        propAssistant.throwWeapenStartDelegate = delegate ()
        {
            Transform gunTransform = propAssistant.frontArmController.gunRootTransform;
            GameObject bottleGo = Instantiate(bottlePrefab);
            bottleGo.transform.SetParent(gunTransform, false);
            bottleGo.transform.localPosition = new Vector3(0.0f, -0.45f, 0.0f);
            bob = bottleGo.GetComponent<BottleOnBody>();
            // Hitting the thrown bottle calls ThrowBottleShot, which adds coins but does not end
            // the round.
            bob.brokenCallback = ThrowBottleShot;
        };
        // Register the call back when the gun fire.
        propAssistant.throwWeapenOutDelegate = delegate ()
        {
            // A random knife-throw sound plays, chosen from four variants starting at knifethrow1,
            // and the assistant's throw animation is stopped.
            AudioManager.Instance.PlayRandomTone(ToneType.knifethrow1, 4);
            // bottle throw out
            propAssistant.StopThrowWeapen();

            // set transform data
            bob.transform.SetParent(null);

            // physical init
            bob.RigidBody2D.isKinematic = false;
            // The bottle is detached and made dynamic, and a small force is applied before its
            // launch velocity is set.
            bob.RigidBody2D.AddForceAtPosition(new Vector2(-1f, -1f), new Vector2(1f, 0f));
            // 计算力，deltaHeight越大，再加上，计算出来的合力就越大，抛出速度就越大。
            float distanceWithPlayer = Vector3.Distance(bob.transform.position, propPlayer.head.transform.position);
            // Launch speed is sqrt(distance × -gravity.y × 0.9), used for both axes, which gives a
            // 45° throw. At 20 units with gravity y of -9.81, sqrt(176.58) ≈ 13.3, so the velocity
            // is (±13.3, 13.3).
            float deltaHeight = Mathf.Sqrt(distanceWithPlayer * Physics2D.gravity.y * -0.9f);
            if (propAssistant.FaceDirection == Direction.Left)
            {
                // VelocityBase and the sign of the x velocity follow the assistant's facing, so
                // the bottle flies toward the player.
                bob.VelocityBase = Vector3.left;
                bob.RigidBody2D.velocity = new Vector2(-1 * deltaHeight, deltaHeight);
            }
            else
            {
                bob.VelocityBase = Vector3.right;
                bob.RigidBody2D.velocity = new Vector2(deltaHeight, deltaHeight);
            }
        };

        // 重载射击回调函数
        // load next
        if (challengeRound == 0)
        {
            // The player's delegate is set only in round 0 because the player persists; it
            // refreshes the single blood bar on each call.
            propPlayer.shootDelegate = delegate ()
            {
                singleBloodProgressBar.fillAmount = propPlayer.BloodCount / Utility.FullBlood;

                // Hits while firing is locked, whether before the start click or after the round
                // ended, only update the bar.
                if (!DataCenter.Instance.allowFire)
                {
                    return;
                }

                // Player dead
                if (propPlayer.BloodCount <= 0)
                {
                    // On death the throw coroutine is stopped so its victory Invoke never runs.
                    // The add-blood fail popup opens half a second later.
                    DataCenter.Instance.allowFire = false;
                    propPlayer.allowShoot = false;
                    // open the fail popup
                    popupOn = true;
                    StopCoroutine(currentCoroutine);
                    Invoke("ShootBottleCurrentRoundFailAddBlood", 0.5f);
                }
            };
        }

        // if not hit, load next challenge
        propAssistant.shootDelegate = delegate ()
        {
            // If the assistant shoots while play is live, the round fails. Stopping the coroutine
            // cancels the remaining throws and the victory.
            if (!DataCenter.Instance.allowFire)
            {
                return;
            }
            DataCenter.Instance.allowFire = false;
            // open the fail popup
            popupOn = true;
            moveToNextRound = false;
            StopCoroutine(currentCoroutine);
            Invoke("ShootBottleCurrentRoundFail", 2.0f);
        };

        // 等待射击允许。
        while (!DataCenter.Instance.allowFire)
        {
            // Waits for Update to unlock firing after the start click. Polling once per second
            // means the first throw can come up to a second after the click.
            yield return new WaitForSeconds(1.0f);
        }

        // 扔道具。
        while (propsRemind > 0 && !moveToNextRound)
        {
            // Six throws, one every throwPropsFrequence (2 s). They stop early if moveToNextRound
            // is set.
            propsRemind--;
            propAssistant.StartThrowWeapen();
            yield return new WaitForSeconds(throwPropsFrequence);
        }

        // After the last throw there is a 2-second grace for the bottle in flight, so an
        // uninterrupted round lasts about 6 × 2 + 2 = 14 s. Victory follows whatever the hit
        // count; only death or the assistant shooting fails the round.
        yield return new WaitForSeconds(2.0f);
        // 射击结束
        DataCenter.Instance.allowFire = false;
        // Play is locked and the player's shooting turned off before the victory popup opens half
        // a second later.
        popupOn = true;
        propPlayer.allowShoot = false;
        Invoke("ShootBottleCurrentRoundVictor", 0.5f);
    }
    #endregion

    #region 射击飞刀流程。
    /// <summary>
    /// Shot Knife mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator ShootKnifeModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 显示开始窗口
        startPopupTransform.gameObject.SetActive(true);

        // 投掷次数提醒
        propsRemind = 6;

        // 关卡提升
        challengeRound++;
        moveToNextRound = false;

        // Shows the session's running knife-hit total.
        shootKnifeCountText.text = shootKnifeShootCount + string.Empty;

        shootKnifeInfoPopupTransform.gameObject.SetActive(true);

        // 挑战等级 PK提高
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.ShotKnifeMode];
        // Coins per knife hit come from the knife entry in gameModeInfoArray.
        coinPerProp = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerText.text = "x" + coinPerProp;

        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // 弹窗标志
        popupOn = false;

        if (propPlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

            propPlayer = PlayerController.Create(pid, new Vector3(0.0f, -0.33f, 0.0f), false, Direction.Right, weapenId, null);

            singleProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        }

        // Shooting is re-enabled every round, as in throw bottle mode.
        propPlayer.allowShoot = true;

        // 方向
        Direction direction = Direction.Down;
        float positionX;
        if (challengeRound % 2 == 0)
        {
            // Knife mode puts the assistant farthest away, 25 to 30 units.
            positionX = Random.Range(25.0f, 30.0f);
            direction = Direction.Left;
        }
        else
        {
            positionX = -Random.Range(25.0f, 30.0f);
            direction = Direction.Right;
        }

        // 角色信息
        EnemyAIConfig ai = new EnemyAIConfig(GameMode.ChallengeMode, 999);

        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);

        if (propAssistant != null)
        {
            Destroy(propAssistant.gameObject);
        }

        // 道具投掷
        propAssistant = PlayerController.Create(eid, new Vector3(positionX, -0.33f, 0f), true, direction, ai.gunId, ai);

        // 相机跟随
        CameraMove.Instance.player = propPlayer;
        CameraMove.Instance.opponent = propAssistant;
        propPlayer.Opponent = propAssistant;
        propAssistant.Opponent = propPlayer;

        // 道具。
        // Register the call back when the gun raise up.
        Knife knife = null;
        // The knife is hung on the gun root at (0, -0.5), turned 180° about z and at unit scale.
        // Its hitCallback is KnifeShot, and the same shared-variable ordering as the bottle throw
        // applies.
        propAssistant.throwWeapenStartDelegate = delegate ()
        {
            Transform gunTransform = propAssistant.frontArmController.gunRootTransform;
            GameObject knifeGo = Instantiate(knifePrefab);
            knifeGo.transform.SetParent(gunTransform, false);
            knifeGo.transform.localPosition = new Vector3(0.0f, -0.5f, 0.0f);
            knifeGo.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
            knifeGo.transform.localScale = Vector3.one;
            knife = knifeGo.GetComponent<Knife>();
            knife.hitCallback = KnifeShot;
        };
        // Register the call back when the gun fire.
        propAssistant.throwWeapenOutDelegate = delegate ()
        {
            // knife throw out
            propAssistant.StopThrowWeapen();

            // set transform data
            knife.transform.SetParent(null);

            // physical init
            knife.RigidBody2D.isKinematic = false;
            knife.RigidBody2D.AddForceAtPosition(new Vector2(-1f, -1f), new Vector2(1f, 0f));
            // 计算力，deltaHeight越大，再加上，计算出来的合力就越大，抛出速度就越大。
            float distanceWithPlayer = Vector3.Distance(knife.transform.position, propPlayer.head.transform.position);
            // Same 45° launch rule as the bottle: at 25 units with gravity y of -9.81 the speed
            // per axis is sqrt(220.7) ≈ 14.9.
            float deltaHeight = Mathf.Sqrt(distanceWithPlayer * Physics2D.gravity.y * -0.9f);
            if (propAssistant.FaceDirection == Direction.Left)
            {
                // the velocity control direction of the knife
                knife.VelocityBase = Vector3.left;
                knife.RigidBody2D.velocity = new Vector2(-1 * deltaHeight, deltaHeight);
            }
            else
            {
                knife.VelocityBase = Vector3.right;
                knife.RigidBody2D.velocity = new Vector2(deltaHeight, deltaHeight);
            }

            // 飞出来的刀有的时候在人后面，不同的sprenderer需要修改sortinglayer来决定显示层数。
            knife.SpriteRenderer.sortingLayerName = "Default";
        };

        // 重载射击回调函数
        // load next
        if (challengeRound == 0)
        {
            // Player death handling matches throw bottle mode; only the popup method called
            // differs.
            propPlayer.shootDelegate = delegate ()
            {
                singleBloodProgressBar.fillAmount = propPlayer.BloodCount / Utility.FullBlood;

                if (!DataCenter.Instance.allowFire)
                {
                    return;
                }

                // Player dead
                if (propPlayer.BloodCount <= 0)
                {
                    DataCenter.Instance.allowFire = false;
                    propPlayer.allowShoot = false;
                    // open the fail popup
                    popupOn = true;
                    StopCoroutine(currentCoroutine);
                    Invoke("ShootKnifeCurrentRoundFailAddBlood", 0.5f);
                }
            };
        }

        // if not hit, load next challenge
        propAssistant.shootDelegate = delegate ()
        {
            // The assistant shooting while play is live fails the round and stops the throw
            // coroutine.
            if (!DataCenter.Instance.allowFire)
            {
                return;
            }
            DataCenter.Instance.allowFire = false;
            // open the fail popup
            popupOn = true;
            moveToNextRound = false;
            StopCoroutine(currentCoroutine);
            Invoke("ShootKnifeCurrentRoundFail", 2.0f);
        };

        // 等待射击允许。
        while (!DataCenter.Instance.allowFire)
        {
            yield return new WaitForSeconds(1.0f);
        }

        // 扔道具。
        while (propsRemind > 0 && !moveToNextRound)
        {
            // Six knife throws two seconds apart, then a 2-second grace, then victory unless a
            // fail path stopped the coroutine first.
            propsRemind--;
            propAssistant.StartThrowWeapen();
            yield return new WaitForSeconds(throwPropsFrequence);
        }

        yield return new WaitForSeconds(2.0f);
        // 射击结束
        DataCenter.Instance.allowFire = false;
        // Firing is locked and shooting turned off before the victory popup opens half a second
        // later.
        propPlayer.allowShoot = false;
        popupOn = true;
        Invoke("ShootKnifeCurrentRoundVictor", 0.5f);
    }
    #endregion

    #region 射击苹果流程。
    /// <summary>
    /// Shot apple mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator ShootAppleModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 显示开始窗口
        startPopupTransform.gameObject.SetActive(true);

        // 投掷次数提醒
        propsRemind = 6;

        // 关卡提升
        challengeRound++;
        moveToNextRound = false;

        // 射击苹果模式将射击错误清零，因为这种情况下射击错误是错误次数。
        shootAppleMissCount = 0;

        // Shows the session's running apple-hit total.
        shootAppleCountText.text = shootAppleShootCount + string.Empty;

        shootAppleInfoPopupTransform.gameObject.SetActive(true);

        // 挑战等级 PK提高
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.ShotAppleMode];
        // Coins per apple hit come from the apple entry in gameModeInfoArray.
        coinPerProp = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerText.text = "x" + coinPerProp;

        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // 弹窗标志
        popupOn = false;

        // All three miss markers are cleared at every round start, matching the reset of
        // shootAppleMissCount.
        for (int i = 0; i < 3; i++)
        {
            shootAppleMissRootTransform.GetChild(i).Find("Image").gameObject.SetActive(false);
        }

        if (propPlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

            propPlayer = PlayerController.Create(pid, new Vector3(0.0f, -0.33f, 0.0f), false, Direction.Right, weapenId, null);

            singleProfileImg.sprite = DataCenter.Instance.GameData.playerInfoArray[pid].profileSprite;
        }

        propPlayer.allowShoot = true;

        // 方向
        Direction direction = Direction.Down;
        float positionX;
        if (challengeRound % 2 == 0)
        {
            // The apple assistant stands 15 to 20 units away, on the side picked by round parity.
            positionX = Random.Range(15.0f, 20.0f);
            direction = Direction.Left;
        }
        else
        {
            positionX = -Random.Range(15.0f, 20.0f);
            direction = Direction.Right;
        }

        // 角色信息
        EnemyAIConfig ai = new EnemyAIConfig(GameMode.ChallengeMode, 999);

        int eid = Random.Range(0, DataCenter.Instance.GameData.playerInfoArray.Length);

        if (propAssistant != null)
        {
            Destroy(propAssistant.gameObject);
        }

        // 道具投掷
        propAssistant = PlayerController.Create(eid, new Vector3(positionX, -0.33f, 0f), true, direction, ai.gunId, ai);

        // 相机跟随
        CameraMove.Instance.player = propPlayer;
        CameraMove.Instance.opponent = propAssistant;
        propPlayer.Opponent = propAssistant;
        propAssistant.Opponent = propPlayer;

        // 道具。
        // Register the call back when the gun raise up.
        Apple apple = null;
        // Each apple gets a hit callback that pays coins and a ground-fall callback that counts a
        // miss. Three falls in one round fail it.
        propAssistant.throwWeapenStartDelegate = delegate ()
        {
            Transform gunTransform = propAssistant.frontArmController.gunRootTransform;
            GameObject appleGo = Instantiate(applePrefab);
            appleGo.transform.SetParent(gunTransform, false);
            appleGo.transform.localPosition = new Vector3(0.0f, -0.1f, 0.0f);
            appleGo.transform.localScale = Vector3.one;
            apple = appleGo.GetComponent<Apple>();
            apple.hitCallback = AppleShot;
            apple.fallOnGroundCallback = AppleFall;
        };
        // Register the call back when the gun fire.
        propAssistant.throwWeapenOutDelegate = delegate ()
        {
            // apple throw out
            propAssistant.StopThrowWeapen();

            // set transform data
            apple.transform.SetParent(null);
            // Scale is reset after detaching so the apple keeps unit size in world space.
            apple.transform.localScale = Vector3.one;

            // physical init
            apple.RigidBody2D.isKinematic = false;
            apple.RigidBody2D.AddForceAtPosition(new Vector2(-1f, -1f), new Vector2(1f, 0f));
            // 距离越远，抛出速度就越大。
            float distanceWithPlayer = Vector3.Distance(apple.transform.position, propPlayer.head.transform.position);
            if (propAssistant.FaceDirection == Direction.Left)
            {
                // Apples are lobbed high: horizontal speed is 0.2 × distance and vertical is 17 +
                // distance. At 15 units that gives (±3, 32).
                apple.RigidBody2D.velocity = new Vector2(-1 * distanceWithPlayer * 0.2f, 17.0f + distanceWithPlayer);
            }
            else
            {
                apple.RigidBody2D.velocity = new Vector2(distanceWithPlayer * 0.2f, 17.0f + distanceWithPlayer);
            }
        };

        // if not hit, load next challenge
        propAssistant.shootDelegate = delegate ()
        {
            // The assistant shooting while play is live fails the apple round as well.
            if (!DataCenter.Instance.allowFire)
            {
                return;
            }
            DataCenter.Instance.allowFire = false;
            // open the fail popup
            popupOn = true;
            moveToNextRound = false;
            StopCoroutine(currentCoroutine);
            Invoke("ShootAppleCurrentRoundFail", 2.0f);
        };

        // 等待射击允许。
        while (!DataCenter.Instance.allowFire)
        {
            yield return new WaitForSeconds(1.0f);
        }

        // 扔道具。
        while (propsRemind > 0 && !moveToNextRound)
        {
            propsRemind--;
            propAssistant.StartThrowWeapen();
            // Apples come every throwAppleFrequence (3 s), so six throws take about 18 s. No extra
            // grace follows, and the victory popup opens two seconds after the loop.
            yield return new WaitForSeconds(throwAppleFrequence);
        }

        // 射击结束
        DataCenter.Instance.allowFire = false;
        popupOn = true;
        Invoke("ShootAppleCurrentRoundVictor", 2.0f);

    }
    #endregion

    #region 射击飞鸟流程。
    /// <summary>
    /// Shot flying bird mode mode init.
    /// </summary>
    /// <returns>The mode init.</returns>
    public IEnumerator ShootBirdModeInit()
    {
        // don't allow fire
        DataCenter.Instance.allowFire = false;

        // 显示开始窗口
        startPopupTransform.gameObject.SetActive(true);

        // 关卡提升
        challengeRound++;
        // Cleared so the victory popup's next path can start a new round cleanly.
        moveToNextRound = false;

        // 射击鸟计数归0
        shootBirdShootCount = 0;

        // The bird popup reopens each round with that round's target and coin values.
        shootBirdInfoPopupTransform.gameObject.SetActive(true);

        // 挑战等级 PK提高
        shootBirdCountLimit = shootBirdLimitBase + challengeRound * shootBirdLimitIncrease;
        // The hit target grows by 10 per round from a base of 10: round 0 needs 10 birds and round
        // 2 needs 30.
        shootBirdCountLimitText.text = shootBirdCountLimit + string.Empty;
        GameModeValueInfo gmi = DataCenter.Instance.GameData.valueInfoWrapper.gameModeInfoArray[(int)GameMode.ShotBirdMode];
        // Coins per bird come from the bird entry in gameModeInfoArray.
        coinPerProp = gmi.coinCountBase + challengeRound * gmi.coinCountIncrease;
        coinPerText.text = "x" + coinPerProp;

        // 显示总的金币数
        coinSumText.text = coinSum + string.Empty;

        // Every round starts with shootBirdTimeLimit (60) seconds.
        shootBirdTimerRemind = shootBirdTimeLimit;
        shootBirdTimerText.text = Utility.GetFormatTime(shootBirdTimerRemind);

        // The hit counter display starts at zero each round.
        shootBirdCountText.text = shootBirdShootCount + string.Empty;

        // 弹窗标志
        popupOn = false;

        if (propPlayer == null)
        {
            // 角色信息
            int pid = DataCenter.Instance.CurrentProfile.Playerid;
            int weapenId = DataCenter.Instance.CurrentProfile.Weapenid;

            // Bird mode creates the player without setting a profile picture, since no blood bar
            // is shown in this mode.
            propPlayer = PlayerController.Create(pid, new Vector3(0f, -0.33f, 0f), false, Direction.Right, weapenId, null);
        }

        // 等待射击允许。
        while (!DataCenter.Instance.allowFire)
        {
            // The timer does not run until the start click unlocks firing.
            yield return new WaitForSeconds(1.0f);
        }

        // 开始计时。
        while (shootBirdTimerRemind > 0)
        {
            // Counts down one second per step. A Time bird adds to shootBirdTimerRemind in
            // BirdShoot, which makes this loop run longer.
            shootBirdTimerRemind--;
            shootBirdTimerText.text = Utility.GetFormatTime(shootBirdTimerRemind);
            yield return new WaitForSeconds(1.0f);
        }

        // 射击结束，检查是否达到目标数量。
        DataCenter.Instance.allowFire = false;
        popupOn = true;
        // The target is checked only when time runs out: with a limit of 20, 21 hits win and 19
        // fail. Either popup opens two seconds later.
        if (shootBirdShootCount >= shootBirdCountLimit)
        {
            Invoke("ShootBirdCurrentRoundVictor", 2.0f);
        }
        else
        {
            Invoke("ShootBirdCurrentRoundFail", 2.0f);
        }

        // The coroutine ends here; the next round is started by the result popup's delegates.
        yield return null;
    }
    #endregion

    // 转瓶子过关。
    void MoveToNextChallenge()
    {
        // Only sets the flag. The challenge and swing bottle coroutines notice it on their next
        // two-second poll and start a new round.
        moveToNextRound = true;
    }

    /// <summary>
    /// 在角色身上摆放瓶子。
    /// </summary>
    void PutBottleOnBody(PlayerController pc)
    {
        // 摆弄瓶子的动作，用动态添加节点的方法。
        pc.transform.Find("player/trunk/head/hat").gameObject.SetActive(false);

        // The hat is hidden so the head bottle can sit on the head. Each of the first five bottles
        // is parented to a new empty anchor under a body bone and follows that bone's animation.
        GameObject tipGo;
        Transform parentTransform;

        // headParent
        parentTransform = pc.transform.Find("player/trunk/head/head/head");
        // Head slot: the anchor is 0.2 above the head bone and the bottle 0.6 above the anchor.
        tipGo = new GameObject();
        tipGo.transform.SetParent(parentTransform);
        tipGo.transform.localPosition = new Vector3(0.0f, 0.2f, 0.0f);
        // headTrans
        bottleArray[0].gameObject.SetActive(true);
        bottleArray[0].transform.SetParent(tipGo.transform);
        bottleArray[0].transform.localPosition = new Vector3(0.0f, 0.6f, 0.0f);

        // FrontArm
        parentTransform = pc.transform.Find("player/trunk/front_arm/forearm/forearm/forearm");
        // Front forearm slot: the anchor is 0.6 down the bone and the bottle 0.7 to the side of
        // it.
        tipGo = new GameObject();
        tipGo.transform.SetParent(parentTransform);
        tipGo.transform.localPosition = new Vector3(0.0f, -0.6f, 0.0f);
        bottleArray[1].gameObject.SetActive(true);
        bottleArray[1].transform.SetParent(tipGo.transform);
        bottleArray[1].transform.localPosition = new Vector3(-0.7f, 0.0f, 0.0f);

        // BackArm
        parentTransform = pc.transform.Find("player/trunk/back_arm/forearm2/forearm2/forearm");
        // Back forearm slot, placed the same way as the front one.
        tipGo = new GameObject();
        tipGo.transform.SetParent(parentTransform);
        tipGo.transform.localPosition = new Vector3(0.0f, -0.6f, 0.0f);
        bottleArray[2].gameObject.SetActive(true);
        bottleArray[2].transform.SetParent(tipGo.transform);
        bottleArray[2].transform.localPosition = new Vector3(-0.7f, 0.0f, 0.0f);

        // backShoserTrans
        parentTransform = pc.transform.Find("player/trunk/front_thigh/shank/shose/shose/shose");
        // Shoe slot: the anchor is offset 0.33 along the shoe bone and the bottle 0.5 above it.
        tipGo = new GameObject();
        tipGo.transform.SetParent(parentTransform);
        tipGo.transform.localPosition = new Vector3(0.33f, 0.0f, 0.0f);
        bottleArray[3].gameObject.SetActive(true);
        bottleArray[3].transform.SetParent(tipGo.transform);
        bottleArray[3].transform.localPosition = new Vector3(0.0f, 0.5f, 0.0f);

        // FrontThigh BackThigh 
        parentTransform = pc.transform.Find("player/trunk/front_thigh/thigh/thigh");
        // Thigh slot: the anchor is 0.5 down the thigh and the bottle 0.6 to the side.
        tipGo = new GameObject();
        tipGo.transform.SetParent(parentTransform);
        tipGo.transform.localPosition = new Vector3(0.0f, -0.5f, 0.0f);
        // backThighTrans
        bottleArray[4].gameObject.SetActive(true);
        bottleArray[4].transform.SetParent(tipGo.transform);
        bottleArray[4].transform.localPosition = new Vector3(0.6f, 0.0f, 0.0f);

        // FloorA
        // floorTrans
        bottleArray[5].gameObject.SetActive(true);
        // The sixth bottle is not parented. It is placed in world space on the floor at y = -1.7,
        // 1.2 units in front of the assistant: at x = 17 facing left it lands at x = 15.8.
        if (pc.FaceDirection == Direction.Left)
        {
            bottleArray[5].transform.position = new Vector3(pc.transform.position.x - 1.2f, -1.7f, 0f);
        }
        else
        {
            bottleArray[5].transform.position = new Vector3(pc.transform.position.x + 1.2f, -1.7f, 0f);
        }
    }

    /// <summary>
    /// 转瓶子模式下，助手死亡。
    /// </summary>
    public void BottleAssistantShot()
    {
        // Drops every bottle that is still active. The null check on bottleArray makes the loop do
        // nothing in modes that never created the bottles.
        for (int i = 0; bottleArray != null && i < bottleArray.Length; i++)
        {
            if (bottleArray[i].gameObject.activeSelf)
            {
                bottleArray[i].FallOnGround();
            }
        }

        // The assistant's animation is stopped after its bottles fall.
        propAssistant.AnimationRunning = false;
    }

    /// <summary>
    /// 击中摆动瓶子1次。
    /// </summary>
    void SwingBottleShot()
    {
        // Each break raises the session total and uses up one of the six targets.
        swingBottleShootCount++;
        swingBottleCountText.text = swingBottleShootCount + string.Empty;
        propsRemind--;
        // Each bottle pays this round's coinPerProp; at 15 per bottle, a full set of six adds 90.
        coinSum += coinPerProp;
        coinSumText.text = coinSum + string.Empty;

        // 金币
        EffectManager.Instance.PlayEffect(
            EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

        // 条件检测
        if (propsRemind <= 0)
        {
            // After the sixth break, play is locked and the victory popup opens two seconds later.
            // The swing coroutine keeps polling meanwhile.
            DataCenter.Instance.allowFire = false;
            // open the victory popup deleagete
            popupOn = true;
            Invoke("SwingBottleCurrentRoundVictor", 2.0f);
        }

        // 弹窗显示
        FightTipsManager.Create(FightTipsType.BullsEye, coinPerProp);
    }

    /// <summary>
    /// 射击对方身上的1次瓶子。
    /// </summary>
    void ThrowBottleShot()
    {
        // Pays for the hit but never ends the round. The throw coroutine decides the result after
        // its last throw.
        throwBottleShootCount++;
        throwBottleCountText.text = throwBottleShootCount + string.Empty;
        coinSum += coinPerProp;
        coinSumText.text = coinSum + string.Empty;

        // 金币
        EffectManager.Instance.PlayEffect(
            EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

        // 弹窗显示
        FightTipsManager.Create(FightTipsType.BullsEye, coinPerProp);
    }

    /// <summary>
    /// Knifes the shot.
    /// </summary>
    void KnifeShot()
    {
        // Knife hits raise the session total, pay coinPerProp and add to shootPropSum, which feeds
        // the KnifeShooter achievement in ToHomeScene.
        shootKnifeShootCount++;
        shootKnifeCountText.text = shootKnifeShootCount + string.Empty;
        coinSum += coinPerProp;
        coinSumText.text = coinSum + string.Empty;

        // 金币
        EffectManager.Instance.PlayEffect(
            EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

        // 弹窗显示
        FightTipsManager.Create(FightTipsType.BullsEye, coinPerProp);

        // shot count
        shootPropSum++;
    }

    /// <summary>
    /// Apples the shot.
    /// </summary>
    void AppleShot()
    {
        // Apple hits work like knife hits, and their shootPropSum feeds the AppleShooter
        // achievement.
        shootAppleShootCount++;
        shootAppleCountText.text = shootAppleShootCount + string.Empty;
        coinSum += coinPerProp;
        coinSumText.text = coinSum + string.Empty;

        // 金币
        EffectManager.Instance.PlayEffect(
            EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

        // 弹窗显示
        FightTipsManager.Create(FightTipsType.BullsEye, coinPerProp);

        // shot count
        shootPropSum++;
    }

    /// <summary>
    /// Apples the fall.
    /// </summary>
    void AppleFall()
    {
        // The first miss lights marker 0 and the second lights markers 0 and 1. The third lights
        // marker 2, locks play, stops the apple coroutine so no victory follows, and opens the
        // fail popup two seconds later.
        shootAppleMissCount++;
        if (shootAppleMissCount < 3)
        {
            for (int i = 0; i < shootAppleMissCount; i++)
            {
                shootAppleMissRootTransform.GetChild(i).Find("Image").gameObject.SetActive(true);
            }
        }
        else
        {
            shootAppleMissRootTransform.GetChild(2).Find("Image").gameObject.SetActive(true);

            // fail
            DataCenter.Instance.allowFire = false;
            // 进入苹果死亡模式
            propPlayer.allowShoot = false;
            // open the fail popup
            popupOn = true;
            StopCoroutine(currentCoroutine);
            Invoke("ShootAppleCurrentRoundFail", 2.0f);
        }
    }

    /// <summary>
    /// The bird shoot.
    /// </summary>
    /// <param name="type">Type.</param>
    void BirdShoot(FlyingObjectType type)
    {
        // The four bird types count toward the round target and pay coinPerProp. The round result
        // is decided by ShootBirdModeInit when its timer ends.
        switch (type)
        {
            case FlyingObjectType.Bird1:
            case FlyingObjectType.Bird2:
            case FlyingObjectType.Bird3:
            case FlyingObjectType.Bird4:
                shootBirdShootCount++;
                shootBirdCountText.text = shootBirdShootCount + string.Empty;

                coinSum += coinPerProp;
                coinSumText.text = coinSum + string.Empty;

                // 金币
                EffectManager.Instance.PlayEffect(
                    EffectManager.EffectType.AddCoin, coinSumImageTransform.position, Quaternion.identity, null);

                // 条件检测放在ShootBirdModeInit的协程中处理。
                break;
            // Coin objects pay FlyCoinShotValue straight into coinSum without counting toward the
            // target.
            case FlyingObjectType.Coin:
                coinSum += DataCenter.Instance.GameData.valueInfoWrapper.FlyCoinShotValue;
                coinSumText.text = coinSum + string.Empty;
                break;
            // Time objects extend the round by FlyTimeShotValue seconds. The timer text shows the
            // new value on the coroutine's next tick.
            case FlyingObjectType.Time:
                shootBirdTimerRemind += DataCenter.Instance.GameData.valueInfoWrapper.FlyTimeShotValue;
                break;
        }

        // shot count
        shootPropSum++;
    }

    /// <summary>
    /// 发出飞鸟的翅膀扑棱声。
    /// </summary>
    /// <returns>The wing flap.</returns>
    IEnumerator BirdWingFlap()
    {
        while (true)
        {
            // Wing sounds pick randomly from four variants starting at wingflap1, with a random
            // gap of 0 to birdWingToneFrequence (1 s).
            AudioManager.Instance.PlayRandomTone(ToneType.wingflap1, 4);
            yield return new WaitForSeconds(Random.Range(0.0f, birdWingToneFrequence));
        }
    }

    /// <summary>
    /// Sings the bird.
    /// </summary>
    /// <returns>The bird.</returns>
    IEnumerator BirdSing()
    {
        while (true)
        {
            // Bird song repeats with a random gap of 0 to birdSingToneFrequence (0.8 s).
            AudioManager.Instance.PlayTone(ToneType.birdsing);
            yield return new WaitForSeconds(Random.Range(0.0f, birdSingToneFrequence));
        }
    }

    /// <summary>
    /// Load the Current Round Fail popup when shot apple challenge is failed.
    /// </summary>
    void ShootAppleCurrentRoundFail()
    {
        // The continue cost is coinSum divided by Utility.RoundGameFailCoinDivide, using integer
        // division, so any remainder is dropped.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootAppleModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when shot apple challenge is finished.
    /// </summary>
    void ShootAppleCurrentRoundVictor()
    {
        // The popup shows the session's coinSum. Quitting adds it to the profile, doubled when
        // DoubleCoin is set; the fail paths end through FailExit without adding it. Next starts
        // the following round with challengeRound raised by the coroutine.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootAppleModeInit());
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when shot knife challenge is failed.
    /// </summary>
    void ShootKnifeCurrentRoundFailAddBlood()
    {
        // Used when the player died in knife mode. Success restores full blood, stands the player
        // up and lowers challengeRound, so the restarted coroutine's increment replays the same
        // round: failing round 3 goes to 2, then back to 3.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // 恢复角色状态
            propPlayer.BloodCount = Utility.FullBlood;
            // The player object persists across rounds, so it has to be revived before the replay
            // starts.
            propPlayer.StandUp();
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootKnifeModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when shot knife challenge is failed.
    /// </summary>
    void ShootKnifeCurrentRoundFail()
    {
        // Used when the assistant shot in knife mode. The player did not die, so success only
        // replays the same round.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootKnifeModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when shot knife challenge is finished.
    /// </summary>
    void ShootKnifeCurrentRoundVictor()
    {
        // Knife victory: quitting credits coinSum to the profile and goes home; next starts the
        // following round.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootKnifeModeInit());
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when throw bottle challenge is failed.
    /// </summary>
    void ShootBottleCurrentRoundFailAddBlood()
    {
        // Used when the player died in throw bottle mode; it revives the player and replays the
        // same round, as the knife version does.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // 恢复角色状态
            propPlayer.BloodCount = Utility.FullBlood;
            propPlayer.StandUp();
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootBottleModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();

        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when throw bottle challenge is failed.
    /// </summary>
    void ShootBottleCurrentRoundFail()
    {
        // Used when the assistant shot in throw bottle mode; success replays the same round
        // without reviving.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootBottleModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when throw bottle challenge is finished.
    /// </summary>
    void ShootBottleCurrentRoundVictor()
    {
        // Throw bottle victory: quit credits coins and exits, next starts the following round.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootBottleModeInit());
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when swing bottle challenge is failed.
    /// </summary>
    void SwingBottleCurrentRoundFail()
    {
        // In swing bottle mode, continuing after a fail goes on to the next round instead of
        // replaying. Its coroutine was never stopped, so setting moveToNextRound is enough for it
        // to start a new round with challengeRound raised.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // jump to next level
            Invoke("MoveToNextChallenge", 1.0f);
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when swing bottle challenge is finished.
    /// </summary>
    void SwingBottleCurrentRoundVictor()
    {
        // Swing bottle victory also advances through MoveToNextChallenge, one second after the
        // next button is pressed.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // jump to next level
            Invoke("MoveToNextChallenge", 1.0f);
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when challenge is failed.
    /// </summary>
    void ChallengeCurrentRoundFailAddBlood()
    {
        // Challenge fail keeps the same enemy. Success revives the player where they stand and
        // opens firing again without restarting the round or its coroutine.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // 子弹标识
            challengePlayer.BloodCount = Utility.FullBlood;
            challengePlayer.StandUp();

            // Firing, both fighters' shooting and the player's dead flag are restored so play
            // resumes at once.
            DataCenter.Instance.allowFire = true;
            challengePlayer.allowShoot = true;
            challengeEnemy.allowShoot = true;
            challengePlayerDead = false;
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 子弹标识
            DataCenter.Instance.allowFire = true;
            // The fail path opens firing and shooting again before FailExit's two-second wait ends
            // in ToHomeScene.
            challengePlayer.allowShoot = true;
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when challenge is finished.
    /// </summary>
    void ChallengeCurrentRoundVictor()
    {
        // The ChallengeGameRound achievement is counted when the popup opens, before the player
        // chooses quit or next.
        DataCenter.Instance.AddAchievement(AchievementType.ChallengeGameRound, 1);

        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // jump to next level
            Invoke("MoveToNextChallenge", 2.0f);
        };
    }

    /// <summary>
    /// Load the Current Round Fail popup when challenge is failed.
    /// </summary>
    void ShootBirdCurrentRoundFail()
    {
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundFail);
        // Bird fail: success lowers challengeRound and restarts the bird coroutine, replaying the
        // same target and timer.
        CurrentRoundFailPopup com = popup.gameObject.GetComponent<CurrentRoundFailPopup>();
        // coin cost
        com.payCoinButton.CoinCost = coinSum / Utility.RoundGameFailCoinDivide;
        // 挑战继续
        com.successDelegate = delegate ()
        {
            // Current level increase, and does not change UI.
            challengeRound--;

            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootBirdModeInit());
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            FailExit();
        };
    }

    /// <summary>
    /// Load the Current Round Victory popup when challenge is finished.
    /// </summary>
    void ShootBirdCurrentRoundVictor()
    {
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CurrentRoundVictory);
        // Bird victory: quit credits coinSum, and next starts the following round with a target 10
        // birds higher.
        CurrentRoundVictoryPopup com = popup.gameObject.GetComponent<CurrentRoundVictoryPopup>();
        com.CoinCount = coinSum;
        // 挑战结束
        com.quitDelegate = delegate ()
        {
            // 更新当前金币总量
            DataCenter.Instance.CurrentProfile.CoinCount += DataCenter.Instance.DoubleCoin ? 2 * coinSum : coinSum;

            VictoryExit();
        };
        // 继续挑战
        com.nextDelegate = delegate ()
        {
            // re entry the specific mode
            currentCoroutine = StartCoroutine(ShootBirdModeInit());
        };
    }

    /// <summary>
    /// 生涯模式过关。
    /// </summary>
    void CareerModeVictor()
    {
        // Counts a CareerGameRound achievement, then passes the popup the coins gained since the
        // scene started, computed from the profile.
        DataCenter.Instance.AddAchievement(AchievementType.CareerGameRound, 1);

        // Next raises the profile's CareerRound and reloads the fight scene, whose Start builds a
        // new career fight with a harder EnemyAIConfig round.
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.CareerVictory);
        CareerVictoryPopup com = popup.gameObject.GetComponent<CareerVictoryPopup>();
        com.Init(DataCenter.Instance.CurrentProfile.CoinCount - startCoinCount);
        // 下一关
        com.nextRoundDelegate = () =>
        {
            // 生涯模式通过关卡数量。
            DataCenter.Instance.CurrentProfile.CareerRound++;

            // 进入战斗
            SceneLoader.Instance.LoadFightScene();
        };
        // 退出
        com.quitDelegate = () =>
        {
            VictoryExit();
        };
    }

    /// <summary>
    /// Fast and career fail popup. Success revives the player in place with full blood, opens
    /// firing and shooting for both fighters and clears playerDead and popupOn so the same fight
    /// continues. Fail goes home.
    /// </summary>
    void FastModeAndCareerModeFail()
    {
        PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.QuickAndCareerGameFail);
        QuickAndCareerGameFailPopup com = popup.gameObject.GetComponent<QuickAndCareerGameFailPopup>();

        // 挑战继续
        com.successDelegate = delegate ()
        {
            // StandUp follows the blood reset so the revived player rises before the fight
            // continues.
            propPlayer.BloodCount = Utility.FullBlood;
            propPlayer.StandUp();
            DataCenter.Instance.allowFire = true;
            propPlayer.allowShoot = true;
            propEnemy.allowShoot = true;
            playerDead = false;
            popupOn = false;
        };
        // 回首页
        com.failDelegate = delegate ()
        {
            // 子弹标识
            DataCenter.Instance.allowFire = true;
            // Firing and shooting are opened again before the two-second exit delay.
            propPlayer.allowShoot = true;
            // 道具实际使用统计
            FailExit();
        };
    }

    /// <summary>
    /// Marks the home scene to open with its victory display, then leaves after two seconds.
    /// </summary>
    void VictoryExit()
    {
        HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Victory;

        Invoke("ToHomeScene", 2.0f);
    }

    /// <summary>
    /// Marks the home scene to open with its fail display, then leaves after two seconds.
    /// </summary>
    void FailExit()
    {
        HomeSceneUIManager.EnterShowType = HomeSceneEnterShowType.Fail;

        Invoke("ToHomeScene", 2.0f);
    }

    /// <summary>
    /// Public entry point that leaves the fight scene. For knife, apple and bird modes it first
    /// tops up the matching achievement.
    /// </summary>
    public void ToHomeScene()
    {
        // change game counter
        int count = 0;
        // Adds only the gap between the stored achievement count and this session's shootPropSum.
        // Stored 40 with 55 shots adds 15; stored 60 adds nothing. Other modes skip the top-up.
        switch (DataCenter.CurentGameMode)
        {
            case GameMode.ShotAppleMode:
                count = DataCenter.Instance.GameData.achievementArray[(int)AchievementType.AppleShooter].count;
                if (count < shootPropSum)
                {
                    DataCenter.Instance.AddAchievement(AchievementType.AppleShooter, shootPropSum - count);
                }
                break;
            case GameMode.ShotKnifeMode:
                count = DataCenter.Instance.GameData.achievementArray[(int)AchievementType.KnifeShooter].count;
                if (count < shootPropSum)
                {
                    DataCenter.Instance.AddAchievement(AchievementType.KnifeShooter, shootPropSum - count);
                }
                break;
            case GameMode.ShotBirdMode:
                count = DataCenter.Instance.GameData.achievementArray[(int)AchievementType.BirdsKiller].count;
                if (count < shootPropSum)
                {
                    DataCenter.Instance.AddAchievement(AchievementType.BirdsKiller, shootPropSum - count);
                }
                break;
        }

        // The home scene's victory popup gets the coins gained during this scene, found from the
        // profile count minus startCoinCount.
        GameVictoryPopup.winCoinCount = DataCenter.Instance.CurrentProfile.CoinCount - startCoinCount;
        // The home scene load is requested first, and the fight music is stopped afterwards.
        SceneLoader.Instance.LoadHomeScene();

        AudioManager.Instance.StopMusic();
    }
}
