/*
 * Shows a seven-day daily gift calendar and lets the player claim today's gift once the daily
 * claim timer is ready. Start refreshes the timer and takes its streak count modulo seven. It
 * marks the earlier days as claimed and moves a highlight frame onto the next day. Days 5 and 6
 * hand off to the big box popup, which grants their rewards; other days add coins directly.
 * MoveToNextDay then slides the frame one day on, records the claim and removes the popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DailyRewardPopup : PopupBase
{
	public Button claimButton;
	public Transform xuanZhongKuangTransform;
	public Transform[] daysTransformArray;
	int maxDailyGiftDay = 7;

	protected override void Start()
	{
		base.Start();
		goBackButton.gameObject.SetActive(false);

		ClaimTimer claimTimer = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.DailyGift);
		claimTimer.Refresh();
		// Example: a ContinuePeriods of 10 gives cp = 3. Days 0 to 3 show as claimed and day 4
		// gets the frame. When cp is 6, every day counts as claimed and no day gets the frame.
		int cp = claimTimer.ContinuePeriods;
		cp %= maxDailyGiftDay;
		var list = DataCenter.Instance.GameData.dailyGiftInfoArray;
		for (int i = 0; i < maxDailyGiftDay; i++) {
			DailyGiftInfo info = list[i];
			if (i <= cp) {
				daysTransformArray[i].Find("claimtxt").GetComponent<Text>().text = LTLocalization.GetText("52");
				daysTransformArray[i].Find("tickday").gameObject.SetActive(true);
				daysTransformArray[i].Find("count").gameObject.SetActive(false);
			} else if (i == cp + 1) {
				xuanZhongKuangTransform.localPosition = daysTransformArray[i].localPosition;
				daysTransformArray[i].Find("tickday").gameObject.SetActive(false);
				if (claimTimer.IsReady) {
					daysTransformArray[i].Find("claimtxt").GetComponent<Text>().text = LTLocalization.GetText("51");
				}
				if (info.type == GiftType.Coin) {
					daysTransformArray[i].Find("count").GetComponent<Text>().text = info.coinCount + string.Empty;
				} else {
					// Non-coin days show the coin count followed by two more localized strings
					// joined with a plus sign.
					daysTransformArray[i].Find("count").GetComponent<Text>().text = info.coinCount+ LTLocalization.GetText("36")+" +" + LTLocalization.GetText("53");
				}
			} else {
				// Later days take their label from localization keys 121 onward, one key per day
				// index.
				daysTransformArray[i].Find("claimtxt").GetComponent<Text>().text = LTLocalization.GetText((121 + i) + string.Empty);
				daysTransformArray[i].Find("tickday").gameObject.SetActive(false);
				if (info.type == GiftType.Coin) {
					daysTransformArray[i].Find("count").GetComponent<Text>().text = info.coinCount + string.Empty;
				} else {
					daysTransformArray[i].Find("count").GetComponent<Text>().text = info.coinCount+ LTLocalization.GetText("36")+" +" + LTLocalization.GetText("53");
				}
			}
		}
		if (!claimTimer.IsReady) {
			var image = claimButton.GetComponent<Image>();
			// Halving red, green and blue while keeping alpha greys the button out. Disabling it
			// stops taps.
			image.color = image.color * new Color(0.5f,0.5f,0.5f,1f);
			claimButton.enabled = false;
		} else {
			claimButton.onClick.AddListener(()=> {
				AudioManager.Instance.PlayTone(ToneType.ButtonClick);
				claimButton.enabled = false;
				xuanZhongKuangTransform.GetComponent<Animator>().Play("stop");
				// The streak is read at tap time, before Claim changes it. The claimed day is
				// (streak + 1) % 7, the same day the frame sits on.
				int tempDays = claimTimer.ContinuePeriods;
				int currentDays = (tempDays + 1) % maxDailyGiftDay;
				if (currentDays == 5 || currentDays == 6 ) {
					PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.DailyGiftBigbox);
					popup.gameObject.GetComponent<DailyRewardBigboxPopup>().Init(currentDays);
					// For the big box days, the frame only moves on once the big box popup closes.
					popup.closeCallbackDelegate = ()=> {
						MoveToNextDay(tempDays);
					};
				} else {
					DataCenter.Instance.CurrentProfile.CoinCount += list[currentDays].coinCount;		
					MoveToNextDay(tempDays);
				}
			});
		}
	}

	void MoveToNextDay(int currentDay) {
		ClaimTimer claimTimer = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.DailyGift);		
		// The frame moves to the day after the claimed one. Example: a streak of 3 claims day 4
		// and slides the frame to day 5. A streak of 6 claims day 0 and slides it to day 1.
		int nextDay = (currentDay + 2) % maxDailyGiftDay;
		// Raising the frame's sibling index draws it after the day tiles, so it stays on top while
		// it slides over them.
		xuanZhongKuangTransform.SetSiblingIndex(xuanZhongKuangTransform.GetSiblingIndex() + maxDailyGiftDay);
		xuanZhongKuangTransform.DOLocalMove(daysTransformArray[nextDay].localPosition,1f, false).OnComplete(()=> {
			var image = claimButton.GetComponent<Image>();
			image.color = image.color * new Color(0.5f,0.5f,0.5f,1f);
			Invoke("Remove",0.5f);
		});
		// Claim runs as soon as the one-second slide starts, not when it finishes.
		claimTimer.Claim();
	}

	void Remove() {
		Destroy(this.gameObject);
	}
}
