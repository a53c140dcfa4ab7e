/*
 * Shows five career cards, each drawn from the profile's CareerRound at 200 rounds per career.
 * Finished careers show full progress. The current one shows partial progress and a go button that
 * starts a career-mode fight, and the later ones are locked. Start builds the cards, wires the
 * new-career and leaderboard buttons, then calls Refresh. OnEnable repaints the cards each time
 * the popup is shown again. The new-career popup's close callback also repaints and turns its
 * button back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CareerModePopup : PopupBase
{
    private GameObject[] careerObjectArray;
    public Sprite[] iconSpriteArray;
    public Sprite lockSprite;
    public Sprite passSprite;
    public GameObject itemPrefab;
    public Transform parent;

    public Button newCareerButton;
    public Button goGoogleButton;

    /// <summary>
    /// Refresh divides CareerRound by this value to get the finished careers and the progress in
    /// the current one.
    /// </summary>
    private int roundPerCareer = 200;

    protected override void Start()
    {
        base.Start();
        careerObjectArray = new GameObject[5];

        for (int i = 0; i < 5; i++)
        {
            careerObjectArray[i] = Instantiate(itemPrefab);
            careerObjectArray[i].transform.SetParent(parent);
            careerObjectArray[i].transform.localScale = Vector3.one;
        }

        newCareerButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);

            // Stays disabled until the new-career popup closes, so repeated taps cannot open a
            // second one.
            newCareerButton.enabled = false;
            PopupBase popup = PopupFactory.PopupCreatePopup(PopupType.StartNewCareer);
            popup.closeCallbackDelegate = delegate
            {
                Refresh();
                newCareerButton.enabled = true;
            };
        });

        goGoogleButton.onClick.AddListener(delegate
        {
            PluginManager.Instance.ShowLeaderBoard();
            AudioManager.Instance.PlayTone(ToneType.ButtonClick);
        });
        Refresh();
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, when the cards do not exist yet, so
        // Start does the first paint.
        if (careerObjectArray != null)
        {
            Refresh();
        }
    }
    
    private void Refresh()
    {
        //显示分数
        transform.Find("background/currentandtopscore/topscore").GetComponent<Text>().text = DataCenter.Instance.CurrentProfile.HighScore + "";
        transform.Find("background/currentandtopscore/currentscore").GetComponent<Text>().text = DataCenter.Instance.CurrentProfile.CurrentScore + "";

        // Example: CareerRound 450 gives completeCareer 2 and careerRemainRound 50. Cards 0 and 1
        // read 200/200, card 2 reads 50/200 with fill 0.25, and cards 3 and 4 are locked. From
        // 1000 rounds on, every card shows as finished.
        int roundCount = DataCenter.Instance.CurrentProfile.CareerRound;
        int completeCareer = roundCount / roundPerCareer;
        int careerRemainRound = roundCount % roundPerCareer;

        for (int i = 0; i < careerObjectArray.Length; i++)
        {
            careerObjectArray[i].transform.Find("icon").GetComponent<Image>().sprite = iconSpriteArray[i];
            careerObjectArray[i].transform.Find("title").GetComponent<Text>().text = LTLocalization.GetText(85 + i + "");

            if (i < completeCareer)
            {
                careerObjectArray[i].transform.Find("go/lock").gameObject.SetActive(false);
                careerObjectArray[i].transform.Find("go").GetComponent<Image>().enabled = false;
                careerObjectArray[i].transform.Find("percenttxt").GetComponent<Text>().text = roundPerCareer + "/" + roundPerCareer;
            }
            else if (i == completeCareer)
            {
                careerObjectArray[i].transform.Find("go").GetComponent<Image>().enabled = true;
                careerObjectArray[i].transform.Find("go/pass").gameObject.SetActive(false);
                careerObjectArray[i].transform.Find("go/Image").gameObject.SetActive(false);
                careerObjectArray[i].transform.Find("go/lock").gameObject.SetActive(false);
                // The float cast keeps the fraction, since integer division would give 0 for any
                // remainder below 200.
                careerObjectArray[i].transform.Find("blooddowm/bloodup").GetComponent<Image>().fillAmount = (float)(careerRemainRound) / roundPerCareer;
                careerObjectArray[i].transform.Find("percenttxt").GetComponent<Text>().text = careerRemainRound + "/" + roundPerCareer;

                Button goButton = careerObjectArray[i].transform.Find("go").GetComponent<Button>();
                // Old listeners are cleared first because Refresh runs again on every enable and
                // after each new career, and the handlers would otherwise stack.
                goButton.onClick.RemoveAllListeners();
                goButton.onClick.AddListener(delegate
                {
                    AudioManager.Instance.PlayTone(ToneType.ButtonClick);

                    DataCenter.CurentGameMode = GameMode.CareerMode;
                    SceneLoader.Instance.LoadFightScene();
                    goButton.onClick.RemoveAllListeners();
                });
            }
            else
            {
                careerObjectArray[i].transform.Find("go").GetComponent<Image>().enabled = false;          
                careerObjectArray[i].transform.Find("go/pass").gameObject.SetActive(false);
                careerObjectArray[i].transform.Find("go/Image").gameObject.SetActive(true);
                careerObjectArray[i].transform.Find("go/lock").gameObject.SetActive(true);
                careerObjectArray[i].transform.Find("blooddowm/bloodup").GetComponent<Image>().fillAmount = 0;
                careerObjectArray[i].transform.Find("percenttxt").GetComponent<Text>().text = 0 + "/" + roundPerCareer;
            }
        }
    }
}
