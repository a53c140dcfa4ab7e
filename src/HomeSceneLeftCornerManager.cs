/*
 * Decides which of three corner offers the home screen shows (daily gift, free chest or special
 * reward) and wires its button to open the matching popup. Refresh checks the daily gift timer
 * first, then the free chest timer. Only if neither is ready does it pick at random between a
 * counting-down free chest and the special reward. Each popup's close callback calls Refresh
 * again, so a new choice is made whenever one closes.
 */
using UnityEngine;
using UnityEngine.UI;

//游戏初始化场景左下角管理，左下角切换：每日奖励、免费宝箱、特殊礼物
public class HomeSceneLeftCornerManager : MonoBehaviour
{
    public Transform dailyGiftTransform;
    public Transform freeChestTransform;
    public Transform specialRewardTransform;

    public Animator boxAnimator;

    public Button dailyGiftButton;//每日奖励按钮
    public Text freeChestTimeText;//免费宝箱显示时间文本
    public Button freeChestButton;//免费宝箱按钮
    public Button specialRewardButton;//特殊礼物按钮

    /// <summary>
    /// Wait left before the free chest can be claimed. It is copied from the chest timer in Refresh
    /// and lowered by one on each TimerTick call.
    /// </summary>
    private int freeChestTimeLeft = 0;

    void Start()
    {
        boxAnimator.Play("left_corner");
        Refresh();
    }

    //1s定时计算更新
    void TimerTick()
    {
        // Decrements before comparing. With 3 left, the label shows 2, then 1, and the third call
        // reaches zero and attaches the click listener; a value already at or below zero ends on
        // the first call. Only the else branch schedules another call, so the chain stops by
        // itself.
        if (--freeChestTimeLeft <= 0)
        {
            freeChestTimeText.text = Utility.GetFormatTime(0);//倒计时完成，置00：00：00
            //倒计时结束，可以领取一次免费宝箱
            freeChestButton.onClick.RemoveAllListeners();
            freeChestButton.onClick.AddListener(OnFreeChestButtonClick);
        }
        else
        {
            freeChestTimeText.text = Utility.GetFormatTime(freeChestTimeLeft);
            Invoke("TimerTick", 1f);
        }
    }

    //进入场景随机显示：每日奖励、免费宝箱、特殊礼物
    void Refresh()
    {
        //判断每日礼物是否可以领取
        ClaimTimer dailyGiftClaimTimer = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.DailyGift);
        // The timer is refreshed before IsReady is read.
        dailyGiftClaimTimer.Refresh();
        if (dailyGiftClaimTimer.IsReady)
        {
            dailyGiftTransform.gameObject.SetActive(true);
            freeChestTransform.gameObject.SetActive(false);
            specialRewardTransform.gameObject.SetActive(false);

            dailyGiftButton.onClick.RemoveAllListeners();
            dailyGiftButton.onClick.AddListener(OnDailyGiftButtonClick);
            return;
        }

        //判断免费宝箱是否可以领取
        ClaimTimer freeChestClaimTimer = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.FreeChest);
        freeChestClaimTimer.Refresh();
        if (freeChestClaimTimer.IsReady)
        {
            dailyGiftTransform.gameObject.SetActive(false);
            freeChestTransform.gameObject.SetActive(true);
            specialRewardTransform.gameObject.SetActive(false);

            freeChestTimeText.text = "00:00:00";

            freeChestButton.onClick.RemoveAllListeners();
            freeChestButton.onClick.AddListener(OnFreeChestButtonClick);
            return;
        }
        //都不符合，随机显示
        int n = Random.Range(0, 100);
        if (n > 50)//免费宝箱，50%的概率
        {
            //显示免费礼包按钮

            dailyGiftTransform.gameObject.SetActive(false);
            freeChestTransform.gameObject.SetActive(true);
            specialRewardTransform.gameObject.SetActive(false);

            freeChestTimeLeft = freeChestClaimTimer.GetTimeToClaim();
            // While counting down, the chest button has no listener; TimerTick attaches one when
            // the count reaches zero.
            freeChestButton.onClick.RemoveAllListeners();
            // The first tick is scheduled with no delay, so the count drops by one and the label
            // is written before the one-second chain starts.
            Invoke("TimerTick", 0f);
        }
        else
        {
            dailyGiftTransform.gameObject.SetActive(false);
            freeChestTransform.gameObject.SetActive(false);
            specialRewardTransform.gameObject.SetActive(true);

            specialRewardButton.onClick.RemoveAllListeners();
            specialRewardButton.onClick.AddListener(OnSpecialRewardButtonClick);
        }
    }

    //免费宝箱按钮被点击
    void OnFreeChestButtonClick()
    {
        HomeSceneUIManager.Instance.OnPopupShow();
        PopupBase p = PopupFactory.PopupCreatePopup(PopupType.FreeChest);
        p.closeCallbackDelegate = delegate
        {
            // OnDestroy of the UI manager clears Instance, so this check skips the re-show and
            // Refresh if the popup closes after the home screen is gone.
            if (HomeSceneUIManager.Instance != null)
            {
                HomeSceneUIManager.Instance.OnPopupClose();
                Refresh();//关闭弹窗，重新刷新一个
            }
        };
    }

    //特殊礼物被点击
    void OnSpecialRewardButtonClick()
    {
        HomeSceneUIManager.Instance.OnPopupShow();
        PopupBase p = PopupFactory.PopupCreatePopup(PopupType.SpecialReward);
        p.closeCallbackDelegate = delegate
        {
            if (HomeSceneUIManager.Instance != null)
            {
                HomeSceneUIManager.Instance.OnPopupClose();
                Refresh();//关闭弹窗，重新刷新一个
            }
        };
    }

    //每日奖励被点击
    void OnDailyGiftButtonClick()
    {
        HomeSceneUIManager.Instance.OnPopupShow();
        PopupBase p = PopupFactory.PopupCreatePopup(PopupType.DailyGift);
        p.closeCallbackDelegate = delegate
        {
            if (HomeSceneUIManager.Instance != null)
            {
                HomeSceneUIManager.Instance.OnPopupClose();
                Refresh();//关闭弹窗，重新刷新一个
            }
        };
    }
}
