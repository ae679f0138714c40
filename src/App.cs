/*
 * Reads the screen size at start to flag long screens. When the app loses focus it stops audio and
 * records the time, and when focus returns it restarts music and works out how long the app was
 * away. It saves data on quit and counts down a shared speed-up timer every frame. Its state lives
 * in the AppData and SoundManager singletons, which it reads and writes through their Instance
 * fields.
 */
using System;
using UnityEngine;

public class App : MonoSingleton<App> {

    [Header("是否开启无敌")]
    public bool invincible;

    [Header("跑动界面")]
    public GameObject runDlg;

    //屏幕宽高
    public float _width;
    public float _height;
    // 屏幕宽高比
    private float _shupinPercent;
    // 竖屏下宽高
    public float _width2;
    public float _height2;

    //设备是否属于长屏
    [Header("设备是否是长屏")]
    public bool longScreen = true;





    #region Unity接口



    //初始化
    [RuntimeInitializeOnLoadMethod]
    static void Initialize() {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LoadScene") {
            return;
        }
    }

    //初始化
    void Start() {

        //设置屏幕宽高
        _width = Screen.width;
        _height = Screen.height;

        //计算是否排屏
        _shupinPercent = _width / _height;
        //9/16 0.5625
        if (_shupinPercent >= 0.5625f) {
            longScreen = false;
        }
        //设置竖屏宽高
        _width2 = UIMgr.Instance.transform.GetComponent<RectTransform>().rect.width;
        _height2 = UIMgr.Instance.transform.GetComponent<RectTransform>().rect.height;

    }


    /// <summary>
    /// 程序焦点发生变化
    /// </summary>
    /// <param name="focus"></param>
    void OnApplicationFocus(bool focus) {
        if (!focus) {
            // Stamps the moment focus is lost and saves at once, so the stamp is stored before the
            // app goes to the background.
            AppData.Instance.beginSwitchTime = Utils.DateTimeToSeconds(DateTime.Now);
            AppData.Instance.SaveData();
            if (SoundManager.Instance.isMusicOn) {
                SoundManager.Instance.musicAudio.Stop();
            }
            if (SoundManager.Instance.isEffectOn) {
                for (int i = 0; i < SoundManager.Instance.effectAudios.Count; i++) {
                    SoundManager.Instance.effectAudios[i].Stop();
                }
            }
        } else {
            // Only background music restarts here; effect sources stopped on focus loss stay
            // stopped.
            if (SoundManager.Instance.isMusicOn) {
                SoundManager.Instance.musicAudio.Play();
            }



            AppData.Instance.endSwitchTime = Utils.DateTimeToSeconds(DateTime.Now);
            // Away time falls to 0 if the end stamp is not later than the begin stamp, which also
            // keeps the unsigned subtraction from wrapping. It is then capped at 1800 seconds, so
            // 3600 seconds away yields 1800.
            AppData.Instance.switchTime =
                AppData.Instance.endSwitchTime > AppData.Instance.beginSwitchTime ?
                AppData.Instance.endSwitchTime -
                AppData.Instance.beginSwitchTime : 0;
            if (AppData.Instance.switchTime >= 1800) {
                AppData.Instance.switchTime = 1800;
            }
        }
    }

    /// <summary>
    /// 退出程序的时候
    /// </summary>
    void OnApplicationQuit() {
        AppData.Instance.SaveData();
    }

    /// <summary>
    /// 帧函数
    /// </summary>
    void Update() {
        //加速减少方法
        if (AppData.Instance.curQuickTime > 0) {
            // Unscaled time keeps the countdown running when Time.timeScale changes. Once the
            // value reaches zero or below, it is pinned to 0.
            AppData.Instance.curQuickTime -= Time.unscaledDeltaTime;
        } else {
            AppData.Instance.curQuickTime = 0;
        }

    }

    #endregion
}
