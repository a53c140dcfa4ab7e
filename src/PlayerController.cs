/*
 * Controls one fighter in a 2D shooting game: it aims the front arm, reacts to hits on each body
 * part, and switches between animator poses and ragdoll physics. Create loads or reuses the
 * prefab, instantiates it and calls Init, so Init's settings are in place before Unity runs Start.
 * Start builds the body physics and chooses a setup per game mode. Update then aims either from
 * the mouse (player) or from random points on the opponent (AI). Hit methods advance per-part
 * wound counters, spawn blood effects and start knock-back animations with DOTween moves. The
 * Animator reports back through AnimationCallback, which sets bodyStatus and may hand the limbs to
 * physics until StandUp. The animationRunning and bodyStatus flags gate almost every reaction.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Mirrors the whole body root on x; it is applied whenever the fighter faces left.
	/// </summary>
	private static Vector3 FLIP_SCALER = new Vector3 (-1, 1, 1);
	private static Vector3 FLIP_SCALER_ARM = new Vector3 (1, -1, 1);
	private static Vector3 NO_FLIP_SCALER = Vector3.one;
	/// <summary>
	/// Negates x at a magnitude of 100. Flip puts it on each limb sprite after un-mirroring the
	/// root, so the sprites still look mirrored.
	/// </summary>
	private static Vector3 SPRITE_FLIP_SCALER = new Vector3 (-100, 100, 100);

	/// <summary>
	/// the max blank of accurary is 0
	/// </summary>
	private static float MAX_HEAD_BLANK = 3f;
	/// <summary>
	/// Both blanks are scaled by (1 - accuracy/100) in Init to give the vertical random spread used
	/// by GetShootPosition. Accuracy 100 gives zero spread; accuracy 80 gives 0.6.
	/// </summary>
	private static float MAX_BODY_BLANK = 3f;

	private Camera mainCamera;
	private BodyStatus bodyStatus;

	/// <summary>
	/// Every assignment invokes shootDelegate, even when the value is unchanged. Death fires only
	/// once allowShoot has been set at the end of Start, and Dead itself ignores repeat calls.
	/// </summary>
	public float BloodCount{
		get{ return bloodCount; }
		set { 
			bloodCount = value;
			if (shootDelegate != null) {
				shootDelegate ();
			}
			if(allowShoot && bloodCount <= 0){
				Dead ();
			}
		}
	}

	public float Stamina{
		get{ return stamina; }
		set { stamina = value; }
	}

	public PlayerType PlayerType{
		get{ return playerType; }
	}

	/// <summary>
	/// The hat may be null: HatOff clears it once it has been knocked off.
	/// </summary>
	[HideInInspector]
	public BodyComponent
	hat,
	head,
	trunk,
	frontThigh,
	frontShank,
	frontShose,
	backThigh,
	backShank,
	backShose,
	frontBigarm,
	frontForearm,
	backBigarm,
	backForearm;

	/// <summary>
	/// Only the head, forearm and shank joints are changed in this class. Their angle limits are
	/// mirrored by Flip and restored by BackToStartStatus.
	/// </summary>
	[HideInInspector]
	public HingeJoint2D
	headJoint,
	frontBigarmJoint,
	frontForearmJoint,
	backBigarmJoint,
	backForearmJoint,
	frontShankJoint,
	backShankJoint,
	frontThighJoint,
	backThighJoint,
	frontShoseJoint,
	backShoseJoint;

	/// <summary>
	/// While true, the fighter is animator-driven. SetFaceDirection, BodyMoveDuringGunMove and the
	/// hit reactions skip their work, and hits only splatter blood.
	/// </summary>
	public bool AnimationRunning {
		get{ return animationRunning; }
		set { animationRunning = value; }
	}

	public Direction FaceDirection{
		get { return faceDirection; }
	}

	public int charactorId;
	/// <summary>
	/// HumanSkeleton to draw the skeleton
	/// </summary>
	public SkeletonType skeleton;
	/// <summary>
	/// The anchor the front arm follows each frame. For an AI's target, its x is also the
	/// horizontal aim for body shots.
	/// </summary>
	public Transform armPositionTransform;

	/// <summary>
	/// Alternate front-arm bones parented under the trunk; ChangeFrontArm swaps the arm controller
	/// and root references to these.
	/// </summary>
	public Transform frontBigarmUnderTrunk;
	public Transform frontForearmUnderTrunk;
	public ArmController frontArmController;

	/// <summary>
	/// Root transforms posed directly by SetBodyStartStatus and BodyMoveDuringGunMove and reflected
	/// by Flip.
	/// </summary>
	public Transform bodyRootTransform,
		trunkRootTransform,
		headRootTransform,
		frontBigarmRootTransform,
		frontForearmRootTransform,
		backBigarmRootTransform,
		backForearmRootTransform,
		frontThighRootTransform,
		frontShankRootTransform,
		frontShoseRootTransform,
		backThighRootTransform,
		backShankRootTransform,
		backShoseRootTransform;

	private Animator animator;
	/// <summary>
	/// Starts full. The BloodCount setter, not this field, triggers the delegate and death.
	/// </summary>
	private float bloodCount = Utility.FullBlood;
	private float stamina;
	private GameData gameData;
	private EnemyAIConfig aiConfig;
	/// <summary>
	/// A percentage compared against Random.Range(0, 100). It is set only for opponents with an AI
	/// config; otherwise it stays 0 and every aim point is a body point.
	/// </summary>
	private int headShootChance;
	private float headShootShift, bodyShootShift;
	/// <summary>
	/// Depth from camera to fighter, used as the z for ScreenToWorldPoint so mouse points land on
	/// the fighter's plane.
	/// </summary>
	private float cameraDistance;

	private BodyComponent[] bodyComponentArray;
	private PlayerType playerType;
	private Direction faceDirection;
	/// <summary>
	/// Written by AnimationCallback before EnablePhysics. EnablePhysics reads it for the fall pose
	/// and StandUp reads it for the recovery animation.
	/// </summary>
	private PlayerDownStyle downStyle;
	/// <summary>
	/// Captured at the end of Start; StandUp tweens back to it after knock-back moves.
	/// </summary>
	private Vector3 startPosition;

	/// <summary>
	/// the body feature
	/// useful according to the specific needs of the game 
	/// </summary>
	public Sprite[] headWoundBaseSprite;
	public WoundConfigObject woundConfig;
	public ExtraSplaterObject[] headExtraSplaterArray;
	public ExtraSplaterObject[] trunkExtraSplaterArray;
	/// <summary>
	/// Pairs of level and countdown per part. Each hit decrements the countdown, and when it drops
	/// below zero the level advances and the countdown resets to the woundConfig value. The
	/// counters start at 0, so the first hit already advances. With a reset value of 2, each later
	/// advance takes 3 hits (2, then 1, then 0, then -1).
	/// </summary>
	private int 
	headWoundLevel,  
	headShotBulletNeed, 
	trunkWoundLevel, 
	trunkShotBulletNeed, 
	frontThighWoundLevel,  
	frontThighShotBulletNeed, 
	backThighWoundLevel, 
	backThighShotBulletNeed,
	frontShankWoundLevel,  
	frontShankShotBulletNeed, 
	backShankWoundLevel, 
	backShankShotBulletNeed;
	/// <summary>
	/// GetShootPosition reads this fighter's head, arm anchor and shoes, so it must be assigned
	/// before an AI aims.
	/// </summary>
	private PlayerController opponent;
	private bool animationRunning;
	private int gunId;

	private bool female;
	private DataCenter dataCenter;
	private WoundObjectUnion woundObjectUnion;

	/// <summary>
	/// shootDelegate runs on every BloodCount assignment. The throw delegates are invoked directly
	/// from animator events, so they must be assigned before a throw animation plays.
	/// </summary>
	public System.Action
	shootDelegate,
	throwWeapenStartDelegate,
	throwWeapenOutDelegate;

	private bool isDead;
	/// <summary>
	/// Stays false until Start completes, so BloodCount cannot trigger Dead during setup.
	/// </summary>
	[HideInInspector]
	public bool allowShoot;
	/// <summary>
	/// Reference arm rotations set by SetBodyStartStatus; BodyMoveDuringGunMove measures the front
	/// big arm against them.
	/// </summary>
	private Quaternion rotationBaseLeft, rotationBaseRight;

	public PlayerController Opponent{
		get{ return opponent; }
		set { opponent = value; }
	}

	/// <summary>
	/// get the point to shoot
	/// </summary>
	/// <returns>The shoot position.</returns>
	public Vector3 GetShootPosition(){
		// chance is 0..99, so headShootChance 30 gives a head aim about 30% of the time; 0 never
		// aims at the head and 100 always does.
		int chance = Random.Range (0, 100);
		if (chance < headShootChance) {
			// Head aim: x at the head, y random from 0.5 below the head pivot up to headShootShift
			// above that point. With a shift of 0.6, y falls between head - 0.5 and head + 0.1.
			var headPivot = opponent.head.transform.position;
			headPivot -= new Vector3(0, 0.5f, 0);
			return new Vector3 (headPivot.x, Random.Range (headPivot.y, headPivot.y + headShootShift), 0);
		}

		// Body aim: x at the arm anchor, y random between the mid-height of the two shoes minus
		// bodyShootShift and 0.3 above the arm anchor.
		Vector3 armPosition = opponent.armPositionTransform.position;
		Vector3 frontPivot = opponent.frontShose.transform.position;
		Vector3 backPivot = opponent.backShose.transform.position;
		return new Vector3 (armPosition.x, Random.Range ((frontPivot.y + backPivot.y) / 2f - bodyShootShift,  armPosition.y + 0.3f), 0);
	}

	/// <summary>
	/// create the player
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="opponent">If set to <c>true</c> opponent.</param>
	/// <param name="direction">Direction.</param>
	public static PlayerController Create(int charactorId, Vector3 position, bool opponent, Direction direction, int gunId, EnemyAIConfig aiConfig = null) {
		// The prefab is loaded once from Resources and cached in playerInfoArray; later calls
		// reuse the cached reference. Init runs right after Instantiate, before the new object's
		// Start.
		GameObject player;
		PlayerInfo playerinfo = DataCenter.Instance.GameData.playerInfoArray [charactorId];
		player = playerinfo.playerPrefab;
		if (player == null) {
			player = Resources.Load ("Prefab/Player/player" + charactorId) as GameObject;
			DataCenter.Instance.GameData.playerInfoArray [charactorId].playerPrefab = player;
		}
		GameObject go = Instantiate (player) as GameObject;

		PlayerController playerController = go.GetComponent<PlayerController> ();
		playerController.transform.localPosition = position;
		playerController.Init (opponent, direction, aiConfig, charactorId, gunId);
		return playerController;
	}

	/// <summary>
	/// init
	/// </summary>
	/// <param name="opponent">If set to <c>true</c> opponent.</param>
	/// <param name="direction">Direction.</param>
	/// <param name="ai">Ai.</param>
	private void Init(bool opponent, Direction direction, EnemyAIConfig ai, int pid, int gid){
		// For an opponent with an AI config, accuracy drives the head chance and aim spread, and
		// the config also supplies stamina. Start reads aiConfig.drawGunTime for opponents in the
		// duel modes, so those need a config.
		if (opponent) {
			faceDirection = direction;
			playerType = PlayerType.Opponent;
			if (ai != null) {
				aiConfig = ai;
				headShootChance = aiConfig.accuracy;
				// Example: accuracy 80 gives (1 - 0.8) * 3 = 0.6 units of vertical spread for both
				// head and body.
				headShootShift = (1f - aiConfig.accuracy / 100f) * MAX_HEAD_BLANK;
				bodyShootShift = (1f - aiConfig.accuracy / 100f) * MAX_BODY_BLANK;
				stamina = ai.stamina;
			}
		} else {
			faceDirection = direction;
			playerType = PlayerType.Player;
		}
		// SetLayerId only relabels objects still on the Default layer, so children with their own
		// layer keep it.
		if (opponent) {
			SetLayerId (transform, LayerMask.NameToLayer ("body_enemy"));
		} else {
			SetLayerId (transform, LayerMask.NameToLayer ("body_player"));
		}

		dataCenter = DataCenter.Instance;
		gameData = dataCenter.GameData;
		// Wound sprites are picked from the shared union array, indexed by the wound type
		// configured on this prefab.
		woundObjectUnion = gameData.woundObjectUnionArray[(int)woundConfig.woundType];
		this.woundConfig.skullBaseSpriteRender.sprite = woundObjectUnion.skullBase;
		this.woundConfig.eyeballSpriteRender.sprite = woundObjectUnion.eyeball;


		this.gunId = gid;
		// The configured blood colour is replaced only when the global colour is not plain red.
		if (Utility.Instance.BloodColor != Color.red) {
			this.woundConfig.bloodColor = Utility.Instance.BloodColor;
		}

		female = dataCenter.GameData.playerInfoArray [charactorId].female;
	}

	/// <summary>
	/// Runs after Init, so faceDirection, playerType, gunId and aiConfig are already set.
	/// </summary>
	void Start(){
		mainCamera = Camera.main;
		cameraDistance = Mathf.Abs (mainCamera.transform.localPosition.z - transform.localPosition.z);

		// Two passes: every body component gets its sprite and physics set up first, and joints
		// are added only afterwards.
		bodyComponentArray = GetComponentsInChildren<BodyComponent> ();
		for(int i = 0; i < bodyComponentArray.Length; ++i){
			bodyComponentArray[i].SetPlayerController (this);
			bodyComponentArray [i].AddSpriteAndPhysics ();
		}
		for(int i = 0; i < bodyComponentArray.Length; ++i){
			bodyComponentArray [i].AddJoint ();
		}

		// The Animator lives on the child named "player".
		animator = transform.Find("player").GetComponent<Animator>();

		// Duel modes start in a static pose with the animator off, and the opponent draws after
		// its AI delay. In prop modes the opponent keeps playing animations while the player stays
		// static. The home scene uses the under-trunk arm and raises the child rig.
		switch (DataCenter.CurentGameMode) {
		case GameMode.FastMode:
		case GameMode.CareerMode:
		case GameMode.ChallengeMode:
			SetBodyStartStatus ();
			animator.enabled = false;
			if (playerType == PlayerType.Opponent) {
				frontArmController.InitWithGun (gunId, playerType, faceDirection, aiConfig.drawGunTime);
			} else {
				frontArmController.InitWithGun (gunId, playerType, faceDirection, 0f);
			}
			break;
		case GameMode.SwingBottleMode:
			if (playerType == PlayerType.Opponent) {
				ChangeFrontArm ();
				animator.Play ("bottle_shot");
				// animationRunning stays true, so this opponent never aims and hits on it only
				// splatter blood.
				animationRunning = true;
			} else {
				SetBodyStartStatus ();
				frontArmController.InitWithGun (gunId, playerType, faceDirection, 0f);
				animator.enabled = false;
			}
			break;
		case GameMode.ShotAppleMode:
		case GameMode.ShotBirdMode:
		case GameMode.ShotKnifeMode:
		case GameMode.ShotThrowBottleMode:
			if(playerType == PlayerType.Opponent){
				SetBodyStartStatus ();
				ChangeFrontArm ();
				animator.Play ("start");
			}else{
				SetBodyStartStatus ();
				frontArmController.InitWithGun (gunId, playerType, faceDirection, 0f);
				animator.enabled = false;
			}
			break;
		case GameMode.HomeSceneMode:
			ChangeFrontArm();
			frontArmController.InitWithGun (gunId, playerType, faceDirection, 0f);
			transform.Find ("player").transform.localPosition = new Vector3 (0, 202, 0);
			animationRunning = true;
			break;
		default:
			animator.enabled = false;
			break;
		}

		// The left-facing mirror is applied after the mode setup. SetBodyStartStatus has already
		// chosen the left arm angle, so the pose and the mirror agree.
		if (faceDirection == Direction.Left) {
			bodyRootTransform.localScale = FLIP_SCALER;
		}

		// Animator events arrive through PlayerAnimatorRoot: knock-back completions go to
		// AnimationCallback, and throw events go to the throw delegates.
		PlayerAnimatorRoot playerAnimatorController = bodyRootTransform.GetComponent < PlayerAnimatorRoot > ();
		playerAnimatorController.animationCallback = AnimationCallback;
		playerAnimatorController.throwWeapenCallback = (obj) => {
			switch(obj){
			case AnimationType.ThrowWeapenStart:
				throwWeapenStartDelegate.Invoke();
				break;
			case AnimationType.ThrowWeapenOut:
				throwWeapenOutDelegate.Invoke();
				break;
			}
		};

		// In the home scene the animation toggles the shared fire flag that Update polls.
		playerAnimatorController.shootInHomeSceneCallabck = (obj) => {
			dataCenter.allowFire = obj;
		};

		startPosition = transform.position;

		// Enabled last, so deaths can only register once the body is fully built.
		allowShoot = true;
	}

	void Update(){
		// In the home scene only the demo firing runs; aiming, posing and input are skipped.
		if (SceneLoader.Instance.CurrentSceneType == SceneType.home_scene) {
			if (dataCenter.allowFire) {
				frontArmController.ShootInHomeScene ();
			}
			return;
		} 
		
		// The arm follows its anchor even when the fighter is dead or input is disabled, so the
		// gun stays attached during falls.
		frontArmController.UpdatePosition (armPositionTransform.position);

		if (bloodCount <= 0 || dataCenter.playerTouchDisable) {
			return;
		}

		BodyMoveDuringGunMove ();

		// During an animation in the duel modes, the arm keeps tracking a point 13 units above a
		// fresh random target without firing. SetFaceDirection returns early here because
		// animationRunning is set.
		if (animationRunning) {
			switch (DataCenter.CurentGameMode) {
			case GameMode.CareerMode:
			case GameMode.ChallengeMode:	
			case GameMode.FastMode: 
				var shootPoint = GetShootPosition();
				shootPoint += new Vector3 (0, 13, 0);
				SetFaceDirection (shootPoint);
				frontArmController.DrawGun (shootPoint, false);
				break;
			}
		}


		// Player input: a press aims and fires if allowFire is set, and a held button only
		// re-aims. The AI instead picks a new random target and asks to fire on every frame that
		// allowFire is set.
		if (playerType == PlayerType.Player) {
			if (Input.GetMouseButtonDown (0)) {
				OnMouseDown ();
			} else if (Input.GetMouseButton (0)) {
				OnMouseMove ();
			}
		} else if(dataCenter.allowFire){
			switch (DataCenter.CurentGameMode) {
			case GameMode.CareerMode:
			case GameMode.ChallengeMode:	
			case GameMode.FastMode: 
				var shootPoint = GetShootPosition();
				SetFaceDirection (shootPoint);
				frontArmController.DrawGun (shootPoint, true);
				break;
			}
		}
	}

	void OnMouseDown() {
		Vector3 tAxis = ScreenToWorld(Input.mousePosition);
		SetFaceDirection (tAxis);
		frontArmController.DrawGun (tAxis, dataCenter.allowFire);
	}

	void OnMouseMove()
	{
		Vector3 tAxis = ScreenToWorld(Input.mousePosition);
		SetFaceDirection (tAxis);
		frontArmController.DrawGun (tAxis, false);
	}

	/// <summary>
	/// Setting z to the camera distance makes ScreenToWorldPoint return a point on the fighter's
	/// depth plane.
	/// </summary>
	Vector3 ScreenToWorld(Vector3 tAxis) {
		tAxis.z = cameraDistance;
		Vector3 vAxis = mainCamera.ScreenToWorldPoint(tAxis);
		return vAxis;
	}

	/// <summary>
	/// Recurses through the whole hierarchy, changing only objects whose layer is still Default.
	/// </summary>
	public void SetLayerId(Transform tf, int layerId){
		if (tf.gameObject.layer == Utility.LayerId_Default) {
			tf.gameObject.layer = layerId;
		}
		foreach (Transform t in tf) {
			SetLayerId (t, layerId);
		}
	}

	/// <summary>
	/// Facing is frozen during animations and ragdoll. Otherwise a target left of the fighter's x
	/// mirrors the body root, and the arm controller is told the new direction.
	/// </summary>
	public void SetFaceDirection(Vector3 shootPoint){
		if (animationRunning || bodyStatus == BodyStatus.PhysicsEnable) {
			return;
		}
		if (shootPoint.x < transform.position.x) {
			faceDirection = Direction.Left;
			bodyRootTransform.localScale = FLIP_SCALER;
		} else {
			faceDirection = Direction.Right;
			bodyRootTransform.localScale = NO_FLIP_SCALER;
		}
		frontArmController.SetDirection (faceDirection);
	}
		
	/// <summary>
	/// While still alive, StandUp is scheduled for 3 seconds later; StandUp re-checks its own
	/// conditions. Each fall style sets a fixed trunk angle and pins the head joint by giving it
	/// equal min and max limits.
	/// </summary>
	private void EnablePhysics(){
		AudioManager.Instance.PlayTone(ToneType.bodyfall);
		if (bloodCount > 0) {
			Invoke ("StandUp", 3f);
		}

		switch (downStyle) {
		case PlayerDownStyle.FaceLeftUp:
			trunk.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 290));
			headJoint.limits = new JointAngleLimits2D(){ min = 40f, max = 40f};
			break;
		case PlayerDownStyle.FaceRightUp:
			trunk.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 70));
			headJoint.limits = new JointAngleLimits2D(){ min = -40f, max = -40f};
			break;
		case PlayerDownStyle.FaceLeftDown:
			trunk.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 45));
			headJoint.limits = new JointAngleLimits2D(){ min = -40f, max = -40f};
			break;
		case PlayerDownStyle.FaceRightDown:
			trunk.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 315));
			headJoint.limits = new JointAngleLimits2D(){ min = 40f, max = 40f};
			break;
		}

		// The trunk's position is frozen while alive so the body crumples in place; Dead later
		// removes the constraint. The front arm bones are not released here.
		trunk.Rgdbody2D.isKinematic = false;
		if (bloodCount > 0) {
			trunk.Rgdbody2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
		}
		head.Rgdbody2D.isKinematic = false;
		backBigarm.Rgdbody2D.isKinematic = false;
		backForearm.Rgdbody2D.isKinematic = false;

		frontThigh.Rgdbody2D.isKinematic = false;
		frontShank.Rgdbody2D.isKinematic = false;
		frontShose.Rgdbody2D.isKinematic = false;

		backThigh.Rgdbody2D.isKinematic = false;
		backShank.Rgdbody2D.isKinematic = false;
		backShose.Rgdbody2D.isKinematic = false;
	}

	/// <summary>
	/// The reverse of EnablePhysics, applied before a stand-up animation. Clearing the trunk
	/// constraints undoes the freeze that EnablePhysics set.
	/// </summary>
	private void DisablePhysics(){
		trunk.Rgdbody2D.isKinematic = true;
		trunk.Rgdbody2D.constraints = RigidbodyConstraints2D.None;

		head.Rgdbody2D.isKinematic = true;
		backBigarm.Rgdbody2D.isKinematic = true;
		backForearm.Rgdbody2D.isKinematic = true;

		frontThigh.Rgdbody2D.isKinematic = true;
		frontShank.Rgdbody2D.isKinematic = true;
		frontShose.Rgdbody2D.isKinematic = true;

		backThigh.Rgdbody2D.isKinematic = true;
		backShank.Rgdbody2D.isKinematic = true;
		backShose.Rgdbody2D.isKinematic = true;
	}

	/// <summary>
	/// Runs only for a left-facing fighter. It turns the mirrored rig into an unmirrored one with
	/// the same look, so physics works with positive scales.
	/// </summary>
	void Flip(){
		if (faceDirection != Direction.Left) {
			return;
		}
		bodyRootTransform.localScale = NO_FLIP_SCALER;

		// Each angle is reflected about its base: new = 2 * base - current. For example, base 90
		// and current 120 give 60.
		bodyRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.BodyBaseAngle - bodyRootTransform.localRotation.eulerAngles.z));
		headRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.HeadBaseAngle - headRootTransform.localRotation.eulerAngles.z));
		backBigarmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.BigarmBaseAngle - backBigarmRootTransform.localRotation.eulerAngles.z));
		backForearmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ForearmBaseAngle - backForearmRootTransform.localRotation.eulerAngles.z));

		frontThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ThighBaseAngle - frontThighRootTransform.localRotation.eulerAngles.z));
		frontShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ShankBaseAngle - frontShankRootTransform.localRotation.eulerAngles.z));
		frontShoseRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ShoseBaseAngle - frontShoseRootTransform.localRotation.eulerAngles.z));

		backThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ThighBaseAngle - backThighRootTransform.localRotation.eulerAngles.z));
		backShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ShankBaseAngle - backShankRootTransform.localRotation.eulerAngles.z));
		backShoseRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 2f * Utility.ShoseBaseAngle - backShoseRootTransform.localRotation.eulerAngles.z));

		trunk.transform.localScale = SPRITE_FLIP_SCALER;
		head.transform.localScale = SPRITE_FLIP_SCALER;
		backBigarm.transform.localScale = SPRITE_FLIP_SCALER;
		backForearm.transform.localScale = SPRITE_FLIP_SCALER;

		frontThigh.transform.localScale = SPRITE_FLIP_SCALER;
		frontShank.transform.localScale = SPRITE_FLIP_SCALER;
		frontShose.transform.localScale = SPRITE_FLIP_SCALER;

		backThigh.transform.localScale = SPRITE_FLIP_SCALER;
		backShank.transform.localScale = SPRITE_FLIP_SCALER;
		backShose.transform.localScale = SPRITE_FLIP_SCALER;

		// The shoes sit mirrored in both axes relative to their parent, so both local coordinates
		// are negated.
		Vector3 frontShosePos = frontShose.transform.localPosition;
		Vector3 backShosePos = backShose.transform.localPosition;
		frontShose.transform.localPosition = new Vector3 (-frontShosePos.x, -frontShosePos.y, frontShosePos.z);
		backShose.transform.localPosition = new Vector3 (-backShosePos.x, -backShosePos.y, backShosePos.z);

		// Limits [min, max] become [-max, -min]; for example [10, 80] becomes [-80, -10]. The
		// front joint's mirrored limits are copied to the back joint too, and the same is done for
		// the shanks.
		JointAngleLimits2D limit = frontForearmJoint.limits;
		float tmp = limit.min;
		limit.min = -limit.max;
		limit.max = -tmp;
		frontForearmJoint.limits = limit;
		backForearmJoint.limits = limit;

		limit = frontShankJoint.limits;
		tmp = limit.min;
		limit.min = -limit.max;
		limit.max = -tmp;
		frontShankJoint.limits = limit;
		backShankJoint.limits = limit;
	}

	/// <summary>
	/// Undoes the joint mirroring from Flip, because applying the same swap again restores [10, 80]
	/// from [-80, -10]. It only does this for left-facing fighters, which are the only ones Flip
	/// changes.
	/// </summary>
	private void BackToStartStatus(){
		trunk.BackToStartStatus ();
		head.BackToStartStatus ();

		backBigarm.BackToStartStatus ();
		backForearm.BackToStartStatus ();

		frontThigh.BackToStartStatus ();
		frontShank.BackToStartStatus ();
		frontShose.BackToStartStatus ();

		backThigh.BackToStartStatus ();
		backShank.BackToStartStatus ();
		backShose.BackToStartStatus ();

		if (faceDirection == Direction.Left) {
			var limit = frontForearmJoint.limits;
			var tmp = limit.min;
			limit.min = -limit.max;
			limit.max = -tmp;
			frontForearmJoint.limits = limit;
			backForearmJoint.limits = limit;

			limit = frontShankJoint.limits;
			tmp = limit.min;
			limit.min = -limit.max;
			limit.max = -tmp;
			frontShankJoint.limits = limit;
			backShankJoint.limits = limit;
		}
	}

	/// <summary>
	/// Writes the fixed standing pose. The front big arm differs by facing, and the other angles
	/// equal the values BodyMoveDuringGunMove produces at an arm angle of 0.
	/// </summary>
	private void SetBodyStartStatus(){
		if (faceDirection == Direction.Left) {
			frontBigarmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 321f));
		} else {
			frontBigarmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 219f));
		}
		rotationBaseLeft = Quaternion.Euler (new Vector3 (0, 0, 129f));
		rotationBaseRight = Quaternion.Euler (new Vector3 (0, 0, 219f));

		frontForearmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 90));

		backBigarmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 176));
		backForearmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 75));

		frontThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 212.5f));
		frontShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 327.84f));
		frontShoseRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 74.23f));

		backThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 163.93f));
		backShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 327.46f));
		backShoseRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 98.99f));
	}

	/// <summary>
	/// Bends the back arm and both legs in proportion to how far the front arm is raised. It runs
	/// only in the NoShot state with no animation playing.
	/// </summary>
	private void BodyMoveDuringGunMove(){
		if (animationRunning || bodyStatus != BodyStatus.NoShot) {
			return;
		}
		float angle = 0;
		if (faceDirection == Direction.Left) {
			// Quaternion.Angle gives 0..180 degrees. Left-facing fighters measure from the
			// 129-degree base and use 180 minus that value.
			angle = Quaternion.Angle (rotationBaseLeft, frontBigarmRootTransform.localRotation);
			angle = 180 - angle;
		} else {
			angle = Quaternion.Angle (rotationBaseRight, frontBigarmRootTransform.localRotation);
		}

		// Each joint moves by the arm angle divided by its own ratio. Example facing right with
		// the arm at 255 degrees: angle 36 gives a back big arm of 176 - 22.09 = 153.91 and a back
		// thigh of 163.93 + 3 = 166.93.
		float temp = 176 - angle / 1.63f;
		backBigarmRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));

		temp = 163.93f + angle / 12f;
		backThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));

		temp = 327.46f - angle / 8.2f;
		backShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));

		temp = 98.99f - angle / 18f;
		backShoseRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));

		temp = 212.5f + angle / 18f;
		frontThighRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));

		temp = 327.84f - angle / 10;
		frontShankRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, temp));
	}

	/// <summary>
	/// Works only while the hat is still attached and kinematic, and clears the reference
	/// afterwards so it happens once. The hat is moved to the splatter layer and piece sorting
	/// layer, then pushed diagonally upward with a magnitude of 3. The second force is applied at
	/// the world origin and so also adds torque.
	/// </summary>
	private void HatOff(bool bulletFaceRight){
		if (hat != null && hat.Rgdbody2D.isKinematic) {
			hat.transform.SetParent (null);
			hat.Rgdbody2D.isKinematic = false;
			hat.gameObject.layer = Utility.LayerId_SplaterStuff;
			hat.SpriteRenderer.GetComponent<SpriteRenderer> ().sortingLayerID = Utility.SortingLayerId_Piece;

			Vector3 force;
			if (bulletFaceRight) {
				force = new Vector3 (-1, 1, 0).normalized;
			} else {
				force = new Vector3 (1, 1, 0).normalized;
			}
			hat.Rgdbody2D.AddForce (force * 3);
			hat.Rgdbody2D.AddForceAtPosition (force, Vector3.zero);

			hat = null;
		}
	}

	/// <summary>
	/// Opponents in the prop modes ignore callbacks and keep animating. Otherwise the animator
	/// stops and the finished clip decides the next bodyStatus.
	/// </summary>
	public void AnimationCallback(AnimationType animationType){
		if (playerType == PlayerType.Opponent) {
			switch(DataCenter.CurentGameMode){
			case GameMode.ShotAppleMode:
			case GameMode.SwingBottleMode:
			case GameMode.ShotThrowBottleMode:
			case GameMode.ShotKnifeMode:
				return;
			default:
				break;
			}
		} 
	
		animator.enabled = false;
		animationRunning = false;

		// FaceLeftDown is the default for clip types that set no style of their own.
		downStyle = PlayerDownStyle.FaceLeftDown;
		switch (animationType) {
		case AnimationType.HeadShot:
			bodyStatus = BodyStatus.PhysicsEnable;
			// Falls mirror a left-facing rig with Flip and then set the trunk root to 0 or 180
			// degrees to choose face up or face down. downStyle is set before EnablePhysics
			// because EnablePhysics reads it.
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.identity;

				downStyle = PlayerDownStyle.FaceLeftUp;
			} else {

				downStyle = PlayerDownStyle.FaceRightUp;
			}
			EnablePhysics ();
			break;

		case AnimationType.HeadShotBack:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180));

				downStyle = PlayerDownStyle.FaceLeftDown;
			} else {

				downStyle = PlayerDownStyle.FaceRightDown;

			}
			EnablePhysics ();
			break;

		// Trunk and thigh hits without a fall only record the state; later hits read it to choose
		// a harder reaction.
		case AnimationType.TrunkUpShot:
			bodyStatus = BodyStatus.TrunkUpShot;
			break;
		case AnimationType.TrunkDownShot:
			bodyStatus = BodyStatus.TrunkDownShot;
			break;
		case AnimationType.TrunkShotDown:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.identity;
				downStyle = PlayerDownStyle.FaceLeftUp;
			}
			else
			{
				downStyle = PlayerDownStyle.FaceRightUp;
			}
			EnablePhysics ();
			break;
		case AnimationType.TrunkShotDownBack:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
				downStyle = PlayerDownStyle.FaceLeftDown;
			}
			else
			{
				downStyle = PlayerDownStyle.FaceRightDown;
			}
			EnablePhysics ();
			break;
		case AnimationType.ThighShot:
			bodyStatus = BodyStatus.ThighShot;
			break;
		case AnimationType.ShankShot:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.Euler(new Vector3 (0, 0, 180));
				downStyle = PlayerDownStyle.FaceLeftDown;
			} else {
				downStyle = PlayerDownStyle.FaceRightDown;
			}
			EnablePhysics ();
			break;
		case AnimationType.ShankShotBack:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.identity;
				downStyle = PlayerDownStyle.FaceLeftUp;
			} else {
				downStyle = PlayerDownStyle.FaceRightUp;
			}
			EnablePhysics ();
			break;
		// Ends the recovery: the fighter is back in the NoShot state and the trunk root returns to
		// its origin.
		case AnimationType.StandUp:
			bodyStatus = BodyStatus.NoShot;
			trunkRootTransform.localPosition = Vector3.zero;
			break;
		case AnimationType.KneelShot:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.identity;

				downStyle = PlayerDownStyle.FaceLeftUp;
			} else {

				downStyle = PlayerDownStyle.FaceRightUp;
			}
			EnablePhysics ();
			break;
		case AnimationType.KneelShotBack:
			bodyStatus = BodyStatus.PhysicsEnable;
			if (faceDirection == Direction.Left) {
				Flip ();
				trunkRootTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180));

				downStyle = PlayerDownStyle.FaceLeftDown;
			} else {

				downStyle = PlayerDownStyle.FaceRightDown;

			}
			EnablePhysics ();
			break;
		}
	}

	/// <summary>
	/// Knocks the hat along the projectile velocity. Once the hat is non-kinematic, the guard makes
	/// both this method and HatOff skip it.
	/// </summary>
	public void HatShot (Projectile proj)
	{
		if (hat != null && hat.Rgdbody2D.isKinematic) {
			hat.transform.SetParent (null);
			hat.Rgdbody2D.isKinematic = false;
			hat.SpriteRenderer.GetComponent<SpriteRenderer> ().sortingLayerName = "piece";

			hat.Rgdbody2D.AddForce (proj.VelocityBase * 5);
			hat.Rgdbody2D.AddForceAtPosition (proj.VelocityBase, Vector3.zero);
		}
	}

	/// <summary>
	/// The bullet counts as moving right when its velocity has a positive x. Wound processing runs
	/// before any state check, so wounds accumulate even during animations and ragdoll.
	/// </summary>
	public void HeadShot(Projectile proj){
		bool bulletFaceRight = Vector3.Dot (proj.VelocityBase, Vector3.right) > 0 ? true : false;
		HeadShotWoundDeal (proj);

		// While busy or ragdolled, a hit only shows a small splatter facing back along the bullet
		// path.
		if (animationRunning || bodyStatus == BodyStatus.PhysicsEnable) {
			Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, proj.transform.position, rotation, woundConfig.bloodColor);
			return;
		}

		if (faceDirection == Direction.Left) {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterHigh, proj.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterHigh, proj.transform.position, Quaternion.identity, woundConfig.bloodColor);
		}


		animationRunning = true;

		HatOff (bulletFaceRight);

		animator.enabled = true;
		// A kneeling fighter slides 2 units along the bullet over 2/3 s. Otherwise it moves a 0.3
		// nudge over 1/30 s, then 1.71 more over 1/3 s, 2.01 units in total. The _back clip plays
		// when the bullet travels the same way the fighter faces.
		switch(bodyStatus){
		case BodyStatus.ThighShot:
			float valueXShift;
			if (bulletFaceRight) {
				valueXShift = 2;
			} else {
				valueXShift = -2;
			}
			transform.DOBlendableMoveBy (new Vector3 (valueXShift, 0f, 0f), 2f / 3f);

			if (faceDirection == Direction.Left) {
				if (bulletFaceRight) {
					animator.Play ("kneelshot");
				} else {
					animator.Play ("kneelshot_back");
				}
			} else {
				if (bulletFaceRight) {
					animator.Play ("kneelshot_back");
				} else {
					animator.Play ("kneelshot");
				}
			}
			break;
		default:
			float valueX, valueY;
			if (bulletFaceRight) {
				valueX = 0.3f;
				valueY = 1.71f;
			} else {
				valueX = -0.3f;
				valueY = -1.71f;
			}
			Sequence sequence = DOTween.Sequence ();
			sequence.Append (transform.DOBlendableMoveBy (new Vector3 (valueX, 0f, 0f), 1f / 30f))
				.Insert (1f / 30f, 
					transform.DOBlendableMoveBy (new Vector3 (valueY, 0f, 0f), 1f / 3f));

			if (faceDirection == Direction.Left) {
				if (bulletFaceRight) {
					animator.Play ("headshot");
				} else {
					animator.Play ("headshot_back");
				}
			} else {
				if (bulletFaceRight) {
					animator.Play ("headshot_back");
				} else {
					animator.Play ("headshot");
				}
			}
			break;
		}
	}

	/// <summary>
	/// The hit direction is measured in head space: a point a little ahead along the velocity is
	/// turned into an angle from local up, 0..360 degrees. Example: a local vector pointing left
	/// gives 90, which marks overlay 1.
	/// </summary>
	void HeadShotWoundDeal(Projectile proj){
		--headShotBulletNeed;
	
		Vector3 velocityInAnotherAxis = head.transform.InverseTransformPoint (proj.transform.position + proj.VelocityBase * 0.1f);
		float angle = Quaternion.FromToRotation (Vector3.up, velocityInAnotherAxis).eulerAngles.z;
		// Below level 3, the quadrant selects which of the four overlays gets a blood mark: 0-90,
		// 90-180, 180-250, or the rest.
		if (headWoundLevel < 3) {
			if (angle >= 0 && angle < 90) {
				woundConfig.headSpriteRender0.sprite = woundObjectUnion.bloodCharlet0;
			} else if (angle >= 90 && angle < 180) {
				woundConfig.headSpriteRender1.sprite = woundObjectUnion.bloodCharlet1;
			} else if (angle >= 180 && angle < 250) {
				woundConfig.headSpriteRender2.sprite = woundObjectUnion.bloodCharlet2;
			} else {
				woundConfig.headSpriteRender3.sprite = woundObjectUnion.bloodCharlet3;
			}
		}

		// A dead fighter jumps straight to level 4 and is forced to advance on this hit, which
		// reaches the explode branch below.
		if (bloodCount <= 0 && headWoundLevel < 4) {
			headWoundLevel = 4;
			headShotBulletNeed = -1;
		}

		// An extra splatter is spawned only when the array has an entry for the current level, so
		// shorter arrays skip the higher levels.
		if (headShotBulletNeed < 0) {			
			if (headExtraSplaterArray.Length > headWoundLevel) {
				headExtraSplaterArray [headWoundLevel].Splater (woundConfig.headBaseSpriteRender.transform);
			}

			switch (headWoundLevel) {
			case 0:
				headWoundLevel = 1;
				break;
			case 1:
				// Level 1 replaces the base head sprite according to the hit angle and hides the
				// overlays that the new sprite covers.
				if (angle >= 0 && angle < 180) {
					woundConfig.headBaseSpriteRender.sprite = headWoundBaseSprite [2];
					woundConfig.headSpriteRender0.enabled = woundConfig.headSpriteRender1.enabled = false;
				} else if (angle >= 180 && angle < 250) {
					woundConfig.headBaseSpriteRender.sprite = headWoundBaseSprite [1];
					woundConfig.headSpriteRender2.enabled = false;
				} else {
					woundConfig.headBaseSpriteRender.sprite = headWoundBaseSprite [0];
					woundConfig.headSpriteRender3.enabled = false;
				}

				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}

				headWoundLevel = 2;
				break;
			case 2:
				woundConfig.headBaseSpriteRender.sprite = headWoundBaseSprite [3];
				woundConfig.headSpriteRender0.enabled = woundConfig.headSpriteRender1.enabled = false;
				woundConfig.headSpriteRender2.enabled = woundConfig.headSpriteRender3.enabled = false;

				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				headWoundLevel = 3;
				break;
			case 3:
				this.head.GetComponent<SpriteRenderer> ().enabled = false;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, woundConfig.headBaseSpriteRender.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				headWoundLevel = 4;
				break;
			// An alive fighter at level 4 drops back to 3. The head then keeps cycling between 3
			// and 4 until it dies, and then it explodes at level 5. Level 5 has no case, so later
			// advances only reset the counter.
			case 4:
				if (bloodCount > 0) {
					headWoundLevel = 3;
					headShotBulletNeed = woundConfig.HeadShootBullet;
				} else {
					woundConfig.headRootTransform.gameObject.SetActive (false);
					woundObjectUnion.skullExplodeSplaters.OrganSplater (head.transform,woundConfig.bloodColor);
					headWoundLevel = 5;
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodExplode, woundConfig.headBaseSpriteRender.transform.position, Quaternion.identity, woundConfig.bloodColor);
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSpray1, trunk.transform.TransformPoint(new Vector3(0, 1.3f, 0)), Quaternion.Euler(new Vector3(0, 0, 60)), woundConfig.bloodColor, trunk.transform);
				}

				break;
			}

			// The reset applies after every advance, including the case-4 reset above.
			headShotBulletNeed = woundConfig.HeadShootBullet;
		}
	}

	/// <summary>
	/// Mirrors HeadShot, but the trunk angle picks the reaction: (0, 180] falls with
	/// trunkshotdown_back. Other angles flinch unless already trunk-hit or dead, in which case they
	/// fall. Example: a local left vector gives 90, a fall.
	/// </summary>
	public void TrunkShot(Projectile proj){
		bool bulletFaceRight = Vector3.Dot (proj.VelocityBase, Vector3.right) > 0 ? true : false;
		TrunkShotWoundDeal (proj);
		if (animationRunning || bodyStatus == BodyStatus.PhysicsEnable) {
			Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, proj.transform.position, rotation, woundConfig.bloodColor);
			return;
		}

		if (faceDirection == Direction.Left) {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterMedium, proj.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterMedium, proj.transform.position, Quaternion.identity, woundConfig.bloodColor);
		}

		animationRunning = true;

		Vector3 velocityInAnotherAxis = trunk.transform.InverseTransformPoint (proj.transform.position + proj.VelocityBase * 0.1f);
		float angle = Quaternion.FromToRotation (Vector3.up, velocityInAnotherAxis).eulerAngles.z;

		HatOff (bulletFaceRight);

		animator.enabled = true;
		float valueX = 0;
		float valueY = 0;
		float valueTime = 0;
		string aniMame;
		switch (bodyStatus) {
		case BodyStatus.ThighShot:
			if (bulletFaceRight) {
				valueX = 2;
			} else {
				valueX = -2;
			}
			transform.DOBlendableMoveBy (new Vector3 (valueX, 0f, 0f), 2f / 3f);
			if (faceDirection == Direction.Left) {
				if (bulletFaceRight) {
					animator.Play ("kneelshot");
				} else {
					animator.Play ("kneelshot_back");
				}
			} else {
				if (bulletFaceRight) {
					animator.Play ("kneelshot_back");
				} else {
					animator.Play ("kneelshot");
				}
			}
			break;
		default:
			if (angle > 0 && angle <= 180) {				
				aniMame = "trunkshotdown_back";
				if (bulletFaceRight) {
					valueX = 0.3f;
					valueY = 1.76f;
				} else {
					valueX = -0.3f;
					valueY = -1.76f;
				}
				// Falls slide over 1 s; flinches slide a shorter distance over 4/9 s. An angle of
				// exactly 0 lands in the last branch.
				valueTime = 1;
			} else if (angle > 180 && angle <= 270) {
				if (bodyStatus == BodyStatus.TrunkUpShot || bodyStatus == BodyStatus.TrunkDownShot || bloodCount <= 0) {	
					aniMame = "trunkshotdown";
					if (bulletFaceRight) {
						valueX = 0.3f;
						valueY = 2.96f;
					} else {
						valueX = -0.3f;
						valueY = -2.96f;
					}
					valueTime = 1;
				} else {
					aniMame = "trunkdownshot";
					if (bulletFaceRight) {
						valueX = 0.3f;
						valueY = 2.11f;
					} else {
						valueX = -0.3f;
						valueY = -2.11f;
					}
					valueTime = 4f/9f;
				}
			} else {
				if (bodyStatus == BodyStatus.TrunkUpShot || bodyStatus == BodyStatus.TrunkDownShot || bloodCount <= 0) {
					aniMame = "trunkshotdown";
					if (bulletFaceRight) {
						valueX = 0.3f;
						valueY = 2.96f;
					} else {
						valueX = -0.3f;
						valueY = -2.96f;
					}
					valueTime = 1;
				} else {
					aniMame = "trunkupshot";
					if (bulletFaceRight) {
						valueX = 0.3f;
						valueY = 2.11f;
					} else {
						valueX = -0.3f;
						valueY = -2.11f;
					}
					valueTime = 4f/9f;
				}			
			}

			Sequence sequence = DOTween.Sequence ();
			sequence.Append (transform.DOBlendableMoveBy (new Vector3 (valueX, 0f, 0f), 1f / 30f))
				.Insert (1f / 30f, 
					transform.DOBlendableMoveBy (new Vector3 (valueY, 0f, 0f), valueTime));

			animator.Play (aniMame);
			break;
		}
	}

	/// <summary>
	/// Below level 2 the overlays take blood marks; at level 2 they take trunk marks. The same four
	/// angle quadrants as the head are used, split at 270 instead of 250.
	/// </summary>
	void TrunkShotWoundDeal(Projectile proj){
		--trunkShotBulletNeed;
	
		Vector3 velocityInAnotherAxis = trunk.transform.InverseTransformPoint (proj.transform.position + proj.VelocityBase * 0.1f);
		float angle = Quaternion.FromToRotation (Vector3.up, velocityInAnotherAxis).eulerAngles.z;
		if (trunkWoundLevel < 3) {
			if (angle >= 0 && angle < 90) {
				if (trunkWoundLevel < 2) {
					woundConfig.trunkSpriteRender0.sprite = woundObjectUnion.bloodCharlet0;
				} else {
					woundConfig.trunkSpriteRender0.sprite = woundObjectUnion.trunkCharlet0;
				}
			} else if (angle >= 90 && angle < 180) {
				if (trunkWoundLevel < 2) {
					woundConfig.trunkSpriteRender1.sprite = woundObjectUnion.bloodCharlet1;
				} else {
					woundConfig.trunkSpriteRender1.sprite = woundObjectUnion.trunkCharlet1;
				}
			} else if (angle >= 180 && angle < 270) {
				if (trunkWoundLevel < 2) {
					woundConfig.trunkSpriteRender2.sprite = woundObjectUnion.bloodCharlet2;
				} else {
					woundConfig.trunkSpriteRender2.sprite = woundObjectUnion.trunkCharlet2;
				}
			} else {
				if (trunkWoundLevel < 2) {
					woundConfig.trunkSpriteRender3.sprite = woundObjectUnion.bloodCharlet3;
				} else {
					woundConfig.trunkSpriteRender3.sprite = woundObjectUnion.trunkCharlet3;
				}
			}
		}

		// A dead fighter is forced to level 3 and advances on this hit, which reaches the explode
		// branch.
		if(bloodCount <= 0 && trunkWoundLevel < 3){
			trunkWoundLevel = 3;
			trunkShotBulletNeed = -1;
		}

		if (trunkShotBulletNeed < 0) {
			if (trunkExtraSplaterArray.Length > trunkWoundLevel) {
				trunkExtraSplaterArray [trunkWoundLevel].Splater (trunk.transform);
			}
			switch (trunkWoundLevel) {
			case 0:
				trunkWoundLevel = 1;
				break;
			case 1:
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, trunk.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, trunk.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				trunkWoundLevel = 2;
				break;
			// Level 2 hides the four overlays and shows the fifth trunk sprite.
			case 2:
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, trunk.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, trunk.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				trunkWoundLevel = 3;
				woundConfig.trunkSpriteRender0.gameObject.SetActive (false);
				woundConfig.trunkSpriteRender1.gameObject.SetActive (false);
				woundConfig.trunkSpriteRender2.gameObject.SetActive (false);
				woundConfig.trunkSpriteRender3.gameObject.SetActive (false);
				woundConfig.trunkSpriteRender4.sprite = woundObjectUnion.trunkCharlet4;
				break;
			// Alive, the trunk stays at level 3. Dead, it explodes and reaches level 4, which has
			// no case.
			case 3:
				if (bloodCount > 0) {
					trunkWoundLevel = 3;
					trunkShotBulletNeed = woundConfig.TrunkShootBullet;
				} else {
					woundObjectUnion.trunkExplodeSplaters.OrganSplater (trunk.transform,woundConfig.bloodColor);

					trunkWoundLevel = 4;
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodExplode, trunk.transform.position, Quaternion.identity, woundConfig.bloodColor);
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSpray1, trunk.transform.position, Quaternion.Euler(new Vector3(0, 0, 90)), woundConfig.bloodColor, trunk.transform);
					woundConfig.trunkSpriteRender0.gameObject.SetActive (false);
					woundConfig.trunkSpriteRender1.gameObject.SetActive (false);
					woundConfig.trunkSpriteRender2.gameObject.SetActive (false);
					woundConfig.trunkSpriteRender3.gameObject.SetActive (false);
					woundConfig.trunkSpriteRender4.sprite = woundObjectUnion.trunkCharlet4;
				}
				break;
			}
			trunkShotBulletNeed = woundConfig.TrunkShootBullet;
		}
	}

	/// <summary>
	/// Limb wounds have three sprite steps. At level 3 no case matches, and further advances only
	/// reset the counter. Hits that do not advance show a low splatter at the thigh, and every hit
	/// then goes on to the thigh reaction.
	/// </summary>
	public void FrontThighShot(Projectile proj){
		Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);
		--frontThighShotBulletNeed;
		if (frontThighShotBulletNeed < 0) {
			switch (frontThighWoundLevel) {
			case 0:
				woundConfig.frontThighWoundSpriteRender.sprite = woundObjectUnion.limb0;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontThighWoundLevel = 1;
				break;
			case 1:
				woundConfig.frontThighWoundSpriteRender.sprite = woundObjectUnion.limb1;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontThighWoundLevel = 2;
				break;
			case 2:
				woundConfig.frontThighWoundSpriteRender.sprite = woundObjectUnion.limb2;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontThighWoundLevel = 3;
				break;
			}
			frontThighShotBulletNeed = woundConfig.ThighShootBullet;
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, frontThigh.transform.position, rotation, woundConfig.bloodColor);
		}
		ThighShot (proj);
	}

	/// <summary>
	/// Same wound steps as the front thigh, using the back thigh's own counters and wound sprite.
	/// </summary>
	public void BackThighShot(Projectile proj){
		Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);

		--backThighShotBulletNeed;
		if (backThighShotBulletNeed < 0) {
			switch (backThighWoundLevel) {
			case 0:
				woundConfig.backThighWoundSpriteRender.sprite = woundObjectUnion.limb0;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backThighWoundLevel = 1;
				break;
			case 1:
				woundConfig.backThighWoundSpriteRender.sprite = woundObjectUnion.limb1;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backThighWoundLevel = 2;
				break;
			case 2:
				woundConfig.backThighWoundSpriteRender.sprite = woundObjectUnion.limb2;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backThigh.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backThighWoundLevel = 3;
				break;
			}
			backThighShotBulletNeed = woundConfig.ThighShootBullet;
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, backThigh.transform.position, rotation, woundConfig.bloodColor);
		}
		ThighShot (proj);
	}

	/// <summary>
	/// Same wound steps as the thighs, using the shank counters; every hit then goes on to the
	/// shank reaction.
	/// </summary>
	public void FrontShankShot(Projectile proj){
		Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);

		--frontShankShotBulletNeed;
		if (frontShankShotBulletNeed < 0) {
			switch (frontShankWoundLevel) {
			case 0:
				woundConfig.frontShankWoundSpriteRender.sprite = woundObjectUnion.limb0;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontShankWoundLevel = 1;
				break;
			case 1:
				woundConfig.frontShankWoundSpriteRender.sprite = woundObjectUnion.limb1;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontShankWoundLevel = 2;
				break;
			case 2:
				woundConfig.frontShankWoundSpriteRender.sprite = woundObjectUnion.limb2;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, frontShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				frontShankWoundLevel = 3;
				break;
			}
			frontShankShotBulletNeed = woundConfig.ShankShootBullet;
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, frontShank.transform.position, rotation, woundConfig.bloodColor);
		}
		ShankShot (proj);
	}

	/// <summary>
	/// Same as the front shank, but with the back shank's counters and wound sprite.
	/// </summary>
	public void BackShankShot(Projectile proj){
		Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);

		--backShankShotBulletNeed;
		if (backShankShotBulletNeed < 0) {
			switch (backShankWoundLevel) {
			case 0:
				woundConfig.backShankWoundSpriteRender.sprite = woundObjectUnion.limb0;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backShankWoundLevel = 1;
				break;
			case 1:
				woundConfig.backShankWoundSpriteRender.sprite = woundObjectUnion.limb1;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backShankWoundLevel = 2;
				break;
			case 2:
				woundConfig.backShankWoundSpriteRender.sprite = woundObjectUnion.limb2;
				if (faceDirection == Direction.Left) {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.Euler(0, 0, 180), woundConfig.bloodColor);
				} else {
					EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterSuperHigh, backShank.transform.position, Quaternion.identity, woundConfig.bloodColor);
				}
				backShankWoundLevel = 3;
				break;
			}
			backShankShotBulletNeed = woundConfig.ShankShootBullet;
		} else {
			EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, backShank.transform.position, rotation, woundConfig.bloodColor);
		}
		ShankShot(proj);
	}

	/// <summary>
	/// A first thigh hit while alive plays "thighshot". Its callback records the ThighShot state,
	/// so the next thigh, head or trunk hit plays a kneel fall. A dead fighter goes straight to the
	/// kneel fall.
	/// </summary>
	public void ThighShot(Projectile proj){
		if (animationRunning || bodyStatus == BodyStatus.PhysicsEnable) {
			return;
		}

		animationRunning = true;
		animator.enabled = true;

		if (bloodCount <= 0) {
			bodyStatus = BodyStatus.ThighShot;
		}

		switch(bodyStatus){
		case BodyStatus.ThighShot:
			bool bulletFaceRight = Vector3.Dot (proj.VelocityBase, Vector3.right) > 0 ? true : false;

			HatOff (bulletFaceRight);

			float valueX;
			if (bulletFaceRight) {
				valueX = 2;
			} else {
				valueX = -2;
			}
			transform.DOBlendableMoveBy (new Vector3 (valueX, 0f, 0f), 2f / 3f);
			if (faceDirection == Direction.Left) {
				if (bulletFaceRight) {
					animator.Play ("kneelshot");
				} else {
					animator.Play ("kneelshot_back");
				}
			} else {
				if (bulletFaceRight) {
					animator.Play ("kneelshot_back");
				} else {
					animator.Play ("kneelshot");
				}
			}
			break;
		default:
			animator.Play ("thighshot");
			break;
		}
	}

	/// <summary>
	/// Always splatters at the projectile, even when the caller has already splattered at the
	/// shank. Then, if free, it nudges 0.3 units over 1/30 s and plays the shank fall.
	/// </summary>
	public void ShankShot(Projectile proj){
		Quaternion rotation = Quaternion.FromToRotation (Vector3.right, proj.VelocityBase * -1);
		EffectManager.Instance.PlayBloodEffect (EffectManager.EffectType.BloodSplaterLow, proj.transform.position, rotation, woundConfig.bloodColor);
		if (animationRunning || bodyStatus == BodyStatus.PhysicsEnable) {
			return;
		}

		animationRunning = true;

		bool bulletFaceRight = Vector3.Dot (proj.VelocityBase, Vector3.right) > 0 ? true : false;
		HatOff (bulletFaceRight);

		animator.enabled = true;

		float valueX;
		if (bulletFaceRight) {
			valueX = 0.3f;
		} else {
			valueX = -0.3f;
		}
		transform.DOBlendableMoveBy (new Vector3 (valueX, 0f, 0f), 1f / 30f);
		if (faceDirection == Direction.Left) {
			if (bulletFaceRight) {
				animator.Play ("shankshot");
			} else {
				animator.Play ("shankshot_back");
			}
		} else {
			if (bulletFaceRight) {
				animator.Play ("shankshot_back");
			} else {
				animator.Play ("shankshot");
			}
		}
	}

	/// <summary>
	/// Usually invoked 3 s after EnablePhysics. It does nothing unless the fighter is ragdolled,
	/// not animating and alive. Opponents in the prop modes stay down.
	/// </summary>
	public void StandUp(){
		if(animationRunning || bodyStatus != BodyStatus.PhysicsEnable || bloodCount <= 0){
			return;
		}

		if (playerType == PlayerType.Opponent) {
			switch (DataCenter.CurentGameMode) {
			case GameMode.ShotAppleMode:
			case GameMode.SwingBottleMode:
			case GameMode.ShotThrowBottleMode:
			case GameMode.ShotKnifeMode:
				return;
			default:
				break;
			}
		} 
		animationRunning = true;
		animator.enabled = true;
		switch (downStyle) {
		case PlayerDownStyle.FaceLeftDown:
			DisablePhysics ();
			// The left styles restore the mirror that Flip removed before the fall.
			bodyRootTransform.localScale = FLIP_SCALER;
			animator.Play ("standup_facedown");
			break;
		case PlayerDownStyle.FaceLeftUp:
			DisablePhysics ();
			bodyRootTransform.localScale = FLIP_SCALER;
			animator.Play ("standup_faceup");
			break;
		case PlayerDownStyle.FaceRightDown:
			DisablePhysics ();
			animator.Play ("standup_facedown");
			break;
		case PlayerDownStyle.FaceRightUp:
			DisablePhysics ();
			animator.Play ("standup_faceup");
			break;
		}

		// The position tween back to the start point begins 1/15 s in and lasts 0.1 s.
		Sequence sequence = DOTween.Sequence ();
		sequence.Insert (1f/15f, transform.DOLocalMove (startPosition, 0.1f));

		BackToStartStatus ();
	}

	/// <summary>
	/// Runs once. It loosens the pinned head joint to ±40 degrees and frees the trunk so the body
	/// can fall, then zooms the camera on the fighter.
	/// </summary>
	void Dead(){
		if (isDead) {
			return;
		}

		isDead = true;

		headJoint.limits = new JointAngleLimits2D () { min = -40f, max = 40f };

		trunk.Rgdbody2D.constraints = RigidbodyConstraints2D.None;

		CameraMove.Instance.StartZoom (transform.position);
	}


	public void ChangeGun(PlayerType type, int gunId){
		frontArmController.ChangeGun (type, gunId);
	}

	/// <summary>
	/// Disables the current arm and activates the under-trunk one. The root references are
	/// repointed so later posing drives the new arm.
	/// </summary>
	public void ChangeFrontArm(){
		frontArmController.gameObject.SetActive (false);

		frontArmController = frontBigarmUnderTrunk.GetComponent<ArmController> ();
		frontArmController.gameObject.SetActive (true);

		frontBigarmRootTransform = frontBigarmUnderTrunk;
		frontForearmRootTransform = frontForearmUnderTrunk;		
	}

	public void StartThrowWeapen(){
		ChangeFrontArm ();

		// The animator may not be cached yet if this runs before Start, so it is looked up here.
		if (animator == null) {
			animator = transform.Find("player").GetComponent<Animator>();
		}
		if (DataCenter.CurentGameMode == GameMode.ShotAppleMode) {
			animator.SetBool ("throw_apple", true);
		} else {
			animator.SetBool ("throw_weapen", true);
		}

	}

	public void StopThrowWeapen(){
		if (animator == null) {
			animator = transform.Find("player").GetComponent<Animator>();
		}
		if (DataCenter.CurentGameMode == GameMode.ShotAppleMode) {
			animator.SetBool ("throw_apple", false);
		} else {
			animator.SetBool ("throw_weapen", false);
		}
	}

	/// <summary>
	/// Picks one of 4 yells from a character bank: 9 male banks or 2 female ones. Example: male
	/// charactorId 11 gives bank 11 % 9 = 2, tones maleyell1 + 8 to + 11.
	/// </summary>
	public void ShootYell(){
		int charactorIndex = 0;
		int valueIndex = Random.Range (0, 4);
		if (!female) {
			charactorIndex = charactorId % 9;
			AudioManager.Instance.PlayTone (ToneType.maleyell1+charactorIndex*4+valueIndex);
		} else {
			charactorIndex = charactorId % 2;
			AudioManager.Instance.PlayTone (ToneType.femaleyell1+charactorIndex*4+valueIndex);
		}
	}
}
