/*
 * Builds an opponent's skill settings. The fast mode picks each setting at random. The career and
 * challenge modes decode the round number as a mixed-radix counter, so draw time changes every
 * round, stamina every 5 rounds, gun tier every 20 rounds and accuracy every 200 rounds.
 */
using System;

public class EnemyAIConfig
{
	private static int[] accuracyArray = new int[]
	{
		40,
		60,
		80,
		90,
		100
	};

	private static float[] drawGunTimeArray = new float[]
	{
		1f,
		0.8f,
		0.6f,
		0.4f,
		0.2f
	};

	private static float[] staminaArray = new float[]
	{
		0f,
		0.1f,
		0.2f,
		0.3f
	};

	/// <summary>
	/// Only its length of 10 is read, as the number of gun tiers.
	/// </summary>
	private static int[] gunPowerArray = new int[]
	{
		0,
		1,
		2,
		3,
		4,
		5,
		6,
		7,
		8,
		9
	};

	/// <summary>
	/// Number of guns in each tier, in order. The lengths add up to 84, so gun indexes run from 0
	/// to 83.
	/// </summary>
	private static int[] gunPowerLengthArray = new int[]
	{
		6,
		9,
		9,
		9,
		9,
		10,
		10,
		10,
		10,
		2
	};

	public int accuracy;

	public float drawGunTime;

	public int gunId;

	public float stamina;

	public int round;

	public EnemyAIConfig(GameMode mode, int r = 0)
	{
		this.round = r;
		GameData gameData = DataCenter.Instance.GameData;
		switch (mode)
		{
		// Any other mode leaves all fields at zero apart from round.
		case GameMode.FastMode:
			this.accuracy = EnemyAIConfig.accuracyArray[UnityEngine.Random.Range(0, EnemyAIConfig.accuracyArray.Length)];
			this.drawGunTime = EnemyAIConfig.drawGunTimeArray[UnityEngine.Random.Range(0, EnemyAIConfig.drawGunTimeArray.Length)];
			this.stamina = EnemyAIConfig.staminaArray[UnityEngine.Random.Range(0, EnemyAIConfig.staminaArray.Length)];
			this.gunId = gameData.gunInfoArray[UnityEngine.Random.Range(0, gameData.gunInfoArray.Length)].id;
			break;
		case GameMode.CareerMode:
		case GameMode.ChallengeMode:
		{
			int drawGunTimeCount = EnemyAIConfig.drawGunTimeArray.Length;
			int staminaCount = EnemyAIConfig.staminaArray.Length;
			int gunPowerCount = EnemyAIConfig.gunPowerArray.Length;
			int accuracyCount = EnemyAIConfig.accuracyArray.Length;
			// For round 47: draw time index 47 % 5 = 2 gives 0.6; stamina index 47 % 20 / 5 = 1
			// gives 0.1; tier 47 % 200 / 20 = 2 picks one of 9 guns offset by 6 + 9 = 15, giving
			// an index from 15 to 23; accuracy index 47 % 1000 / 200 = 0 gives 40.
			this.drawGunTime = EnemyAIConfig.drawGunTimeArray[r % drawGunTimeCount];
			this.stamina = EnemyAIConfig.staminaArray[r % (drawGunTimeCount * staminaCount) / drawGunTimeCount];
			int gunPower = r % (drawGunTimeCount * staminaCount * gunPowerCount) / (drawGunTimeCount * staminaCount);
			int gunPowerLength = EnemyAIConfig.gunPowerLengthArray[gunPower];
			int gunIndex = UnityEngine.Random.Range(0, gunPowerLength);
			for (int i = 0; i < gunPower; i++)
			{
				gunIndex += EnemyAIConfig.gunPowerLengthArray[i];
			}
			this.gunId = ((gunIndex <= 83) ? gunIndex : 83);
			this.accuracy = EnemyAIConfig.accuracyArray[r % (drawGunTimeCount * staminaCount * gunPowerCount * accuracyCount) / (drawGunTimeCount * staminaCount * gunPowerCount)];
			break;
		}
		}
	}
}
