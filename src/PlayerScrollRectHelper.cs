/*
 * Lays out one item per character in a horizontal ScrollRect. Every frame it scales items by their
 * distance from the view center, eases the content toward the nearest item, and reports index
 * changes through indexChangeDelegate. Spacing comes from the viewport width: with a width of 900
 * and three items per screen, the margin is 450 and items sit 300 apart, at x = 450, 750, 1050.
 * The arrow buttons only nudge the content, and the easing finishes the move. SetStartPosition
 * must run before Start so the first position uses it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class PlayerScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public RectTransform scrollPanelRt;
    public RectTransform leftArrowRt;
    public RectTransform rightArrowRt;

    public PlayerItemManager playerItemPrefab;

    [HideInInspector]
    public Action indexChangeDelegate;

    //每一屏可见区域显示几个item（2.3）
    public int itemCountInContainer = 3;

    //惯性滑动到指定位置的事件
    public float scrollingTime = 0.2f;

    //动画放大倍数范围0.15倍，同item中心距离，remap（0-itemspace/3——>1倍-1.4倍）
    public float itemScaleScope = 0.333333f;
    public float baseScale = 0.8f;//最小的缩放倍数
    public float baseRotateZ = 30f;//最小的Z轴旋转角度

    //scroll是否可以滑动，锁定transform.pos不要跳动
    [HideInInspector]
    private bool scrollDisable = false;
    /// <summary>
    /// Turns the ScrollRect component off or on, so drags stop moving the content while it is set.
    /// </summary>
    public bool ScrollDisable
    {
        get { return scrollDisable; }
        set
        {
            scrollDisable = value;
            if (scrollDisable == true)
            {
                scrollRect.enabled = false;
            }
            else
            {
                scrollRect.enabled = true;
            }
        }
    }

    private ScrollRect scrollRect;

    //计算
    private List<PlayerItemManager> itemList;

    private float containerWidth;
    private float itemEdgeSpacing;
    private float itemSpacing;

    private int currentIndex;
    private int lastIndex;

    public int CurrentIndex
    {
        get { return currentIndex; }
    }

    private float panleWidth;

    private Vector2 startPostion;

    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        containerWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
        // A margin of half the width on each end lets the first and last items reach the view
        // center.
        itemEdgeSpacing = containerWidth / 2;//距离最边距离
        itemSpacing = containerWidth / itemCountInContainer;//每个项目间距

        LoadObjects();//加载控件

        //按钮点击切换
        leftArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);//切换位置通过按钮点击不需要缩放位置
            // Moves 0.8 of a spacing, and easing finishes the step. From index 2 at x -600, the
            // right arrow gives -840, which rounds to index 3 and is pulled to -900.
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x + itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });
        rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);//切换位置通过按钮点击不需要缩放位置
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x - itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });

        //初始位置设置
        scrollPanelRt.anchoredPosition = new Vector2(-currentIndex * itemSpacing, scrollPanelRt.anchoredPosition.y);

    }

    void Update()
    {
        //设置每个item状态（要更新）
        SetContentStatus();
    }

    //创建控件
    void LoadObjects()
    {
        itemList = new List<PlayerItemManager>();
        //读取数据：读取所有角色，并生成控件
        PlayerInfo[] playerInfoArray = DataCenter.Instance.GameData.playerInfoArray;
        //画布大小设置
        RectTransform contentRt = scrollRect.content;
        // For example, five characters at spacing 300 and margin 450 give a width of 4*300 + 900 =
        // 2100.
        panleWidth = (playerInfoArray.Length - 1) * itemSpacing + 2 * itemEdgeSpacing;
        contentRt.sizeDelta = new Vector2(panleWidth, contentRt.sizeDelta.y);

        //根据玩家数量生成item并设置好对应解锁状态
        for (int i = 0; i < playerInfoArray.Length; i++)
        {
            Sprite profileSprite = playerInfoArray[i].profileSprite;
            PlayerItemManager itemObject = GameObject.Instantiate<PlayerItemManager>(playerItemPrefab) as PlayerItemManager;
            //显示角色controller头像
            itemObject.transform.Find("mask/profile").GetComponent<Image>().sprite = profileSprite;
            //布局设置
            itemObject.transform.SetParent(contentRt, false);
            itemObject.transform.localPosition = new Vector3(i * itemSpacing + itemEdgeSpacing, 0, 0);//左边靠边4cm间距，右边几乎贴边
            itemObject.transform.localScale = Vector3.one * baseScale;//基准缩放
            itemObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, baseRotateZ));//基准旋转
            //显示状态设置
            itemObject.Init(playerInfoArray[i].unlock);

            itemList.Add(itemObject);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //惯性滑动
        Invoke("StopScroll", scrollingTime);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    void StopScroll()
    {
        scrollRect.StopMovement();
    }

    //根据锚点位置设置显示状态
    void SetContentStatus()
    {
        //计算当前位置最近位置（距离屏幕中心item距离锚点位置index小数）
        for (int i = 0; i < itemList.Count; i++)
        {
            // The view center in content coordinates is -anchoredPosition.x plus the margin.
            float distanceToCenter = Mathf.Abs(itemList[i].transform.localPosition.x - (-scrollPanelRt.anchoredPosition.x + itemEdgeSpacing));
            if (distanceToCenter <= itemEdgeSpacing)
            {
                //设置放大系数，底1.0倍，最多+1.0倍，线性函数
                itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp((1 - distanceToCenter / (itemScaleScope * itemEdgeSpacing)), 0f, 1f));
            }
            else
            {
                itemList[i].transform.localScale = Vector3.one * baseScale;
            }
        }

        //选择中间项目（松手会回滚到对应位置）
        currentIndex = Mathf.Clamp(Mathf.RoundToInt((-scrollPanelRt.anchoredPosition.x + containerWidth / 2 - itemEdgeSpacing) / itemSpacing), 0, itemList.Count - 1);
        if (currentIndex >= 0 && currentIndex < itemList.Count)
        {
            //设置值滚动
            scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
        }

        //通知ui更新player类型
        if (currentIndex != lastIndex && indexChangeDelegate != null)
        {
            indexChangeDelegate();
        }
        lastIndex = currentIndex;

        //处理左右箭头状态
        float distanceToLeft = -scrollPanelRt.anchoredPosition.x;
        if (distanceToLeft >= itemSpacing)
        {
            //显示左边
            leftArrowRt.gameObject.SetActive(true);
        }
        else
        {
            //隐藏左边
            leftArrowRt.gameObject.SetActive(false);
        }
        if (distanceToLeft >= panleWidth - containerWidth - itemSpacing)
        {
            //隐藏右边
            rightArrowRt.gameObject.SetActive(false);
        }
        else
        {
            //显示右边
            rightArrowRt.gameObject.SetActive(true);
        }
    }

    //选中item被点击
    public void OnItemChose()
    {
        EffectManager.Instance.PlayEffect(EffectManager.EffectType.OnClick, itemList[currentIndex].transform.position, Quaternion.identity);
    }

    //设置起始显示位置（需要最早设置）
    public void SetStartPosition(int index)
    {
        currentIndex = index;
    }

    //解锁需要的玩家
    public void UnlockItem(int index)
    {
        // index must be a valid list position; this call only changes the slot's visuals.
        itemList[index].Init(true);
    }
}
