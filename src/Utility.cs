using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_IOS
using System.Runtime.InteropServices;
#endif
public class Utility : MonoBehaviour
{

    public static Utility Instance;

    /// <summary>
    /// 玩家身体的血量上限
    /// </summary>
    public static int FullBlood = 100;

    public static float groundFriction = 0.2f;

    public static float BodyBaseAngle;
    public static float HeadBaseAngle;
    public static float BigarmBaseAngle;
    public static float ForearmBaseAngle;

    public static float ThighBaseAngle = 180;
    public static float ShankBaseAngle;

    public static float ShoseBaseAngle = 74.57f;

    public static int RoundGameFailCoinDivide = 3;


    public static int WallLayerId;
    public static int GroundLayerId;
    public static int LayerId_BulletReciever;
    public static int LayerId_Arm;
    public static int LayerId_BulletProbe;
    public static int LayerId_Default;

    public static int SortingLayerId_Piece;
    public static int LayerId_SplaterStuff;
    public static int LayerId_PlayerBody;

    public static float bulletRecieverOnGroundY = -2.36f;

    public bool NotificationSwitch
    {
        get{
            return notificationSwitch;
        }
        set{
            notificationSwitch = value;
            if(notificationSwitch)
                PlayerPrefs.SetInt("notification",1);
            else
                PlayerPrefs.SetInt("notification",0);
        }
    }
    private bool notificationSwitch = false;
    

   
    
    #region  damage of bullet
    public static float HeadShotDamage = 5.0f;
    public static float ChestShotDamage = 3.0f;
    public static float LimbShotDamage = 2.0f;
    #endregion

    #region
    public string developerEmail;

    #endregion
    
    private Color bloodColor;

    public  Color BloodColor
    {
        get
        {
            return bloodColor;
        }
        set
        {
            bloodColor = value;

            PlayerPrefsX.SetVector3(KEY_BLOOD_COLOR, new Vector3(bloodColor.r, bloodColor.g, bloodColor.b));
        }
    }
    #region Monstor Behaviour

    void Awake()
    {
		Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        LayerId_Default = LayerMask.NameToLayer("Default");
        LayerId_BulletReciever =  LayerMask.NameToLayer("bullet_reciever");
        LayerId_Arm = LayerMask.NameToLayer("arm");
        LayerId_BulletProbe = LayerMask.NameToLayer("bullet_probe");
        SortingLayerId_Piece = SortingLayer.NameToID("piece");
        GroundLayerId = LayerMask.NameToLayer("ground");
        LayerId_SplaterStuff = LayerMask.NameToLayer("splater_stuff");
        LayerId_PlayerBody = LayerMask.NameToLayer("body_player");

        InitNotificationStatus();

        if (PlayerPrefs.HasKey(KEY_BLOOD_COLOR))
        {
            var c = PlayerPrefsX.GetVector3(KEY_BLOOD_COLOR);
            bloodColor = new Color(c.x, c.y, c.z, 1);

        }
        else
        {
            bloodColor = Color.red;
        }
    }

    private static string KEY_BLOOD_COLOR = "key_blood_color";

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }

    }

    #endregion
   

    private void InitNotificationStatus(){
        if (!PlayerPrefs.HasKey("notification")) {
            PlayerPrefs.SetInt("notification",1);
            notificationSwitch = true;
        }else
        {
            notificationSwitch = (PlayerPrefs.GetInt("notification") == 0)?false:true;
        }
        
    }
    

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

    public void SendEmail()
    {
        string email = this.developerEmail;
        string subject = MyEscapeURL("Suggestion of Deep In Ocean-Match3 ");
        string body = MyEscapeURL("Say something to the developer team!");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    /// <summary>
    /// 打乱列表
    /// </summary>
    public static void ShuffleList<T>(List<T> list)
    {
        for (int i = list.Count;i>0;i--)
        {
            int rand = UnityEngine.Random.Range(0, i);

            T swap = list[i-1];
            list[i - 1] = list[rand];
            list[rand] = swap;
        }
    }

    public static string GetFormatTime(int tTime)//tTime是秒数
    {
        string hh;
        string mm;
        string ss;

        int hourt = (tTime / 3600);
        if (hourt < 10)
        {
            hh = "0" + hourt.ToString();
        }
        else
        {
            hh = hourt + "";
        }
        int minutet = ((tTime % 3600) / 60);
        if (minutet < 10)
        {
            mm = "0" + minutet.ToString();
        }
        else
        {
            mm = minutet + "";
        }
        int secondt = (tTime % 3600) % 60;
        if (secondt < 10)
        {
            ss = "0" + secondt.ToString();
        }
        else
        {
            ss = secondt + "";
        }

        return hh + ":" + mm + ":" + ss;
    }


}
