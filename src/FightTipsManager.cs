/*
 * Shows a short in-fight tip with an icon, a localized text and a coin gain, then hides itself
 * when a countdown runs out. Create reuses the tip stored on FightSceneUIManager and adds time if
 * it is already showing. Otherwise it loads one from Resources under the object tagged UIRoot and
 * stores it there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FightTipsManager : MonoBehaviour
{
    public Image icon;
    public Text textTip;
    public Text coinText;

    private float tipsShowTime;
    private static float SHOW_TIME = 0.6f;

    public void Init(FightTipsType type, int coinCount)
    {
        FightTipsObject fightTipsObject = DataCenter.Instance.GameData.fightTipsArray[(int)type];
        icon.sprite = fightTipsObject.icon;
        textTip.text = LTLocalization.GetText(fightTipsObject.textTips);
        coinText.text = "+" + coinCount;
    }

    void OnEnable()
    {
        tipsShowTime = SHOW_TIME;
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        // The countdown drops by 1 after each one-second wait. A start of 1.2 goes to 0.2, then to
        // -0.8, which ends the loop after two waits.
        while (tipsShowTime > 0)
        {         
            yield return new WaitForSeconds(1.0f);
            tipsShowTime--;
        }

        this.gameObject.SetActive(false);
    }

    public static void Create(FightTipsType type, int coinCount)
    {
        FightTipsManager manager = FightSceneUIManager.Instance.fightTipsManager;
        if (manager != null)
        {
            if (manager.gameObject.activeSelf == false)
            {
                // Activating the object runs OnEnable, which resets the time to 0.6 and starts
                // Show. The extra 0.6 added below then makes 1.2.
                manager.tipsShowTime = SHOW_TIME;
                manager.gameObject.SetActive(true);
            }
            else
            {
                // A tip that is already showing gains 0.6 here and 0.6 more below, so each new tip
                // adds 1.2.
                manager.tipsShowTime += SHOW_TIME;
            }        

            manager.tipsShowTime += SHOW_TIME;
            manager.Init(type, coinCount);
            return;
        }

        GameObject fightTipsPrefab = Resources.Load("Prefab/UI/FightScene/fightTipDisplay_popup") as GameObject;
    
        GameObject sceneTipsObject = Instantiate(fightTipsPrefab);
        Transform uiRootTransform = GameObject.FindGameObjectWithTag("UIRoot").transform;
        RectTransform rectTransform = sceneTipsObject.GetComponent<RectTransform>();
        rectTransform.SetParent(uiRootTransform, false);
        rectTransform.anchoredPosition = new Vector3(0,200,0);
        rectTransform.localScale = Vector3.one;

        FightTipsManager tempManager = sceneTipsObject.GetComponent<FightTipsManager>();
        FightSceneUIManager.Instance.fightTipsManager = tempManager;
        tempManager.Init(type, coinCount);
    }
}
