/*
 * Fills the coin shop on start. It creates one prefab item for each pack in iabCoinPackArray,
 * pairs sprite i with pack i by position, and shows the pack's coinCost.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinPopup : PopupBase
{
    private GameObject[] buyCoinObjectArray;
    public Sprite[] iconSpriteArray;
    public GameObject itemPrefab;
    public Transform parent;

    protected override void Start()
    {
        base.Start();
        IabPack[] iabArray = DataCenter.Instance.GameData.iabCoinPackArray;

        buyCoinObjectArray = new GameObject[5];

        for (int i = 0; i < iabArray.Length; i++)
        {
            buyCoinObjectArray[i] = Instantiate(itemPrefab);
            buyCoinObjectArray[i].transform.SetParent(parent);
            buyCoinObjectArray[i].transform.localScale = Vector3.one;

            Image icon = buyCoinObjectArray[i].transform.Find("icon").GetComponent<Image>();
            icon.sprite = iconSpriteArray[i];
            icon.SetNativeSize();

            buyCoinObjectArray[i].transform.Find("displaycoin/title").GetComponent<Text>().text = iabArray[i].coinCost + "";

            ButtonIab b = buyCoinObjectArray[i].transform.Find("buybutton").GetComponent<ButtonIab>();
            // Init gives the whole pack to the item's ButtonIab, so the button knows which pack to
            // buy.
            b.Init(iabArray[i]);
        }
    }
}
