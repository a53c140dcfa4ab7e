/*
 * The game's enums. Several are used as array indices or stored values, so their order matters.
 */

public enum Direction { Left, Right, Up, Down }

public enum PlayerType { Player, Opponent }

public enum FadeEffect { FadeIn, FadeOut }

public enum BodyType {
	hat, head, trunk,
	front_bigarm, front_forearm, front_thigh, front_shank, front_shose,
	back_bigarm, back_forearm, back_thigh, back_shank, back_shose
}

public enum GunType { SHOTGUN, GATLIN, ARLMG, OTHER, SMG, SNIPER, MAGICGUN }

//bulletInfoArray的下标
public enum BulletType { BulletPistol, BulletArlmg, BulletSMG, BulletSniper, BulletShotgun }

//claimTimerArray的下标
public enum ClaimTimerType { DailyGift, FreeChest, SpecialReward1, SpecialReward2 }

//值即achievementArray的下标和数据库的aid
public enum AchievementType {
	/// <summary>
	/// HeadShot through WatchAds take 0 to 9; each value is also the aid row that
	/// DbAccess.TransactionUpdateInto writes counts[value] to.
	/// </summary>
	HeadShot, BottleShot, KnifeShot, BirdShot, Kill, FastGameRound, ChallengeGameRound, CareerGameRound,
	/// <summary>
	/// BirdsKiller jumps to 11, leaving 10 without a member; any new member needs an explicit value
	/// that stays clear of 11 to 13.
	/// </summary>
	CoinReward, WatchAds, BirdsKiller = 11, KnifeShooter = 12, AppleShooter = 13
}

//存在object_unlock.type
public enum UnlockObjectType { Player, Gun }

//gameModeInfoArray的下标
public enum GameMode {
	/// <summary>
	/// Values index gameModeInfoArray, so a new mode goes at the end unless that array is reordered
	/// to match.
	/// </summary>
	FastMode, CareerMode, ChallengeMode, ShotAppleMode, ShotBirdMode, ShotKnifeMode, ShotThrowBottleMode,
	SwingBottleMode, HomeSceneMode
}

public enum FlyingObjectType { Bird1, Bird2, Bird3, Bird4, Coin, Time }

public enum FightTipsType { HeadShot, ChestShot, BullsEye }

//iabProductInfoArray的下标
public enum IabProduct { NONE, coinpack1, coinpack2, coinpack3, coinpack4, coinpack5, specialreward1, specialreward2, unlockplayer, unlockgun }

public enum GiftType { Coin, Gun, Player }

//成员名去掉第一个字符即Animator的状态名
public enum AnimationVictory { _victory1, _victory2 }

public enum AnimationFail { _fail1, _fail2 }

public enum AnimationCommon { _showgun1, _showgun2 }

public enum AnimationSpecial { _ts_taikonghuabu, _ts_special1, _ts_special2, _ts_special3 }

public enum PurchaseObjectType { Coin, Gun, Player, SpecialReward }

/// <summary>
/// Names are read as resource paths (Audio/&lt;name&gt;) by AudioManager, and PlayRandomMusic picks
/// among consecutive values, so each group must stay contiguous; bgmusic2fight1 with n = 6 covers
/// the six fight tracks.
/// </summary>
public enum MusicType {
	bgmusic1home1, bgmusic1home2,
	bgmusic2fight1, bgmusic2fight2, bgmusic2fight3, bgmusic2fight4, bgmusic2fight5, bgmusic2fight6,
	bgmusic3victory
}

public enum AdsPosition { GameStart }

public enum HomeSceneEnterShowType { Normal, Victory, Fail }

public enum AnimationType {
	HeadShot, HeadShotBack, TrunkUpShot, TrunkDownShot, TrunkShotDown, TrunkShotDownBack, ThighShot,
	ShankShot, ShankShotBack, KneelShot, KneelShotBack, StandUp, ThrowWeapenStart, ThrowWeapenOut
}

public enum PlayerDownStyle { FaceLeftUp, FaceRightUp, FaceLeftDown, FaceRightDown }

public enum BodyStatus { NoShot, PhysicsEnable, TrunkUpShot, TrunkDownShot, ThighShot }

//skeletonPhysicsInfoArray的下标
public enum SkeletonType { BaseSkeleton }

