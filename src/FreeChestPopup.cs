/*
 * Runs a free chest roulette. Coin prizes plus up to five locked reward players and five locked
 * reward guns are shuffled into one row and scrolled past for eight seconds. Start builds the
 * prize list and one item per prize at fixed spacing, then moves the container with an easing
 * tween. While the tween runs, Update recycles items that have scrolled off the left to the end of
 * the row, so the row looks endless. When the tween ends, the prize index comes from the number of
 * spacings moved. The claim button grants that prize, uses up the free chest timer and removes the
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class FreeChestPopup : PopupBase
{
	/// <summary>
	/// Caps on how many locked players and guns may join the roulette, plus the local x spacing
	/// between items.
	/// </summary>
	public static int MaxPlayerCount = 5;
	public static int MaxGunCount = 5;
	public static int ItemSpacing = 500;

	public Button claimButton;
	public RectTransform containerRT;
	public GameObject roulettePrefab;
	public GameObject playerItemPrefab;
	public Transform xuanzhongkuangTransform;

	List<FreeChestItem> freeChestList;
	List<Transform> freeChestTransformList;

	float minShift;
	float moveDistance;
	/// <summary>
	/// Set when the tween ends. After that, Update stops wrapping items, so the final layout stays
	/// still.
	/// </summary>
	bool stopRunning;
	float spacingInWorldSpace;

	protected override void Start()
	{
		base.Start();
		claimButton.gameObject.SetActive(false);
		goBackButton.gameObject.SetActive(false);

		xuanzhongkuangTransform.GetComponent<Animator>().Play("stop");

		var array = DataCenter.Instance.GameData.freeChestItemArray;
		var players = DataCenter.Instance.GameData.playerInfoArray;
		var guns = DataCenter.Instance.GameData.gunInfoArray;

		int playerCountTodo = MaxPlayerCount;
		int gunCountTodo = MaxGunCount;

		freeChestList = new List<FreeChestItem>();
		freeChestTransformList = new List<Transform>();

		for (int i = 0; i < array.Length; i++) {
			// Coin prizes are labelled with their coin count. They come from the shared data
			// array, so this tag is written onto those array entries.
			array[i].tag = array[i].coinCount + string.Empty;
			freeChestList.Add(array[i]);
		}
		for (int i = 0; i < players.Length && playerCountTodo > 0; i++) {
			if (!players[i].unlock && players[i].forReward) {
				var fci = new FreeChestItem();
				fci.type = GiftType.Player;
				fci.id = i;
				fci.profile = players[i].profileSprite;
				fci.tag = players[i].name;
				playerCountTodo--;
				freeChestList.Add(fci);
			}
		}
		for (int i = 0; i < guns.Length && gunCountTodo > 0; i++) {
			if (!guns[i].unlock && guns[i].forReward) {
				var fci = new FreeChestItem();
				fci.type = GiftType.Gun;
				fci.id = guns[i].id;
				fci.profile = guns[i].profileSprite;
				fci.tag = guns[i].gunName;
				gunCountTodo--;
				freeChestList.Add(fci);
			}
		}

		// Shuffling happens before layout, so list order and on-screen order are the same. Index i
		// in freeChestList matches index i in freeChestTransformList.
		Utility.ShuffleList(freeChestList);

		// Width covers the distance from the first item's centre to the last. Example: 12 prizes
		// give 11 × 500 = 5500.
		containerRT.sizeDelta = new Vector2((freeChestList.Count-1) * ItemSpacing, containerRT.sizeDelta.y);
		for (int i = 0; i < freeChestList.Count ; i++) {
			FreeChestItem fci = freeChestList[i];
			if (fci.type == GiftType.Player) {
				GameObject playerItem = Instantiate(playerItemPrefab) as GameObject;
				playerItem.transform.SetParent(containerRT);
				playerItem.transform.localScale = Vector3.one;
				playerItem.transform.localPosition = new Vector3(i * ItemSpacing,0f,0f);
				playerItem.transform.Find("mask/profile").GetComponent<Image>().sprite = fci.profile;
				var tagObject = playerItem.transform.Find("tag").gameObject;
				tagObject.SetActive(true);
				tagObject.GetComponent<Text>().text = fci.tag;
				freeChestTransformList.Add(playerItem.transform);
			} else {
				GameObject roulette = Instantiate(roulettePrefab) as GameObject;
				roulette.transform.SetParent(containerRT);
				roulette.transform.localScale = Vector3.one;
				roulette.transform.localPosition = new Vector3(i * ItemSpacing,0f,0f);
				Image img = roulette.transform.Find("img").GetComponent<Image>();
				img.sprite = fci.profile;
				img.SetNativeSize();
				roulette.transform.Find("tag").GetComponent<Text>().text = fci.tag;
				if (fci.type == GiftType.Gun) {
					// Gun images are shown at double size on top of their native size. Players use
					// their own prefab with a masked portrait instead.
					img.transform.localScale *= 2f;
				}
				freeChestTransformList.Add(roulette.transform);
			}
		}

		// Measured from the first two items, so the list needs at least two prizes.
		spacingInWorldSpace = Mathf.Abs(freeChestTransformList[0].position.x - freeChestTransformList[1].position.x);

		// The tween covers between 150 and 159 item spacings, because the upper bound of an
		// integer Random.Range is excluded.
		int tempItemCount = UnityEngine.Random.Range(150,160);
		moveDistance = tempItemCount * spacingInWorldSpace;
		// An item is recycled once its centre is five spacings left of where the first item began.
		minShift = freeChestTransformList[0].position.x - spacingInWorldSpace * 5;
		containerRT.transform.DOMoveX(-moveDistance,8f,false).SetEase(Ease.InOutQuint).OnComplete(()=> {
			stopRunning = true;
			// Wrapping keeps the items in a repeating cycle, so moving k spacings lands on the
			// item k % count. Example: 155 spacings over 12 prizes picks index 155 % 12 = 11.
			int centerIndex = tempItemCount % freeChestList.Count;
			FreeChestItem fci = freeChestList[centerIndex];

			claimButton.gameObject.SetActive(true);
			xuanzhongkuangTransform.GetComponent<Animator>().Play("default");

			claimButton.onClick.AddListener(()=> {
				AudioManager.Instance.PlayTone(ToneType.ButtonClick);
				// Removing the listeners first makes later taps do nothing, so the prize is
				// granted once.
				claimButton.onClick.RemoveAllListeners();
				switch (fci.type) {
				case GiftType.Coin:
					{
				        DataCenter.Instance.CurrentProfile.CoinCount += fci.coinCount;
						break;
					}
				case GiftType.Player:
					{
						DataCenter.Instance.UnlockObject(UnlockObjectType.Player, fci.id);
						EffectManager.Instance.PlayEffect(EffectManager.EffectType.Claim,freeChestTransformList[centerIndex].position,Quaternion.identity);
						break;
					}
				case GiftType.Gun:
					{
						DataCenter.Instance.UnlockObject(UnlockObjectType.Gun, fci.id);
						EffectManager.Instance.PlayEffect(EffectManager.EffectType.Claim,freeChestTransformList[centerIndex].position,Quaternion.identity);
						break;
					}
				}
				// Lowers the highlight frame one place in draw order before the popup is removed.
				xuanzhongkuangTransform.SetSiblingIndex(xuanzhongkuangTransform.GetSiblingIndex() - 1);
				goBackButton.gameObject.SetActive(true);
				ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.FreeChest).Claim();
				Invoke("Remove",0.5f);
			});
		});
	}

	void Update() {
		if (!stopRunning) {
			for (int i = 0; i < freeChestList.Count; i++) {
				if (freeChestTransformList[i].position.x < minShift) {
					// A recycled item is placed one spacing right of the item before it in list
					// order, or the last item when it is index 0. The cycle order is kept as items
					// wrap around.
					var tempNum = i == 0 ? freeChestList.Count - 1 : i - 1;
					freeChestTransformList[i].position = new Vector3(freeChestTransformList[tempNum].position.x + spacingInWorldSpace,
						freeChestTransformList[i].position.y,0f);
				}
			}
		}
	}

	void Remove() {
		Destroy(this.gameObject);
	}
}
