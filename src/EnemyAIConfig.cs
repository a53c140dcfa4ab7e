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
		case GameMode.FastMode:
			this.accuracy = EnemyAIConfig.accuracyArray[UnityEngine.Random.Range(0, EnemyAIConfig.accuracyArray.Length)];
			this.drawGunTime = EnemyAIConfig.drawGunTimeArray[UnityEngine.Random.Range(0, EnemyAIConfig.drawGunTimeArray.Length)];
			this.stamina = EnemyAIConfig.staminaArray[UnityEngine.Random.Range(0, EnemyAIConfig.staminaArray.Length)];
			this.gunId = gameData.gunInfoArray[UnityEngine.Random.Range(0, gameData.gunInfoArray.Length)].id;
			break;
		case GameMode.CareerMode:
		case GameMode.ChallengeMode:
		{
			int num = EnemyAIConfig.drawGunTimeArray.Length;
			int num2 = EnemyAIConfig.staminaArray.Length;
			int num3 = EnemyAIConfig.gunPowerArray.Length;
			int num4 = EnemyAIConfig.accuracyArray.Length;
			this.drawGunTime = EnemyAIConfig.drawGunTimeArray[r % num];
			this.stamina = EnemyAIConfig.staminaArray[r % (num * num2) / num];
			int num5 = r % (num * num2 * num3) / (num * num2);
			int num6 = EnemyAIConfig.gunPowerLengthArray[num5];
			int num7 = UnityEngine.Random.Range(0, num6);
			for (int i = 0; i < num5; i++)
			{
				num7 += EnemyAIConfig.gunPowerLengthArray[i];
			}
			this.gunId = ((num7 <= 83) ? num7 : 83);
			this.accuracy = EnemyAIConfig.accuracyArray[r % (num * num2 * num3 * num4) / (num * num2 * num3)];
			break;
		}
		}
	}
}
