/*
 * Lays out one item per gun along a horizontal ScrollRect. Every frame it scales the items near
 * the viewport centre, eases the content toward the nearest item, reports index changes, and shows
 * or hides the arrow buttons at either end. Start sets the spacings and itemList that Update
 * relies on. Dragging is left to the ScrollRect, and shortly after a drag ends its inertia is
 * stopped so the snapping settles the position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;
public class ScrollRectHelper : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler
{
	public RectTransform scrollPanelRt = null;
	public RectTransform leftArrowRt;
	public RectTransform rightArrowRt;
	public GameObject gunItemPrefab = null;
	[HideInInspector]
	public Action indexChangeDelegate = null;
	public int itemCountInContainer;
	public float scrollingTime;
	public float itemScaleScope;
	public float baseScale;
	public float baseRotateZ;
	
	private ScrollRect scrollRect = null;
	private List<GameObject> itemList = null;
	private Vector3 scrollrectPosition;
	private float containerWidth;
	private float itemEdgeSpacing;
	private float itemScaleDistance;
	private float itemSpacing;
	private int currentIndex;
	private int lastIndex;
	private float panleWidth;

	public int CurrentIndex {
		get {
			return currentIndex;
		}
	}

	void Start ()
	{
		scrollRect = GetComponent<ScrollRect> ();
		containerWidth = scrollRect.GetComponent<RectTransform> ().sizeDelta.x;
		// Half the container width of padding at each end lets the first and last items sit
		// centred. For example, width 600 with itemCountInContainer 3 gives itemEdgeSpacing 300
		// and itemSpacing 200.
		itemEdgeSpacing = containerWidth / 2f;
		itemSpacing = containerWidth / itemCountInContainer;
		scrollrectPosition = scrollRect.transform.position;
		// Scaling only applies within half the arrow-to-arrow distance of the ScrollRect's centre,
		// which is captured once here in world space.
		itemScaleDistance = Vector3.Distance (leftArrowRt.position, rightArrowRt.position) / 2f;
		
		LoadObjects ();
		leftArrowRt.gameObject.GetComponent<Button> ().onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			// Shifts by 0.8 of a slot rather than a whole one, and the per-frame snap then pulls
			// the content to the nearest item.
			scrollPanelRt.anchoredPosition = new Vector2 (scrollPanelRt.anchoredPosition.x + itemSpacing*0.8f, scrollPanelRt.anchoredPosition.y);
		});
		rightArrowRt.gameObject.GetComponent<Button> ().onClick.AddListener (() =>
		{
			AudioManager.Instance.PlayTone(ToneType.ButtonClick);
			scrollPanelRt.anchoredPosition = new Vector2 (scrollPanelRt.anchoredPosition.x - itemSpacing*0.8f, scrollPanelRt.anchoredPosition.y);
		});
	}
	
	void Update ()
	{
		SetContentStatus ();
	}

	void LoadObjects ()
	{
		itemList = new List<GameObject> ();
		GunInfo[] gunInfoArray = DataCenter.Instance.GameData.gunInfoArray;
		RectTransform content = scrollRect.content;
		// With 5 guns and the example spacings this is 4*200 + 2*300 = 1400.
		panleWidth = (float)(gunInfoArray.Length - 1) * itemSpacing + 2 * itemEdgeSpacing;
		content.sizeDelta = new Vector2 (panleWidth, content.sizeDelta.y);
		
		for (int i = 0; i < gunInfoArray.Length; i++) {
			Sprite sprite = gunInfoArray [i].profileSprite;
			GameObject item = Instantiate (gunItemPrefab);
			item.GetComponent<Image> ().sprite = sprite;
			item.transform.SetParent (content, false);
			item.transform.localPosition = new Vector3 (i * itemSpacing + itemEdgeSpacing, 0f, 0f);
			item.transform.localScale = Vector3.one * baseScale;
			item.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, baseRotateZ));
			itemList.Add (item);
		}
	}
	
	#region EventSystem
	public void OnBeginDrag (PointerEventData eventData)
	{

	}
	public void OnEndDrag (PointerEventData eventData)
	{
		// Clears the ScrollRect velocity after scrollingTime seconds so leftover inertia does not
		// fight the snap.
		Invoke ("StopScroll", this.scrollingTime);
	}
	public void OnDrag (PointerEventData eventData)
	{

	}
	
	#endregion
	
	private void StopScroll ()
	{
		scrollRect.StopMovement ();
	}

	private void SetContentStatus ()
	{
		for (int i = 0; i < itemList.Count; i++) {
			float distanceToScrollRect = Vector3.Distance (itemList [i].transform.position, scrollrectPosition);
			if (distanceToScrollRect <= itemScaleDistance) {
				// Scale rises linearly toward 2x baseScale at the centre. With itemScaleDistance
				// 200 and itemScaleScope 1, an item 100 away gets 1.5x.
				itemList [i].transform.localScale = Vector3.one * baseScale * (1f + Mathf.Clamp (1f - (distanceToScrollRect / (itemScaleScope * itemScaleDistance)), 0f, 1f));
			} 
			else {
				itemList [i].transform.localScale = Vector3.one * baseScale;
			}
		}
		// The edge and half-width terms cancel, so this is -x / itemSpacing rounded. For example,
		// x = -410 with spacing 200 gives 2.05, which becomes index 2.
		this.currentIndex = Mathf.RoundToInt ((-scrollPanelRt.anchoredPosition.x + containerWidth / 2f - itemEdgeSpacing) / itemSpacing);
		if (currentIndex >= 0 && currentIndex < itemList.Count) {
			// Each frame moves a fraction Time.deltaTime*5 of the way toward x =
			// -(index*itemSpacing), so the snap eases in. An out-of-range index from overscroll is
			// not snapped.
			scrollPanelRt.anchoredPosition = Vector2.Lerp (scrollPanelRt.anchoredPosition, new Vector2 (-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2f), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
		}
		if (currentIndex != lastIndex) {
			// There is no null check here, so a handler must be assigned before the index first
			// moves off 0, because lastIndex starts at 0.
			indexChangeDelegate();
		}
		lastIndex = currentIndex;
		
		//左右箭头的点击显示与否设置
		float movedLength = -scrollPanelRt.anchoredPosition.x;
		
		if (movedLength >= itemSpacing) {
			leftArrowRt.gameObject.SetActive (true);
		}
		else {
			leftArrowRt.gameObject.SetActive (false);
		}
		// With panel 1400, container 600 and spacing 200, the right arrow hides once the content
		// has moved 600 or more.
		if (movedLength >= panleWidth - containerWidth - itemSpacing) {
			rightArrowRt.gameObject.SetActive (false);
		}
		else {
			rightArrowRt.gameObject.SetActive (true);
		}
	}
}
