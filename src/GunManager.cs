/*
 * Drives one gun: Init loads its stats by id, positions it by its handle and adds a
 * CartridgeManager and BulletManager to the same object. Shoot enforces the fire interval and
 * magazine count, ejects casings and calls ShootBullet, which places pooled bullets and plays the
 * muzzle effect and a per-gun sound. Emptying the magazine sets RELOADING and schedules Reload;
 * GunReady sets READY again and refills bulletCount.
 */
using UnityEngine;

public class GunManager : MonoBehaviour {
    /// <summary>
    /// READY allows firing; RELOADING blocks both Shoot and ShootInHomeScene until GunReady runs.
    /// </summary>
    public enum GunStatusEnum
    {
        READY,
        RELOADING
    }

    public Sprite cartridgeSprite;
    public Transform cartridgeTransform;
    public GameObject clipGameObject;
    public Transform gunPointTransform;
    public Transform gunTrailTransform;
    public Transform handleTransform;

    protected GunType gunType;
    protected float damage;
    /// <summary>
    /// Minimum seconds between shots, compared against Time.time; also the delay before Reload is
    /// invoked.
    /// </summary>
    protected float fireRate;
    protected int capacity;
    protected float weight;
    protected float recoil;
    protected int bulletPerShoot;

    protected Animator animator;
    protected GunStatusEnum gunStatus;

    protected int gunId;
    /// <summary>
    /// Time.time of the last accepted shot; it starts at 0, so the first shot needs Time.time to
    /// have reached fireRate.
    /// </summary>
    protected float lastFireTime;
    /// <summary>
    /// Rounds left in the magazine; reduced by bulletPerShoot per shot and refilled to capacity by
    /// GunReady.
    /// </summary>
    protected int bulletCount;

    protected Direction faceDirection;

    protected CartridgeManager cartridgeManager;
    protected BulletManager bulletManager;

    protected PlayerType playerType;

    public float Weight
    {
        get { return weight; }
    }

    public float Recoil
    {
        get { return recoil; }
    }

    public GunStatusEnum GunStatus
    {
        get { return gunStatus; }
    }

    ToneType gunShootSound;

    EffectManager.EffectType shootParticle;

    /// <summary>
    /// gunInfoArray is indexed by id, so id must be a valid index. handleTransform must be assigned
    /// and the gun must have a parent, because both are used below.
    /// </summary>
    public void Init(PlayerType pType,int id)
    {
        gunId = id;

        GameData gameData = DataCenter.Instance.GameData;
        GunInfo gunInfo = gameData.gunInfoArray[gunId];
        gunType = gunInfo.gunType;
        // Shotgun damage is divided by 50, e.g. 500 becomes 10, and that value goes to every one
        // of the seven bullets a shotgun fires.
        if (gunType == GunType.SHOTGUN)
            damage = gunInfo.damage / 50f;
        else
            damage = gunInfo.damage;
        fireRate = gunInfo.fireRate;
        capacity = gunInfo.capacity;
        weight = gunInfo.weight;
        recoil = gunInfo.recoil;
        bulletPerShoot = gunInfo.bulletPerShoot;
        playerType = pType;

        // Negating the handle position puts the handle on the parent's origin, e.g. a handle at
        // (0.3,-0.2) places the gun at (-0.3,0.2); the parent then takes the handle's rotation.
        transform.localPosition = new Vector3(-handleTransform.localPosition.x, -handleTransform.localPosition.y, 0);
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        transform.parent.localRotation = handleTransform.localRotation;

        animator = GetComponent<Animator>();
        gunStatus = GunStatusEnum.READY;

        // The managers are added here, so Shoot before Init would find them null; BulletManager
        // receives damage after the shotgun scaling.
        cartridgeManager = gameObject.AddComponent<CartridgeManager>();
        cartridgeManager.Init(cartridgeSprite);

        bulletManager = gameObject.AddComponent<BulletManager>();
        bulletManager.Init(playerType, gunType, gunInfo.bulletType, damage);

        bulletCount = capacity;

        // Picks the muzzle effect ShootBullet plays; a type not listed keeps the enum's default
        // value.
        switch (gunType)
        {
            case GunType.OTHER:
                shootParticle = EffectManager.EffectType.PistolFire;
                break;
            case GunType.SHOTGUN:
                shootParticle = EffectManager.EffectType.ShotgunFire;
                break;
            case GunType.ARLMG:
                shootParticle = EffectManager.EffectType.SideAutoFire;
                break;
            case GunType.SNIPER:
                shootParticle = EffectManager.EffectType.SniperFire;
                break;
            case GunType.SMG:
                shootParticle = EffectManager.EffectType.SMGAutoFire;
                break;
            case GunType.GATLIN:
                shootParticle = EffectManager.EffectType.MachineGunAutoFire;
                break;
            case GunType.MAGICGUN:
                shootParticle = EffectManager.EffectType.SmokyFire;
                break;

        }
    }

