/*
 * Shows a reward box holding coins and, when any are still locked and marked as rewards, one
 * player and one gun, then grants them all when the claim button is tapped. Init must run first:
 * it picks the player and gun, counts the reward slots and lays them out in a row. Start hides the
 * back button, spins the background without end and wires the claim button. The button adds coins,
 * unlocks whatever Init picked, plays an effect on each shown item and destroys the popup one
 * second later. The reward fields carry the picks from Init to the button handler.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DailyRewardBigboxPopup : PopupBase
{
	public Transform bgTransform;
	public Transform coinTransform;
	public Transform unlockGunTransform;
	public Transform unlockPlayerTransform;

	public Transform plus1Transform;
	public Transform plus2Transform;

	public Button cliamButton;

	/// <summary>
	/// Horizontal slots in local units. Two slots put the coin at pos1 and the unlocked item at
	/// pos2. Three slots put the coin at pos3, the player at pos4 and the gun at pos5, with the
	/// plus signs at pos_plus1 and pos_plus2.
	/// </summary>
	float pos1 = -200f;
	float pos2 = 200f;
	float pos3 = -370f;

	/// <summary>
	/// Never assigned here, so every item in the row sits at y = 0.
	/// </summary>
	float posY;
	float pos0 = 0f;

	float pos_plus0 = 0f;
	float pos_plus1 = -200f;
	float pos_plus2 = 200f;
		
	float pos4 = 0f;
	float pos5 = 370f;

	int rewardCoinCount;
	int rewardPlayerId;
	int rewardGunId;

	protected override void Start()
	{
		base.Start();
		BgRotate();
		goBackButton.gameObject.SetActive(false);
		cliamButton.onClick.AddListener(()=> {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			// Disabling the button blocks a second tap, so the reward cannot be granted twice in
			// the second before the popup is removed.
			cliamButton.enabled = false;
			DataCenter.Instance.CurrentProfile.CoinCount += rewardCoinCount;
			EffectManager.Instance.PlayEffect(EffectManager.EffectType.AddCoin,coinTransform.position,Quaternion.identity);
			// Init leaves -1 here when no player was picked, so this unlock and its effect are
			// skipped.
			if (rewardPlayerId >= 0) {
				DataCenter.Instance.UnlockObject(UnlockObjectType.Player, rewardPlayerId);
				EffectManager.Instance.PlayEffect(EffectManager.EffectType.Claim,unlockPlayerTransform.position,Quaternion.identity);
			}
			if (rewardGunId >= 0) {
				DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, rewardGunId);
				EffectManager.Instance.PlayEffect(EffectManager.EffectType.Claim,unlockGunTransform.position,Quaternion.identity);
			}
			Invoke("Remove",1f);
		});
	}

	void Remove() {
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Turns the background one full circle around Z over 100 seconds. When each turn completes,
	/// the method calls itself again, so the spin goes on until the object is destroyed.
	/// </summary>
	void BgRotate() {
		bgTransform.DORotate(Vector3.forward * 360f, 100f,RotateMode.FastBeyond360).OnComplete(()=> {
			BgRotate();
		});
	}

	/// <summary>
	/// The days value indexes dailyGiftInfoArray and sets the coin amount. The -1 values mark "no
	/// player" and "no gun" for the layout below and for the claim handler.
	/// </summary>
	public void Init(int days) {
		rewardPlayerId = -1;
		rewardGunId = -1;

		// Coins always fill one slot. Each loop below adds one more slot if it finds a pick, so
		// count ends at 1, 2 or 3.
		int count = 1;
		var players = DataCenter.Instance.GameData.playerInfoArray;
		for (int i = 0; i < players.Length; i++) {
			// Only the first player in array order that is still locked and flagged for reward is
			// taken. Its array index is stored as its id.
			if (!players[i].unlock && players[i].forReward) {
				rewardPlayerId = i;
				count++;
				break;
			}
		}
		var guns = DataCenter.Instance.GameData.gunInfoArray;
		for (int i = 0; i < guns.Length; i++) {
			if (!guns[i].unlock && guns[i].forReward) {
				// For guns, the stored id comes from the gun's own id field, not from the loop
				// index.
				rewardGunId = guns[i].id;
				count++;
				break;
			}
		}
		switch (count) {
			case 1:
				{
					rewardCoinCount = DataCenter.Instance.GameData.dailyGiftInfoArray[days].coinCount;
					coinTransform.gameObject.SetActive(true);
					coinTransform.Find("name").GetComponent<Text>().text = rewardCoinCount + string.Empty;
					coinTransform.localPosition = new Vector3(pos0,posY,0f);
					unlockPlayerTransform.gameObject.SetActive(false);
					unlockGunTransform.gameObject.SetActive(false);
					plus1Transform.gameObject.SetActive(false);
					plus2Transform.gameObject.SetActive(false);
					break;
				}
			// With two slots, the coin goes left at -200, a plus sign at 0 and the single unlocked
			// item at 200. Whether that item is the player or the gun depends on which one was
			// found.
			case 2:
				{
					rewardCoinCount = DataCenter.Instance.GameData.dailyGiftInfoArray[days].coinCount;
					coinTransform.gameObject.SetActive(true);
					coinTransform.Find("name").GetComponent<Text>().text = rewardCoinCount + string.Empty;
					coinTransform.localPosition = new Vector3(pos1,posY,0f);
					plus1Transform.gameObject.SetActive(true);
					plus1Transform.localPosition = new Vector3(pos_plus0,posY,0f);
					plus2Transform.gameObject.SetActive(false);
					if (rewardPlayerId >= 0) {
						unlockPlayerTransform.gameObject.SetActive(true);
						unlockPlayerTransform.Find("name").GetComponent<Text>().text = players[rewardPlayerId].name;
						unlockPlayerTransform.Find("profile").GetComponent<Image>().sprite = players[rewardPlayerId].profileSprite;
						unlockPlayerTransform.localPosition = new Vector3(pos2,posY,0f);
						unlockGunTransform.gameObject.SetActive(false);
					} else {
						unlockGunTransform.gameObject.SetActive(true);
						unlockGunTransform.Find("name").GetComponent<Text>().text = guns[rewardGunId].gunName;
						unlockGunTransform.Find("profile").GetComponent<Image>().sprite = guns[rewardGunId].profileSprite;
						unlockGunTransform.localPosition = new Vector3(pos2,posY,0f);
						unlockPlayerTransform.gameObject.SetActive(false);
					}
					break;
				}
			// With three slots, the row reads coin, plus, player, plus, gun at -370, -200, 0, 200
			// and 370.
			case 3:
				{
					rewardCoinCount = DataCenter.Instance.GameData.dailyGiftInfoArray[days].coinCount;
					coinTransform.gameObject.SetActive(true);
					coinTransform.Find("name").GetComponent<Text>().text = rewardCoinCount + string.Empty;
					coinTransform.localPosition = new Vector3(pos3,posY,0f);
					plus1Transform.gameObject.SetActive(true);
					plus1Transform.localPosition = new Vector3(pos_plus1,posY,0f);
					unlockPlayerTransform.gameObject.SetActive(true);
					unlockPlayerTransform.Find("name").GetComponent<Text>().text = players[rewardPlayerId].name;
					unlockPlayerTransform.Find("profile").GetComponent<Image>().sprite = players[rewardPlayerId].profileSprite;
					unlockPlayerTransform.localPosition = new Vector3(pos4,posY,0f);
					plus2Transform.gameObject.SetActive(true);
					plus2Transform.localPosition = new Vector3(pos_plus2,posY,0f);
					unlockGunTransform.gameObject.SetActive(true);
					unlockGunTransform.Find("name").GetComponent<Text>().text = guns[rewardGunId].gunName;
					unlockGunTransform.Find("profile").GetComponent<Image>().sprite = guns[rewardGunId].profileSprite;
					unlockGunTransform.localPosition = new Vector3(pos5,posY,0f);
					break;
				}
		}
	}
}
