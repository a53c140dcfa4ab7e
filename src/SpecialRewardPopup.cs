/*
 * Builds a special offer popup. While ads are still enabled it shows pack 0 as coins plus
 * remove-ads plus double coins. Otherwise it shows pack 1 as coins plus up to one still-locked
 * reward character and one reward gun. The items and plus signs are activated and placed on one
 * row at y = 21, the chosen pack is passed to the purchase button, and a countdown tied to a claim
 * timer runs once per second until it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpecialRewardPopup : PopupBase
{
	/// <summary>
	/// The three-slot layout uses pos3, pos4 and pos5, with plus signs at pos_plus1 and pos_plus2.
	/// The two-slot layout uses pos1 and pos2. pos0 and pos_plus0 have no initializer, so they stay
	/// 0, the centre.
	/// </summary>
	private float posY = 21f;
	private float pos1 = -150f;
	private float pos2 = 150f;
	private float pos3 = -213f;
	private float pos4 = 0f;
	private float pos5 = 213f;
	private float pos_plus1 = -108f;
	private float pos_plus2 = 108f;
	private float pos0;
	private float pos_plus0;

	public Transform coinTransform;
	public Transform removeAdsTransform;
	public Transform doubleCoinTransform;
	public Transform unlockPlayerTransform;
	public Transform unlockGunTransform;
	public Transform plus1Transform;
	public Transform plus2Transform;
	public Text      timeLimitText;
	public ButtonIab iabButton;

	private int timeLeft;

	protected override void Start ()
	{
		base.Start ();
		
		SpecialRewardPack[] specialPackArray = DataCenter.Instance.GameData.specialRewardPackArray;

		if(!PluginManager.Instance.AdsDisable)
		{//去广告余额奖励
			coinTransform.gameObject.SetActive (true);
			coinTransform.Find ("name/Text").GetComponent<Text> ().text = specialPackArray [0].coinCost + string.Empty;
			coinTransform.localPosition = new Vector3(pos3, posY, 0f);

			plus1Transform.gameObject.SetActive (true);
			plus1Transform.localPosition = new Vector3(pos_plus1, posY, 0f);

			removeAdsTransform.gameObject.SetActive (true);
			removeAdsTransform.localPosition = new Vector3(pos4, posY, 0f);

			plus2Transform.gameObject.SetActive (true);
			plus2Transform.localPosition = new Vector3(pos_plus2, posY, 0f);

			doubleCoinTransform.gameObject.SetActive (true);
			doubleCoinTransform.localPosition = new Vector3(pos5, posY, 0f);

			iabButton.Init (specialPackArray [0]);

			ClaimTimer claimTimer = ClaimTimerHelper.Instance.GetClaimTimer (ClaimTimerType.SpecialReward1);
			timeLeft = claimTimer.GetTimeToClaim ();
			// An expired timer (0 or less) is claimed to start a new period, and the fresh
			// remaining time is read back.
			if (timeLeft <= 0) {
				claimTimer.Claim();
				timeLeft = claimTimer.GetTimeToClaim();
			}
			Invoke ("TimerTick", 0f);
		}
		else{
			int unlockPlayerId = -1;
			int unlockGunId = -1;
			// count starts at 1 for the coin reward. It rises by one for the first locked reward
			// character and by one for the first locked reward gun found, so it ends between 1 and
			// 3.
			int count = 1;

			PlayerInfo[] playerInfoArray=DataCenter.Instance.GameData.playerInfoArray;
			for (int i = 0; i < playerInfoArray.Length; i++)
			{
				if(!playerInfoArray[i].unlock && playerInfoArray[i].forReward)
				{
					// The character is recorded by its array position.
					unlockPlayerId = i;
					count++;
					break;
				}
			}

			GunInfo[] gunInfoArray= DataCenter.Instance.GameData.gunInfoArray;
			for(int j=0;j<gunInfoArray.Length;j++)
			{
				if(!gunInfoArray[j].unlock && gunInfoArray[j].forReward)
				{
					// The gun's id field is recorded here, and the display code below uses it as
					// an index into gunInfoArray. Reward gun ids are therefore expected to equal
					// their array positions.
					unlockGunId=gunInfoArray[j].id;
					count++;
					break;
				}
			}
			
			switch (count)
			{
			case 1://居中显示金币奖励
				coinTransform.gameObject.SetActive (true);
				coinTransform.Find ("name/Text").GetComponent<Text> ().text = specialPackArray [1].coinCost + string.Empty;
				coinTransform.localPosition = new Vector3(pos0, posY, 0f);
				break;
			case 2://左右两边显示金币奖励和解锁人物奖励
				coinTransform.gameObject.SetActive (true);
				coinTransform.Find ("name/Text").GetComponent<Text> ().text = specialPackArray [1].coinCost + string.Empty;
				coinTransform.localPosition = new Vector3(pos1, posY, 0f);

				plus1Transform.gameObject.SetActive (true);
				plus1Transform.localPosition = new Vector3(pos_plus0, posY, 0f);
				
				// With two items the character takes precedence, and the gun is shown only when no
				// character was found.
				if(unlockPlayerId>=0)
				{
					unlockPlayerTransform.gameObject.SetActive (true);
					unlockPlayerTransform.Find("name/Text").GetComponent<Text>().text=playerInfoArray[unlockPlayerId].name;
					unlockPlayerTransform.Find("bg/profile").GetComponent<Image>().sprite=playerInfoArray[unlockPlayerId].profileSprite;
					unlockPlayerTransform.localPosition=new Vector3(pos2, posY, 0f);
				}
				else{
					unlockGunTransform.gameObject.SetActive (true);
					unlockGunTransform.Find("name/Text").GetComponent<Text>().text=gunInfoArray[unlockGunId].gunName;
					unlockGunTransform.Find("bg/profile").GetComponent<Image>().sprite=gunInfoArray[unlockGunId].profileSprite;
					unlockGunTransform.localPosition=new Vector3(pos2, posY, 0f);
				}
				break;
			case 3://三个同时显示
				coinTransform.gameObject.SetActive (true);
				coinTransform.Find ("name/Text").GetComponent<Text> ().text = specialPackArray [1].coinCost + string.Empty;
				coinTransform.localPosition = new Vector3(pos3, posY, 0f);

				plus1Transform.gameObject.SetActive (true);
				plus1Transform.localPosition = new Vector3(pos_plus1, posY, 0f);

				unlockPlayerTransform.gameObject.SetActive (true);
				unlockPlayerTransform.Find("name/Text").GetComponent<Text>().text=playerInfoArray[unlockPlayerId].name;
				unlockPlayerTransform.Find("bg/profile").GetComponent<Image>().sprite=playerInfoArray[unlockPlayerId].profileSprite;
				unlockPlayerTransform.localPosition=new Vector3(pos4, posY, 0f);

				plus2Transform.gameObject.SetActive (true);
				plus2Transform.localPosition = new Vector3(pos_plus2, posY, 0f);

				unlockGunTransform.gameObject.SetActive (true);
				unlockGunTransform.Find("name/Text").GetComponent<Text>().text=gunInfoArray[unlockGunId].gunName;
				unlockGunTransform.Find("bg/profile").GetComponent<Image>().sprite=gunInfoArray[unlockGunId].profileSprite;
				unlockGunTransform.localPosition=new Vector3(pos5, posY, 0f);
				break;
			}
			
			// These are written onto the shared pack data before Init so the purchase carries the
			// chosen ids. A value of -1 means none was found.
			specialPackArray [1].playerId = unlockPlayerId;
			specialPackArray [1].gunId = unlockGunId;
			iabButton.Init (specialPackArray [1]);

			ClaimTimer claimTimer = ClaimTimerHelper.Instance.GetClaimTimer (ClaimTimerType.SpecialReward2);
			timeLeft = claimTimer.GetTimeToClaim ();
			if (timeLeft <= 0) {
				claimTimer.Claim();
				timeLeft = claimTimer.GetTimeToClaim();
			}
			Invoke ("TimerTick", 0f);
		}
	}

	private void TimerTick ()
	{
		// The count drops before it is shown. A timer read as 3 shows 2, then 1, then 0, and after
		// that no further tick is scheduled.
		int timeLeft = --this.timeLeft;
		if (timeLeft <= 0) {
			timeLimitText.text = Utility.GetFormatTime (0);
		}
		else {
			timeLimitText.text = Utility.GetFormatTime (timeLeft);
			Invoke ("TimerTick", 1f);
		}
	}
}
