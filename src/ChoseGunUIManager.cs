/*
 * Drives the gun selection screen. A scroll helper supplies the gun index, and ShowGunPower paints
 * that gun's stat bars and name, picks the choose or unlock buttons that apply, lays them out and
 * tells PlayerRoleController to switch guns. Start moves the scroller to the saved weapon and
 * wires the choose toggle and coin purchase. OnEnable and OnDisable add and remove the handlers
 * for index changes and purchase results, so redraws happen only while the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ChoseGunUIManager : MonoBehaviour {
    public static ChoseGunUIManager Instance;

    /// <summary>
    /// 伤害进度条
    /// </summary>
    public Image damageProgressBar;

    /// <summary>
    /// 回弹进度条
    /// </summary>
    public Image recoilProgressBar;

    /// <summary>
    /// 重量进度条
    /// </summary>
    public Image weightProgressBar;

    /// <summary>
    /// 可装弹量进度条
    /// </summary>
    public Image capabilityProgressBar;

    /// <summary>
    /// 射速滚动条
    /// </summary>
    public Image fireRateProgressBar;

    /// <summary>
    /// 枪结点名字
    /// </summary>
    public Text gunNameText;

    /// <summary>
    /// 枪的滚动条辅助
    /// </summary>
    public GunScrollRectHelper scrollRectHelper;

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

    /// <summary>
    /// 下面有技能弹框的购买选项
    /// </summary>
    public GameObject noticeReward;

    [HideInInspector]
    public Action<int> choseGunDelegate;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// These are the x positions for the buttons. One button sits at pos0, two sit at -144 and 144,
    /// and three sit at -200, pos4 and 200. pos0 and pos4 keep their default of 0.
    /// </summary>
    float pos0, pos1 = -144, pos2 = 144;
    float pos3 = -200, pos4, pos5 = 200;

    List<Transform> buttonTransformList;

	// Use this for initialization
	void Start ()
    {
        // The list must exist before ShowGunPower runs below, because that method clears and
        // refills it.
        buttonTransformList = new List<Transform>();

        scrollRectHelper.SetStartPosition(DataCenter.Instance.CurrentProfile.Weapenid);
        ShowGunPower();

        buttonChose.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);

            // The button toggles. The first press locks scrolling and saves the current index as
            // Weapenid, and the next press only unlocks scrolling.
            choseStatus = !choseStatus;

            if (choseStatus)
            {
                scrollRectHelper.ScrollDisable = true;
                buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("5");

                int index = scrollRectHelper.CurrentIndex;
                scrollRectHelper.OnItemChose();
                DataCenter.Instance.CurrentProfile.Weapenid = index;
            }
            else
            {
                scrollRectHelper.ScrollDisable = false;
                buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("118");
            }
        });

        buttonCoin.successDelegate = delegate
        {
            // After a coin purchase succeeds, the gun is marked unlocked on its GunInfo and
            // through DataCenter, then redrawn so the choose button replaces the purchase buttons.
            int index = scrollRectHelper.CurrentIndex;

            DataCenter.Instance.GameData.gunInfoArray[index].unlock = true;
            DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, index);
            ShowGunPower();
        };
	}

    void OnEnable()
    {
        scrollRectHelper.indexChangeDelegate += ShowGunPower;
        PluginManager.Instance.purchaseEndDelegate += OnIabEnd;
    }
    void OnDisable()
    {
        scrollRectHelper.indexChangeDelegate -= ShowGunPower;
        PluginManager.Instance.purchaseEndDelegate -= OnIabEnd;
    }

    void ShowGunPower()
    {
        int index = scrollRectHelper.CurrentIndex;
        // An index outside gunInfoArray leaves the current display as it is.
        if (index < 0 || index >= DataCenter.Instance.GameData.gunInfoArray.Length)
        {
            return;
        }

        GunInfo gun = DataCenter.Instance.GameData.gunInfoArray[index];

        // Each bar is scaled against a fixed maximum: damage, recoil and weight out of 10, and
        // capacity out of 40.
        damageProgressBar.fillAmount = gun.damage / 10f;
        recoilProgressBar.fillAmount = gun.recoil / 10f;
        weightProgressBar.fillAmount = gun.weight / 10f;
        capabilityProgressBar.fillAmount = gun.capacity / 40f;
        // Fire rate is inverted, so a smaller value fills more of the bar; fireRate 0.5 gives (2 -
        // 0.5) / 2 = 0.75.
        fireRateProgressBar.fillAmount = (2f - gun.fireRate) / 2f;

        gunNameText.text = gun.gunName;

        buttonTransformList.Clear();
        // Every option starts hidden, and only those added to buttonTransformList below are shown
        // again.
        buttonIab.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonCoin.Init();
        buttonChose.gameObject.SetActive(false);
        noticeReward.SetActive(false);

        // A locked gun that is not reward-only unlocks by itself once AdsWatched reaches
        // unlockAdsAmout. For example, 3 ads watched against a requirement of 3 unlocks it here.
        if (!gun.unlock && !gun.forReward && DataCenter.Instance.CurrentProfile.AdsWatched >= gun.unlockAdsAmout)
        {
            gun.unlock = true;
            DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, gun.id);
        }

        if (gun.unlock)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            if (gun.coinCost > 0)
            {
                buttonCoin.CoinCost = gun.coinCost;
                buttonTransformList.Add(buttonCoin.transform);
            }

            if (gun.iabProduct != IabProduct.NONE)
            {
                buttonIab.Init(gun);
                buttonTransformList.Add(buttonIab.transform);
            }

            if (gun.unlockAdsAmout > 0)
            {
                buttonAds.adsNeedCount = gun.unlockAdsAmout;
                buttonTransformList.Add(buttonAds.transform);
                // The handler is assigned with = rather than added, so it replaces the earlier one
                // and always redraws the current gun.
                buttonAds.successDelegate = delegate
                {
                    ShowGunPower();
                };
            }

            if (gun.forReward)
            {
                buttonTransformList.Add(noticeReward.transform);
            }
        }

        int count = buttonTransformList.Count;

        // Each shown button keeps its y and z values and only takes the x slot for the number of
        // buttons shown.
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

        StartCoroutine(PlayerRoleController.Instance.OnGunChange(index));
    }

    /// <summary>
    /// True while a gun is chosen and scrolling is locked; each press of buttonChose flips it.
    /// </summary>
    bool choseStatus;

    void OnIabEnd(bool result, PurchaseObject po)
    {
        // Redraws whatever the result, so the buttons match the gun's unlock state after any
        // purchase.
        ShowGunPower();
    }
}
