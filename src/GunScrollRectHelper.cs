/*
 * Runs a horizontal gun picker on a ScrollRect that snaps to the nearest gun and enlarges guns
 * near the centre. Start derives the spacing from the viewport width, fills the content panel with
 * one item per gun and wires the two arrow buttons. Each frame, SetContentStatus scales items by
 * their distance from the centre, finds the nearest index and eases the content toward it. It also
 * fires indexChangeDelegate when the index changes and shows or hides the arrows. Dragging is left
 * to the ScrollRect; ending a drag stops its inertia after scrollingTime seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	public RectTransform scrollPanelRt;
	public RectTransform leftArrowRt;
	public RectTransform rightArrowRt;
	public GameObject gunItemPrefab;
	public int itemCountInContainer;
	public float scrollingTime;

	public float itemScaleScope;
	public float baseScale;
	public float baseRotateZ;

	ScrollRect scrollRect;

	List<GameObject> itemList;

	float containerWidth;
	float itemEdgeSpacing;
	float itemSpacing;
	int currentIndex;
	int lastIndex;

	[HideInInspector]
	public System.Action indexChangeDelegate;
	[HideInInspector]
	bool scrollDisable;
	float panleWidth;

	public int CurrentIndex {
		get {
			return currentIndex;
		}
	}

	public bool ScrollDisable {
		get {
			return scrollDisable;
		}
		set {
			scrollDisable = value;
			if (scrollDisable)
				scrollRect.enabled = false;
			else
				scrollRect.enabled = true;
		}
	}

	void Start()
	{
		scrollRect = GetComponent<ScrollRect>();
		containerWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
		// Example: an 800-wide viewport with itemCountInContainer 4 gives an edge spacing of 400
		// and an item spacing of 200. Guns then sit at x = 400, 600, 800 and so on.
		itemEdgeSpacing = containerWidth / 2;
		itemSpacing = containerWidth / itemCountInContainer;
		LoadObjects();

		leftArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(()=> {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			// Each arrow shifts the content by 0.8 of a spacing. The per-frame snap then finishes
			// the move to the nearest gun.
			scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x + itemSpacing * 0.8f,
				scrollPanelRt.anchoredPosition.y);
		});
		rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(()=> {
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x - itemSpacing * 0.8f,
				scrollPanelRt.anchoredPosition.y);
		});

		// This uses whatever SetStartPosition stored before Start ran. A call made after Start is
		// overwritten by the next Update.
		scrollPanelRt.anchoredPosition = new Vector2(-currentIndex * itemSpacing,
			scrollPanelRt.anchoredPosition.y);
	}

	void Update()
	{
		SetContentStatus();
	}

	void LoadObjects() {
		itemList = new List<GameObject>();
		var gunInfoArray = DataCenter.Instance.GameData.gunInfoArray;
		RectTransform panel = scrollRect.content;
		// Half a viewport of padding at each end lets the first and last guns reach the centre.
		// Example: 10 guns at 200 spacing give 9 × 200 + 800 = 2600.
		panleWidth = (gunInfoArray.Length - 1) * itemSpacing + 2 * itemEdgeSpacing;
		panel.sizeDelta = new Vector2(panleWidth,panel.sizeDelta.y);
		for (int i = 0; i < gunInfoArray.Length; i++) {
			Sprite sprite = gunInfoArray[i].profileSprite;
			var obj = Instantiate(gunItemPrefab) as GameObject;
			obj.GetComponent<Image>().sprite = sprite;
			obj.transform.SetParent(panel,false);
			obj.transform.localPosition = new Vector3(i*itemSpacing + itemEdgeSpacing, 0f,0f);
			obj.transform.localScale = Vector3.one * baseScale;
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0,0,baseRotateZ));
			itemList.Add(obj);
		}

	}

	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		Invoke("StopScroll",scrollingTime);
	}

	public void OnDrag(PointerEventData eventData)
	{
	}

	void StopScroll() {
		scrollRect.StopMovement();
	}

	void SetContentStatus()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			// Distance of the item from the viewport centre. Scale rises from baseScale at
			// distance itemEdgeSpacing × itemScaleScope to twice baseScale at the centre. Example:
			// with scope 1 and edge 400, a gun 200 away is scaled 1.5 times.
			var nowPositionLength = Mathf.Abs(itemList[i].transform.localPosition.x + scrollPanelRt.anchoredPosition.x - itemEdgeSpacing);
			if (nowPositionLength <= itemEdgeSpacing)
			{
				itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp((1 - nowPositionLength / itemEdgeSpacing / itemScaleScope), 0, 1f));
			}
			else
			{
				itemList[i].transform.localScale = Vector3.one * baseScale;
			}
		}
		// Nearest index from the content offset, clamped to the list. Example: an offset of -450
		// with spacing 200 gives 2.25, which rounds to 2. The content is then eased toward -400.
		currentIndex = Mathf.Clamp(Mathf.RoundToInt(((-scrollPanelRt.anchoredPosition.x + containerWidth/2 - itemEdgeSpacing) / itemSpacing)), 0, itemList.Count - 1);
		if (currentIndex >= 0 && currentIndex < itemList.Count)
		{
			scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, 
				new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth/2), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
		}
		if (currentIndex != lastIndex) {
			// Called without a null check, so a handler must be set before the index first
			// changes. Example: a start index of 3 differs from the initial lastIndex of 0 and
			// fires on the first frame.
			indexChangeDelegate();
		}
		lastIndex = currentIndex;

		var tempShift = -scrollPanelRt.anchoredPosition.x;
		// The left arrow appears once the content has moved at least one spacing. The right arrow
		// hides within one spacing of the far end: 2600 - 800 - 200 = 1600 in the example above.
		if (tempShift >= itemSpacing) {
			leftArrowRt.gameObject.SetActive(true);
		} else {
			leftArrowRt.gameObject.SetActive(false);
		}

		if (tempShift >= panleWidth - containerWidth - itemSpacing) {
			rightArrowRt.gameObject.SetActive(false);
		} else {
			rightArrowRt.gameObject.SetActive(true);
		}
	}

	public void OnItemChose() {
		// Plays the click effect at the world position of the gun now nearest the centre.
		EffectManager.Instance.PlayEffect(EffectManager.EffectType.OnClick,itemList[currentIndex].transform.position,Quaternion.identity);	
	}

	public void SetStartPosition(int index) {
		currentIndex = index;
	}
}
