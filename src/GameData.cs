/*
 * Declares the game's configuration types, serialized so they can be edited in the Unity inspector
 * and gathered into one GameData asset. Players, guns and packs share PurchaseObject, whose unlock
 * flag and id DataCenter uses at runtime to record unlocks by array index. Most other types are
 * plain bundles of sprites, physics values and scoring numbers. AnimationConfig turns enum arrays
 * into random animation clip names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WoundObjectUnion{
	public Sprite skullBase;

	//头部打爆贴图
	public Sprite eyeball;
	public Sprite skullUp;
	public Sprite skullMiddle;
	public Sprite skullDown;
	public Sprite skullPiece;
	public Sprite brain;
	
	//躯体打爆贴图
	public Sprite heart;
	public Sprite changzi0;
	public Sprite changzi1;

	public Sprite meat;

	public Sprite trunkCharlet0;
	public Sprite trunkCharlet1;
	public Sprite trunkCharlet2;
	public Sprite trunkCharlet3;
	public Sprite trunkCharlet4;

	//贴图
	public Sprite bloodCharlet0;
	public Sprite bloodCharlet1;
	public Sprite bloodCharlet2;
	public Sprite bloodCharlet3;

	//肢体打爆贴图
	public Sprite limb0;
	public Sprite limb1;
	public Sprite limb2;

	public ExtraSplaterObject skullExplodeSplaters;
	public ExtraSplaterObject trunkExplodeSplaters;
}

/// <summary>
/// DataCenter indexes achievementArray by (int)AchievementType and by the stored aid, so each
/// element's position must equal its type's value. count is the running total loaded from and saved
/// to the database.
/// </summary>
[Serializable]
public class Achievement{
	public AchievementType type;
	public Sprite profile;
	public int count;
}

[Serializable]
public class BodyComponentPhysicsInfo{
	public float mass;
	public float linearDrag;
	public float angularDrag;
	public float friction;
	public float bounciness;
	public float gravityScale;
}

[Serializable]
public class SkeletonPhysicsInfo{
	public BodyComponentPhysicsInfo hatPhysicsInfo;
	public BodyComponentPhysicsInfo headPhysicsInfo;
	public BodyComponentPhysicsInfo trunkPhysicsInfo;
	public BodyComponentPhysicsInfo bigarmPhysicsInfo;
	public BodyComponentPhysicsInfo forearmPhysicsInfo;
	 
	public BodyComponentPhysicsInfo thighPhysicsInfo;
	public BodyComponentPhysicsInfo shankPhysicsInfo;
	public BodyComponentPhysicsInfo shosePhysicsInfo;

	public BodyComponentPhysicsInfo gunWrapperPhysicsInfo;
}

/// <summary>
/// unlock is set at runtime from stored rows and purchases. id must equal the object's index in its
/// array, since DataCenter passes it to UnlockObject. For coin packs, coinCost is the number of
/// coins granted on purchase.
/// </summary>
[Serializable]
public class PurchaseObject{
	public PurchaseObjectType purchaseType;
	public bool unlock;
	public bool forReward;
	public int coinCost;
	public IabProduct iabProduct;
	public int unlockAdsAmout;
	public Sprite profileSprite;
	public int id;
}

[Serializable]
public class PlayerInfo:PurchaseObject{
	public GameObject playerPrefab;
	public string name;
	public string destription;
	public bool female;
	public AnimationConfig animationConfig;
}
 
[Serializable]
public class GunInfo:PurchaseObject{
	public string gunName;
	public GunType gunType;
	public BulletType bulletType;
	public GameObject gunPrefab;

	public float damage;
	public float fireRate;
	public int capacity;
	public float weight;
	public float recoil;
	public float pushBack;
	public int bulletPerShoot;
}

[Serializable]
public class BulletInfo{
	public Sprite bulletSprite;
	public BulletType bulletType;
	public float lifeTime;
	public float mass;
	public float velocityFactor;
	public GameObject trailParticle;
}

[Serializable]
public class IabProductInfo{
	public IabProduct product;
	public string priceTag;
	public int price;
}

[Serializable]
public class IabPack:PurchaseObject{
	 
}

/// <summary>
/// When pack 1 is bought, playerId and gunId index playerInfoArray and gunInfoArray, with -1
/// meaning nothing to unlock.
/// </summary>
[Serializable]
public class SpecialRewardPack:PurchaseObject{
	public int playerId;
	public int gunId;
}

[Serializable]
public class DailyGiftInfo{
	public int day;
	public GiftType type;
	public int coinCount;
}

[Serializable]
public class FreeChestItem{
	public GiftType type;
	public int coinCount;
	public Sprite profile;

	[HideInInspector]
	public int id;
	[HideInInspector]
	public string tag;
}

[Serializable]
public class FightTipsObject{
	public FightTipsType type;
	public Sprite icon;
	public string textTips;
}

[Serializable]
public class GameModeValueInfo{
	public GameMode gameMode;
	public int coinCountBase;
	public int coinCountIncrease;
}

[Serializable]
public class GameValueInfoWrapper{
	public GameModeValueInfo[] gameModeInfoArray;
	public int HeadShotValue;
	public int ChestShotValue;
	public int LimbShotValue;
	public int FlyCoinShotValue;
	public int FlyTimeShotValue;
	public int CareerModeBaseScore;
}

[Serializable]
public class AnimationConfig{
	public AnimationVictory[] victoryArray;
	public AnimationFail[] failArray;
	public AnimationCommon[] showGunArray;
	public AnimationSpecial[] specialArray;
	 
	/// <summary>
	/// Uses the first special animation: the enum member name loses its first character to form the
	/// clip name, with a fixed fallback name when the text is empty.
	/// </summary>
	public string GetFirstSpecialAnimationName(){
		string str = specialArray[0].ToString();
		if(String.IsNullOrEmpty(str))
			return "ts_taikonghuabu";

		return str.Remove(0,1);
	}

	public string GetOtherSpecialAnimationName(){
		// Random.Range with ints excludes the upper bound, so with four entries this picks index
		// 1, 2 or 3 and never the first one.
		int index = UnityEngine.Random.Range(1,specialArray.Length);
		string str = specialArray[index].ToString();
		
		if(String.IsNullOrEmpty(str))
			return "ts_taikonghuabu";
		
		return str.Remove(0,1);
	}

	/// <summary>
	/// Picks a random clip from the array for the requested type. The index check fails only on an
	/// empty array: Random.Range(0, 0) returns 0, str stays empty and the fallback name is
	/// returned. Unhandled types also fall back.
	/// </summary>
	public string GetAnimationName (PlayerAnimationType type){
		int index = 0;
		string str = string.Empty;
		switch(type){
		case PlayerAnimationType.Victory:
			index = UnityEngine.Random.Range(0,victoryArray.Length);
			if(index<victoryArray.Length)
				str = victoryArray[index].ToString();
			break;
		case PlayerAnimationType.Fail:
			index = UnityEngine.Random.Range(0,failArray.Length);
			if(index<failArray.Length)
				str = failArray[index].ToString();
			break;
		case PlayerAnimationType.ShowGun:
			index = UnityEngine.Random.Range(0,showGunArray.Length);
			if(index<showGunArray.Length)
				str = showGunArray[index].ToString();
			break;
		case PlayerAnimationType.Special:
			index = UnityEngine.Random.Range(0,specialArray.Length);
			if(index<specialArray.Length)
				str = specialArray[index].ToString();
			break;
		}

		if(String.IsNullOrEmpty(str))
			return "ts_taikonghuabu";

		// Drops the leading character of the enum name, the same rule as the other two lookups.
		return str.Remove(0,1);

	}
}

/// <summary>
/// The asset handed to DataCenter.Init; its player, gun and achievement arrays are changed in place
/// at runtime as items unlock and counts grow.
/// </summary>
[Serializable]
public class GameData : ScriptableObject{
	public Bullet bulletPrefab;
	public int backgroundCount;
	public PlayerInfo[] playerInfoArray;
	public SkeletonPhysicsInfo[] skeletonPhysicsInfoArray;
	public GunInfo[] gunInfoArray;
	public Achievement[] achievementArray;
	public BulletInfo[] bulletInfoArray;
	public WoundObjectUnion[] woundObjectUnionArray;

	public IabPack[] iabCoinPackArray;
	public SpecialRewardPack[] specialRewardPackArray;
	public DailyGiftInfo[] dailyGiftInfoArray;
	public FreeChestItem[] freeChestItemArray;

	public Sprite[] knifeBrokenSpriteArray;
	public FightTipsObject[] fightTipsArray;

	public GameValueInfoWrapper valueInfoWrapper;

	public IabProductInfo[] iabProductInfoArray;
}
