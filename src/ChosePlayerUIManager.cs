/*
 * Drives the character selection screen. A scroll helper supplies the index, and ShowPlayerInfo
 * shows that character's name and description, picks the choose or unlock buttons that apply, lays
 * them out and calls PlayerRoleController.OnPlayerChange. Start moves the scroller to the saved
 * Playerid and wires the choose toggle and coin purchase. OnEnable and OnDisable pair the
 * subscriptions to index changes and purchase results, so redraws happen only while the screen is
 * active. A static Instance lives from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChosePlayerUIManager : MonoBehaviour {
    public static ChosePlayerUIManager Instance;
    /// <summary>
    /// 角色滚动条
    /// </summary>
    public PlayerScrollRectHelper scrollRectHelper;

    /// <summary>
    /// IAB购买按钮
    /// </summary>
    public ButtonIab buttonIab;

    /// <summary>
    /// 广告观看按钮
    /// </summary>
    public ButtonAdsProgress buttonAds;

    /// <summary>
    /// 钱币按钮
    /// </summary>
    public ButtonCoin buttonCoin;

    /// <summary>
    /// 选择按钮
    /// </summary>
    public Button buttonChose;

    public Text playerNameText;
    public Text playerDescriptionText;

    /// <summary>
    /// 下面有技能弹框的购买选项
    /// </summary>
    public GameObject noticeReward;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// These are the button x positions. One button sits at 0, two sit at -144 and 144, and three
    /// sit at -200, 0 and 200. pos0 and pos4 keep their default of 0.
    /// </summary>
    float pos0, pos1 = -144, pos2 = 144;
    float pos3 = -200, pos4, pos5 = 200;
    /// <summary>
    /// True while a character is chosen and scrolling is locked.
    /// </summary>
    bool choseStatus;
    List<Transform> buttonTransformList;

    void Start ()
    {
        // The list must exist before any ShowPlayerInfo call, because that method clears and
        // refills it.
        buttonTransformList = new List<Transform>();

        scrollRectHelper.SetStartPosition(DataCenter.Instance.CurrentProfile.Playerid);

        buttonChose.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);

            // The first press locks scrolling and stores the index as Playerid, and the next press
            // only unlocks scrolling again.
            choseStatus = !choseStatus;

            if (choseStatus)
            {
                scrollRectHelper.ScrollDisable = true;
                buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("5");

                int index = scrollRectHelper.CurrentIndex;
                scrollRectHelper.OnItemChose();
                DataCenter.Instance.CurrentProfile.Playerid = index;
            }
            else
            {
                scrollRectHelper.ScrollDisable = false;
                buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("118");
            }
        });

        // After a coin purchase, the character is marked unlocked in the data, through DataCenter
        // and on the scroller's item before the redraw.
        buttonCoin.successDelegate = delegate
        {
            int index = scrollRectHelper.CurrentIndex;

            DataCenter.Instance.GameData.playerInfoArray[index].unlock = true;
            DataCenter.Instance.UnlockObject(UnlockObjectType.Player, index);
            scrollRectHelper.UnlockItem(index);
            ShowPlayerInfo();
        };
    }

    void OnEnable()
    {
        scrollRectHelper.indexChangeDelegate += ShowPlayerInfo;
        PluginManager.Instance.purchaseEndDelegate += OnIabEnd;
    }
    void OnDisable()
    {
        scrollRectHelper.indexChangeDelegate -= ShowPlayerInfo;
        PluginManager.Instance.purchaseEndDelegate -= OnIabEnd;
    }


    void ShowPlayerInfo()
    {
        int index = scrollRectHelper.CurrentIndex;

        // An index outside playerInfoArray leaves the current display untouched.
        if (index < 0 || index >= DataCenter.Instance.GameData.playerInfoArray.Length)
        {
            return;
        }

        PlayerInfo player = DataCenter.Instance.GameData.playerInfoArray[index];

        playerNameText.text = player.name;
        playerDescriptionText.text = player.destription;

        // All options are hidden and the coin button is reset before the ones that apply are
        // collected.
        buttonTransformList.Clear();
        buttonIab.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonCoin.Init();
        buttonChose.gameObject.SetActive(false);
        noticeReward.SetActive(false);

        // A locked character that is not reward-only unlocks itself once AdsWatched reaches
        // unlockAdsAmout. With a requirement of 5 and 5 ads watched, it unlocks here and the
        // choose button shows.
        if (!player.unlock && !player.forReward && DataCenter.Instance.CurrentProfile.AdsWatched >= player.unlockAdsAmout)
        {
            player.unlock = true;
            DataCenter.Instance.UnlockObject(UnlockObjectType.Player, player.id);
        }

        if (player.unlock)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            if (player.coinCost > 0)
            {
                buttonCoin.CoinCost = player.coinCost;
                buttonTransformList.Add(buttonCoin.transform);
            }

            if (player.iabProduct != IabProduct.NONE)
            {
                buttonIab.Init(player);
                buttonTransformList.Add(buttonIab.transform);
            }

            if (player.unlockAdsAmout > 0)
            {
                buttonAds.adsNeedCount = player.unlockAdsAmout;
                buttonTransformList.Add(buttonAds.transform);
                // The success handler is replaced each time, so it redraws whichever character is
                // current.
                buttonAds.successDelegate = delegate
                {
                    ShowPlayerInfo();
                };
            }

            if (player.forReward)
            {
                buttonTransformList.Add(noticeReward.transform);
            }
        }

        int count = buttonTransformList.Count;

        // The slot fields set only x, while y and z stay as they were. A single entry is centered.
        if (count == 1)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos0, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);

        }
        else if (count == 2)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);

            buttonTransformList[0].localPosition = new Vector3(pos1, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos2, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);

        }
        else if (count == 3)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[2].gameObject.SetActive(true);

            buttonTransformList[0].localPosition = new Vector3(pos3, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos4, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);
            buttonTransformList[2].localPosition = new Vector3(pos5, buttonTransformList[2].localPosition.y, buttonTransformList[2].localPosition.z);
        }

        PlayerRoleController.Instance.OnPlayerChange(index);
    }

    /// <summary>
    /// The end of any purchase, whether it succeeded or not, redraws the current character.
    /// </summary>
    void OnIabEnd(bool result, PurchaseObject po)
    {
        ShowPlayerInfo();
    }
}