    public virtual bool Shoot()
    {
        // Rejects the shot while the time since lastFireTime is under fireRate, e.g. fireRate 0.1
        // with the last shot at 5.00 blocks until 5.10, or while reloading.
        if (Time.time - lastFireTime < fireRate || gunStatus==GunStatusEnum.RELOADING)
        {
            return false;
        }
        lastFireTime = Time.time;

        // A shot goes out only if the count stays non-negative; with capacity 30 and one bullet
        // per shot, the thirtieth shot leaves 0 and starts reloading.
        bulletCount -= bulletPerShoot;
        if (bulletCount >= 0)
        {
            animator.Play("shoot");

            // Casing ejection by type: shotguns, and OTHER guns with id 0 or 1, eject none here.
            switch (gunType)
            {
                case GunType.OTHER:
                    if (gunId == 0 || gunId == 1)
                    {
                    }
                    else
                        CartridgeOff();
                    break;
                case GunType.SMG:
                case GunType.SNIPER:
                case GunType.ARLMG:
                    CartridgeOff();
                    break;
                case GunType.SHOTGUN:
                    break;
                case GunType.GATLIN:
                    CartridgeOff();
                    break;
            }
            ShootBullet();

            // Reloading starts once the count can't pay for another shot, and Reload runs fireRate
            // seconds later.
            if (bulletCount < bulletPerShoot)
            {
                gunStatus = GunStatusEnum.RELOADING;

                AudioManager.Instance.PlayTone(ToneType.noammo);
                Invoke("Reload", fireRate);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Same interval and reload checks, animation, casings and bullet as Shoot, but bulletCount
    /// never changes and no reload starts.
    /// </summary>
    public void ShootInHomeScene()
    {
        if (Time.time - lastFireTime < fireRate || gunStatus == GunStatusEnum.RELOADING)
        {
            return;
        }
        lastFireTime = Time.time;
        animator.Play("shoot");

        switch (gunType)
        {
            case GunType.OTHER:
                if (gunId == 0 || gunId == 1)
                {
                }
                else
                    CartridgeOff();
                break;
            case GunType.SMG:
            case GunType.SNIPER:
            case GunType.ARLMG:
                CartridgeOff();
                break;
            case GunType.SHOTGUN:
                break;
            case GunType.GATLIN:
                CartridgeOff();
                break;
        }
        ShootBullet();
        
    }

    /// <summary>
    /// Only plays the reload animation; status and ammo stay unchanged until GunReady runs.
    /// </summary>
    public virtual void Reload()
    {
        animator.Play("reload");
    }

    protected void GunReady()
    {
        gunStatus = GunStatusEnum.READY;
        bulletCount = capacity;
    }

    /// <summary>
    /// Launch force grows with the gun class, e.g. an SMG casing gets x in −100..100 and y in
    /// 150..300, a sniper casing x in −200..200 and y in 250..500.
    /// </summary>
    protected void CartridgeOff()
    {
        switch (gunType)
        {
            case GunType.OTHER:
                if (gunId == 0 || gunId == 1)// 碎子弹 
                {
                    // Five fragments, each with integer x in −100..99 and y in 100..149, because
                    // integer Random.Range excludes the maximum.
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(100, 150)));
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(100, 150)));
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(100, 150)));
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                               new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(100, 150)));
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(100, 150)));
                }
                else
                    cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(Random.Range(-1f, 1f) * 20, Random.Range(1f, 2f) * 100));
                break;
            case GunType.SMG:
            case GunType.ARLMG:
            case GunType.GATLIN:
                cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(Random.Range(-1f, 1f) * 100, Random.Range(1f, 2f) * 150));
                break;
            case GunType.SHOTGUN:
                cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(Random.Range(-1f, 1f) * 150, Random.Range(1f, 2f) * 200));
                break;
            case GunType.SNIPER:
                cartridgeManager.AddCartridge(cartridgeTransform.position,
                                              new Vector2(Random.Range(-1f, 1f) * 200, Random.Range(1f, 2f) * 250));
                break;
        }
    }

    
    /// <summary>
    /// Clones clipGameObject at the template's world position, mirrored on x when facing left, and
    /// destroys the copy after 5 seconds.
    /// </summary>
    protected void ClipOff()
    {
        GameObject gameObject = Instantiate(clipGameObject) as GameObject;
        gameObject.transform.position = clipGameObject.transform.position;
        if (faceDirection == Direction.Left)
        {
            
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
        

        Rigidbody2D rgd = gameObject.AddComponent<Rigidbody2D>();
        float factorX = 0f, factorY = 0f;
        switch (gunType)
        {
            case GunType.OTHER:
                factorX =10;
                factorY = 10;
                break;
            case GunType.SMG:
            case GunType.SNIPER:
            case GunType.SHOTGUN:
            case GunType.ARLMG:
            case GunType.GATLIN:
                factorX = 100;
                factorY = 10;
                break;
        }
        // Integer Random.Range(-1, 1) yields −1 or 0, so OTHER gets (−10 or 0, −10 or 0); the
        // force acts at position minus (10,10,0), adding spin.
        rgd.AddForceAtPosition(new Vector2(UnityEngine.Random.Range(-1, 1) * factorX, UnityEngine.Random.Range(-1, 1) * factorY), 
            gameObject.transform.position - new Vector3(10f,10f,0));
        gameObject.SetActive(true);
        Destroy(gameObject, 5);
    }

    public void SetFaceDirection(Direction direction)
    {
        faceDirection = direction;
    }

    protected void ShootBullet()
    {
        // quat turns +x toward the barrel line from gunTrailTransform to gunPointTransform;
        // direction is that line as a unit vector.
        Quaternion quat = Quaternion.FromToRotation(Vector3.right, gunPointTransform.position - gunTrailTransform.position);
        Vector3 direction = (gunPointTransform.transform.position - gunTrailTransform.position).normalized;

        // The effect's rotation takes the barrel's z angle negated about x, with a fixed 90° about
        // y.
        EffectManager.Instance.PlayEffect(shootParticle,
            gunPointTransform.position, Quaternion.Euler(new Vector3(-quat.eulerAngles.z, 90, 0)), transform, false);

        Bullet bullet;

        switch (gunType)
        {
            case GunType.SHOTGUN:
                // Seven pellets at 2° steps, from −6° to +6° around the barrel, each nudged up to
                // 0.5 units forward or back along it.
                for (int i = -3; i <= 3; ++i)
                {
                    bullet = bulletManager.GetBullet();
                    bullet.transform.SetParent(null);
                    bullet.transform.position = gunPointTransform.position
                        +  direction* UnityEngine.Random.Range(-0.5f, 0.5f);
                    bullet.transform.localScale = Vector3.one;
                    bullet.Fire(Quaternion.Euler(new Vector3(0, 0, i * 2))* direction);
                }
                break;
            case GunType.GATLIN:
                bullet = bulletManager.GetBullet();
                bullet.transform.SetParent(null);
                // Offset sideways, perpendicular to the barrel, by up to 0.5 units either way.
                bullet.transform.position = gunPointTransform.position 
                    + Quaternion.Euler(new Vector3(0,0,90))*direction * UnityEngine.Random.Range(-0.5f, 0.5f);
                bullet.transform.localScale = Vector3.one;
                bullet.transform.localRotation = quat;
                bullet.Fire(direction);
                // A whiz sound follows 0.5–0.9 seconds after each single shot; shotguns get none.
                Invoke("BulletWhiz", UnityEngine.Random.Range(0.5f, 0.9f));
                break;
            default:
                bullet = bulletManager.GetBullet();
                bullet.transform.SetParent(null);
                bullet.transform.position = gunPointTransform.position;
                bullet.transform.localScale = Vector3.one;
                bullet.transform.localRotation = quat;
                bullet.Fire(direction);
                Invoke("BulletWhiz", UnityEngine.Random.Range(0.5f,0.9f));
                break;
        }
        // Each type adds gunId modulo a count to a base tone, choosing among consecutive tones,
        // e.g. an OTHER gun with id 18 plays Tec9 + 2.
        switch (gunType)
        {
            case GunType.SHOTGUN:
                AudioManager.Instance.PlayTone(ToneType.neutronSlide + gunId % 3);
                break;
            case GunType.GATLIN:
                AudioManager.Instance.PlayTone(ToneType.tommygun + gunId % 2);
                break;
            case GunType.ARLMG:
                AudioManager.Instance.PlayTone(ToneType.shotgun + gunId % 6);
                break;
            case GunType.OTHER:
                AudioManager.Instance.PlayTone(ToneType.Tec9 + gunId % 16);
                break;
            case GunType.SMG:
                AudioManager.Instance.PlayTone(ToneType.beretta + gunId % 4);
                break;
            case GunType.SNIPER:
                AudioManager.Instance.PlayTone(ToneType.blaster + gunId % 6);
                break;
        }
        
    }
    private void BulletWhiz()
    {
        AudioManager.Instance.PlayRandomTone(ToneType.bulletwhiz1, 10);
    }
}
