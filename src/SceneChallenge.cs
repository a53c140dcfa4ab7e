using UnityEngine;

public class SceneChallenge : MonoBehaviour
{
	private int currentRound;

	// Use this for initialization
	private void Start()
	{
	}
}
