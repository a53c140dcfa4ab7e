/*
 * Loads the GameData asset from Resources asynchronously and initialises DataCenter with it. It
 * then swaps the loading image for the prompt text and finger and wires the play button to open
 * the home scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartSceneUIManager : MonoBehaviour
{
	public Text txt;
	public Image load;
	public Image finger;
	public Button playButton;

	void Start ()
	{
		//载入已存的数据
		StartCoroutine(Load());
	}
	
	IEnumerator Load ()
	{
		ResourceRequest resourceRequest=Resources.LoadAsync("Data/GameData");
		yield return resourceRequest;
		GameData tempData=resourceRequest.asset as GameData;
		DataCenter.Instance.Init("0",tempData);

		load.gameObject.SetActive (false);
		txt.gameObject.SetActive (true);
		finger.gameObject.SetActive (true);
		txt.text = LTLocalization.GetText ("1");
		playButton.onClick.AddListener (() => {
			// Disabling the button on the first press stops further clicks from starting more
			// fades and scene loads.
			playButton.enabled = false;
			SceneLoader.Instance.LoadHomeScene ();
		});
	}
}
