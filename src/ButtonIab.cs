/*
 * Button that starts an in-app purchase. Init stores the product and writes its localized price
 * label, and a click hands the stored product to PluginManager.BuyProduct.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIab : MonoBehaviour {

	private PurchaseObject purchaseObject;

	public Text priceText;

	void Start () {
		GetComponent<Button> ().onClick.AddListener (() => {
			AudioManager.Instance.PlayTone (ToneType.ButtonClick);
			PluginManager.Instance.BuyProduct (purchaseObject);
		});
	}

	public void Init(PurchaseObject po){
		purchaseObject = po;
		// Price info is looked up by the integer value of po.iabProduct; the label is text id
		// "153", a colon, then the price tag.
		IabProductInfo productInfo = DataCenter.Instance.GameData.iabProductInfoArray [(int)po.iabProduct];
		priceText.text = LTLocalization.GetText ("153") + ":" + productInfo.priceTag;
	}
}
