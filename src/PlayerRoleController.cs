/*
 * Shows the chosen character in the home scene by building one PlayerController per player id on
 * demand and keeping only the current one active. It drives that character's Animator through a
 * single coroutine handle, so each new animation stops the previous one. Start caches GameData and
 * creates the profile's player and gun, and OnPlayerChange and OnGunChange swap them later. Every
 * non-idle animation falls back to the repeating Special idle after its set time.
 */
using UnityEngine;
using System.Collections;

//玩家角色动画播放管理
public enum PlayerAnimationType
{
    Special,//普通待机动画，每隔一段时间随机
    ShowGun,
    Victory,
    Fail
}

public class PlayerRoleController : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy, so callers see null once this object is gone.
    /// </summary>
    public static PlayerRoleController Instance;

    public RuntimeAnimatorController runtimeController;

    //随机待机动画间隔
    public float specialTime = 1.5f;

    //展示枪的时间
    public float showGunTime = 2.0f;

    //胜利和失败状态持续时间
    public float victoryAndFailTime = 2.0f;

    private PlayerController controller;

    private Transform playerTransform;

    private Animator ani;

    /// <summary>
    /// Placeholder values; FirstCreatePlayer replaces both from the current profile before anything
    /// is created.
    /// </summary>
    private int playerId = 5;//当前玩家id
    private int gunId = 0;//当前玩家所带的枪

    /// <summary>
    /// The one running animation coroutine; PlayAnimation stops it before starting another, and
    /// PlaySpecialAnimation replaces it each time it restarts itself.
    /// </summary>
    private Coroutine currentAnimationCoroutine = null;

	void Awake()
	{
		Instance = this;
	}

    void OnDestroy()
    {
        Instance = null;
    }

    public Transform PlayerTransform
    {
        get { return playerTransform; }
    }

    void Start()
    {
        gameData = DataCenter.Instance.GameData;
        // One slot per playerInfoArray entry, indexed by player id; a slot stays null until that
        // player is first shown.
        controllerArray = new PlayerController[DataCenter.Instance.GameData.playerInfoArray.Length];
        FirstCreatePlayer();
    }

    //在HomeScene下的创建角色
    public void FirstCreatePlayer()
    {
        DataCenter.CurentGameMode = GameMode.HomeSceneMode;

        playerId = DataCenter.Instance.CurrentProfile.Playerid;//这个数据应该从数据管理类中获取到
        gunId = DataCenter.Instance.CurrentProfile.Weapenid;//这个数据应该从数据管理类中获取到

        GeneratePlayerController(playerId);
        PlayAnimation(PlayerAnimationType.Special);//生成角色之后，播放待机动画
    }

    public void OnPlayerChange(int pid)
    {
        GeneratePlayerController(pid);
        PlayAnimation(PlayerAnimationType.Special);//生成角色之后，播放待机动画
    }

    /// <summary>
    /// Runs only when started as a coroutine: the ShowGun animation begins, then one frame later
    /// the gun is swapped and recorded.
    /// </summary>
    public IEnumerator OnGunChange(int gid)
    {
        PlayAnimation(PlayerAnimationType.ShowGun);
        yield return null;
        controller.ChangeGun(PlayerType.Player, gid);
        gunId = gid;
    }

    PlayerController[] controllerArray;

    GameData gameData;

    //创建模型
    void GeneratePlayerController(int pid)
    {
        // Created once per id and reused; a later call for the same id only reactivates it and
        // re-equips the current gunId.
        if (controllerArray[pid] == null)
        {
            //实例化
            PlayerController controller_temp = PlayerController.Create(pid, new Vector3(-6.9f, -2.34f, 0), false, Direction.Right, gunId);
            Animator anitor =  controller_temp.transform.Find("player").GetComponent<Animator>();
            anitor.runtimeAnimatorController = runtimeController;
            controllerArray[pid] = controller_temp;
        }
        //获取对象
        controller = controllerArray[pid];
        ani = controllerArray[pid].transform.Find("player").GetComponent<Animator>();
        //设置角色
        controller.ChangeGun(PlayerType.Player, gunId);
        playerId = pid;
        //处理控制器激活显示
        controller.gameObject.SetActive(true);
        // All other controllers created so far are hidden, so only the one for pid is visible.
        for (int i = 0; i < controllerArray.Length; i++)
        {
            if (i == pid)
            {
                continue;
            }
            if (controllerArray[i] != null)
            {
                controllerArray[i].gameObject.SetActive(false);
            }
        }
        
        playerTransform = controller.gameObject.transform.Find("player");
    }

    //播放玩家动画
    public void PlayAnimation(PlayerAnimationType ak)
    {
        switch (ak)
        {
            case PlayerAnimationType.Special:
                if (currentAnimationCoroutine != null)
                {
                    StopCoroutine(currentAnimationCoroutine);
                }
                currentAnimationCoroutine = StartCoroutine(PlaySpecialAnimation());
                break;
            case PlayerAnimationType.ShowGun:
                if (currentAnimationCoroutine != null)
                {
                    StopCoroutine(currentAnimationCoroutine);
                }
                currentAnimationCoroutine = StartCoroutine(PlayShowgunAnimation());
                break;
            case PlayerAnimationType.Victory:
                if (currentAnimationCoroutine != null)
                {
                    StopCoroutine(currentAnimationCoroutine);
                }
                currentAnimationCoroutine = StartCoroutine(PlayVictoryAnimation());
                break;
            case PlayerAnimationType.Fail:
                if (currentAnimationCoroutine != null)
                {
                    StopCoroutine(currentAnimationCoroutine);
                }
                currentAnimationCoroutine = StartCoroutine(PlayFailAnimation());
                break;
            default:
                break;
        }
    }

    //播放一段特殊待机动画，随机
    IEnumerator PlaySpecialAnimation()
    {
        // Clears DataCenter's allowFire each time an idle cycle starts.
        DataCenter.Instance.allowFire = false;

        //立即播放一段
        string animationName = gameData.playerInfoArray[playerId].animationConfig.GetFirstSpecialAnimationName();
        ani.Play(animationName);

        //播放随机动画
        yield return new WaitForSeconds(specialTime);
        animationName = gameData.playerInfoArray[playerId].animationConfig.GetOtherSpecialAnimationName();
        ani.Play(animationName);

        // Starts a fresh copy and stores its handle, so the idle loop repeats and PlayAnimation
        // can still stop it.
        currentAnimationCoroutine = StartCoroutine(PlaySpecialAnimation());
    }

    //播放展示动画
    IEnumerator PlayShowgunAnimation()
    {
        //立即播放一段
        string animationName = gameData.playerInfoArray[playerId].animationConfig.GetAnimationName(PlayerAnimationType.ShowGun);
        ani.Play(animationName);

        //等到一段时间转入Special
        yield return new WaitForSeconds(showGunTime);
        // After showGunTime seconds (2 by default) allowFire is cleared and the idle loop takes
        // over.
        DataCenter.Instance.allowFire = false;
        PlayAnimation(PlayerAnimationType.Special);
    }

    //播放胜利动画
    IEnumerator PlayVictoryAnimation()
    {
        //立即播放一段
        string animationName = gameData.playerInfoArray[playerId].animationConfig.GetAnimationName(PlayerAnimationType.Victory);
        ani.Play(animationName);
        // Holds the result pose for victoryAndFailTime seconds, then returns to the idle loop.
        yield return new WaitForSeconds(victoryAndFailTime);
        PlayAnimation(PlayerAnimationType.Special);
    }
    //播放失败动画
    IEnumerator PlayFailAnimation()
    {
        //立即播放一段
        string animationName = gameData.playerInfoArray[playerId].animationConfig.GetAnimationName(PlayerAnimationType.Fail);
        ani.Play(animationName);
        yield return new WaitForSeconds(victoryAndFailTime);
        PlayAnimation(PlayerAnimationType.Special);
    }

}
