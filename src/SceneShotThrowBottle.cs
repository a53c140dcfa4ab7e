/*
 * Sets up the throw-bottle shooting mode. It records the mode in DataCenter and spawns the
 * profile's player on the left facing right, plus a random assistant at x 22.2 facing left. It
 * then hands both to CameraMove to frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using SimpleProgressBar;

public class SceneShotThrowBottle : MonoBehaviour
{
	private PlayerController player;
	private PlayerController assistant;
	private int assistantCount;

	private void Start()
	{
		this.assistantCount = DataCenter.Instance.GameData.playerInfoArray.Length;

		DataCenter.CurentGameMode = GameMode.ShotThrowBottleMode;

		//player
		int playerId = DataCenter.Instance.CurrentProfile.Playerid;
		int weaponId = DataCenter.Instance.CurrentProfile.Weapenid;

		player = PlayerController.Create(playerId, new Vector3(0, -0.33f, 0), false, Direction.Right, weaponId);
		CreateAssistant();

		CameraMove.Instance.player = this.player;
		CameraMove.Instance.opponent = this.assistant;

	}

	private void CreateAssistant()
	{
		if (assistant != null) { Destroy(assistant); }

		//boss
		int bossId = UnityEngine.Random.Range(0, this.assistantCount);

		// Integer Random.Range excludes its upper bound, so bossId is a valid playerInfoArray
		// index when the array is not empty.
		assistant = PlayerController.Create(bossId, new Vector3(22.2f, -0.33f, 0), true, Direction.Left, 0);
	}
}