//woundObjectUnionArray的下标
public enum WoundType { Normal }

public enum PopupType {
	Setup, Achievement, Careermode, StartNewCareer, FreeChest, DailyGift, SpecialReward, Buycoin,
	DailyGiftBigbox, Customize, QuitGame, Rate, Victory, QuickAndCareerGameFail, CurrentRoundVictory,
	CurrentRoundFail, CareerVictory, Pause
}

//弹框的遮罩和金币栏
public enum PoupType { Normal, PurePopup, OnlyCoinPopup }

/// <summary>
/// Apple reacts only to Bullet among these, but any projectile that hits it is still removed.
/// </summary>
public enum ProjectileType { Bullet, Bottle, Knife }

//ToString()即场景名
public enum SceneType { start_scene, home_scene, fight_scene, loading_scene }

//音效; 数值由代码直接换算的几段有固定的值
public enum ToneType {
	/// <summary>
	/// Names double as Audio/&lt;name&gt; resource paths; PlayRandomTone adds 0..n-1 to a first
	/// member, so each numbered run must stay consecutive.
	/// </summary>
	neutronSlide, neutronSlide2, neutronSlide3,
	tommygun, tommygun2,
	shotgun, shotgun2, shotgun3, shotgun4, shotgun5, shotgun6,
	Tec9, Tec9_2, Tec9_3, Tec9_4, Tec9_5, Tec9_6, Tec9_7, Tec9_8, Tec9_9, Tec9_10, Tec9_11, Tec9_12, Tec9_13, Tec9_14, Tec9_15, Tec9_16,
	beretta, beretta2, beretta3, beretta4,
	blaster, blaster2, blaster3, blaster4, blaster5, blaster6,
	ButtonClick, birdsing, bodyfall, heartbeat, noammo,
	blooddrophead1, blooddrophead2, blooddrophead3, blooddrophead4, blooddrophead5,
	blooddrop1, blooddrop2, blooddrop3,
	bottleshot1, bottleshot2, bottleshot3, bottleshot4,
	ricochet1, ricochet2, ricochet3,
	bloodsplat1, bloodsplat2, bloodsplat3,
	knifethrow1, knifethrow2, knifethrow3, knifethrow4,
	knifehit1, knifehit2, knifehit3,
	/// <summary>
	/// Implicit values end here at birdfall2 = 68, leaving only 69 free before bodyhit1 = 70; two
	/// more members above would share 70 and make the tone names ambiguous.
	/// </summary>
	birdfall1, birdfall2,
	//躯体和四肢中弹 70..78
	bodyhit1 = 70, bodyhit2, bodyhit3, bodyhit4, bodyhit5, bodyhit6, bodyhit7, bodyhit8, bodyhit9,
	//男声 79..114, 女声 115..122
	maleyell1 = 79, maleyell2, maleyell3, maleyell4, maleyell5, maleyell6, maleyell7, maleyell8, maleyell9, maleyell10, maleyell11, maleyell12, maleyell13, maleyell14, maleyell15, maleyell16, maleyell17, maleyell18, maleyell19, maleyell20, maleyell21, maleyell22, maleyell23, maleyell24, maleyell25, maleyell26, maleyell27, maleyell28, maleyell29, maleyell30, maleyell31, maleyell32, maleyell33, maleyell34, maleyell35, maleyell36,
	/// <summary>
	/// Pinned right after maleyell36 = 114, so the male and female runs can be picked with fixed
	/// first values and counts of 36 and 8.
	/// </summary>
	femaleyell1 = 115, femaleyell2, femaleyell3, femaleyell4, femaleyell5, femaleyell6, femaleyell7, femaleyell8,
	/// <summary>
	/// bulletwhiz1 to bulletwhiz10 take 123 to 132, ending just before headshot1 = 133.
	/// </summary>
	bulletwhiz1 = 123, bulletwhiz2, bulletwhiz3, bulletwhiz4, bulletwhiz5, bulletwhiz6, bulletwhiz7, bulletwhiz8, bulletwhiz9, bulletwhiz10,
	//爆头 133..135
	headshot1 = 133, headshot2, headshot3,
	/// <summary>
	/// No explicit value: the wing flaps follow headshot3 as 136 to 139.
	/// </summary>
	wingflap1, wingflap2, wingflap3, wingflap4
}
