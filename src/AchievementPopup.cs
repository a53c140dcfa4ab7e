/*
 * Builds the achievement list once, when the popup starts. It creates one prefab item for each
 * entry in the game data's achievement array. Each item gets the icon, a localized title and
 * explanation, and a count that is shown only when it is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPopup : PopupBase
{
    public GameObject itemPrefab;
    public Transform parent;

	protected override void  Start ()
    {
        base.Start();
        CreateAchievementList();
	}

    public void CreateAchievementList()
    {
        Achievement[] arr = DataCenter.Instance.GameData.achievementArray;
        for (int i = 0; i < arr.Length; i++)
        {
            Achievement this_ac = arr[i];
            GameObject item = Instantiate(itemPrefab);
            item.transform.SetParent(parent);
            item.transform.localScale = Vector3.one;

            DisplayAchievement(item, this_ac, i);
        }
    }

    private void DisplayAchievement(GameObject fb, Achievement ac, int index)
    {
        fb.transform.Find("icon").GetComponent<Image>().sprite = ac.profile;
        // Each position uses a pair of text keys. The sum 22 + 2 * index is worked out as an
        // integer before it becomes a string, so index 0 uses "22" and "23" and index 1 uses "24"
        // and "25".
        fb.transform.Find("title").GetComponent<Text>().text = LTLocalization.GetText(22 + 2 * index + "");
        fb.transform.Find("explain").GetComponent<Text>().text = LTLocalization.GetText(22 + 2 * index + 1 + "");

        Text countText = fb.transform.Find("Image/Text").GetComponent<Text>();
        countText.text = ac.count + "";

        GameObject lockImg = fb.transform.Find("Image/lock").gameObject;

        // A count of zero or less hides the number and shows the lock instead.
        if (ac.count <= 0)
        {
            countText.gameObject.SetActive(false);
            lockImg.SetActive(true);
        }
        else
        {
            countText.gameObject.SetActive(true);
            lockImg.SetActive(false);
        }
    }
}
