/*
 * Provides an Init taking player, gun and difficulty ids; its body does no work.
 */
using UnityEngine;

public class GoOnCareerPromptPopup : MonoBehaviour
{
	public void Init(int playerid, int gunid, int difficulty)
	{
	}
}
