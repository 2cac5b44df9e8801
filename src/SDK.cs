/*
 * Central ad and analytics hub, reached through a static instance. Awake starts the Facebook SDK.
 * Start chains delayed coroutines that set up the ad helper, activate placements and then request
 * ads. Public methods show interstitial or rewarded ads when game events call them. Interstitials
 * for scene changes and store openings are rate-limited by static flags and elapsed-time counters.
 * Each rewarded entry point sets its own playing flag, and every show path reads readiness from
 * GameCtrl._instance.
 */
using MinoTia;
using Facebook.Unity;
using System.Collections;
using UnityEngine;

public class SDK : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it points at the SDK that woke most recently; SceneCtrl reaches
    /// ChangeSceneAD through it.
    /// </summary>
    public static SDK _instance;


    // 初始化ADS
    public UnityZenlaliaAdsTest uaat;
    /// <summary>
    /// 全部广告是否停止
    /// </summary>
    public bool isADOverForever;
    // 双倍加成广告
    // 强制播放
    public bool isDoubleAdditionADPlaying;
    // 点击助手广告 开启强制播放属性
    public bool isAcceleClickinBoxADPlaying;
    // 免费商品广告，开启强制播放属性，失败则停止
    public bool isStoreFreeADPlaying;
    // 下载链接广告
    public bool isLoginADPlaying;
    // 升级广告
    public bool isUpgradeTownADPlaying;
    // 场景切换广告
    static bool isChangeSceneAD = true;
    // 打开大陆商店切换广告
    static bool isOpenStoreAD = true;
    // Seconds each cooldown has run. They are static with the flags, because a scene change
    // destroys this object and its timers, so the next scene's SDK goes on counting.
    static float changeSceneADTime, openStoreADTime;

    private void Awake()
    {
        _instance = this;
        // 初始化Facebook SDK
        if (!FB.IsInitialized)
            FB.Init(InitCallback, OnHideUnity);
        else
            // FB已经初始化, 唤醒APP
            FB.ActivateApp();
    }
    void InitCallback()
    {
        if (FB.IsInitialized)
            // FB已经初始化, 唤醒APP
            FB.ActivateApp();
        else
            Debug.Log("Failed to Initialize the Facebook SDK");
    }


    /// <summary>
    /// Passed to FB.Init. It freezes scaled time while the game is hidden and restores it
    /// afterwards, so the Time.deltaTime timers below also stop while hidden.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
            // 暂停游戏
            Time.timeScale = 0;
        else
            // 恢复游戏
            Time.timeScale = 1;
    }

    // Start is called before the first frame update
    void Start()
    {
        uaat.InitZenlaliaAds();

        // StartUaat and then StartLoad each wait just over two seconds of scaled time. Placements
        // are activated about 2 s after Start, and ads are requested about 2 s after that.
        StartCoroutine("StartUaat");
        // 开启flurry服务
        FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
        StartCoroutine("StartEndSession");
        // 开启AppsFlyer服务
        StartAppsFlyer();
        // A cooldown that is still running resumes here from its static counter. For example, if
        // an ad was shown 50 s before this object started, 130 s remain before the flag turns true
        // again.
        if (!isChangeSceneAD) StartCoroutine("ChangeSceneADTimer");
        if (!isOpenStoreAD) StartCoroutine("StoreADTimer");
    }
    // 开启flurry服务
    IEnumerator StartEndSession()
    {
        float f = 0;
        while (true)
        {
            f += Time.deltaTime;
            if (f > 2)
            {
                // Starts a fresh copy of this coroutine and ends the current one, so one instance
                // keeps cycling every ~2 s and does nothing else.
                StartCoroutine("StartEndSession");
                break;
            }
            yield return null;
        }
    }
    IEnumerator StartUaat()
    {
        float f = 0;
        uaat.InitZenlaliaAds();
        while (true)
        {
            f += Time.deltaTime;
            if (f > 2)
            {
                uaat.InitGoldenEye();
                uaat.SetEnableLog(true);
                uaat.ActivateInterstitialPlacement();
                uaat.ActivateRewardVideoPlacement();
                StartCoroutine("StartLoad");
                break;
            }
            yield return null;
        }
    }
    IEnumerator StartLoad()
    {
        float f = 0;
       
        uaat.InitZenlaliaAds();
        while (true)
        {
            f += Time.deltaTime;
            if (f > 2)
            {
                // 开启广告（全插屏，类型2）
                uaat.LoadInterstitialAd();
                uaat.LoadRewardedVideoAd();
                break;
            }
            yield return null;
        }
    }
    // 开启AppsFlyer服务
    void StartAppsFlyer()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    // 继续视频
    public void ShowVideoAds()
    {
        uaat.ShowRewardedVideoAd();
    }
    // 启动场景时广告
    public void ChangeSceneAD()
    {
        // Shows an interstitial only when the cooldown flag is set and ads are not stopped for
        // good. If GameCtrl reports none ready, it only requests a load and leaves the flag set,
        // so the next call can try again.
        if (isChangeSceneAD && !isADOverForever)
        {
            if (GameCtrl._instance.isInterstitialADOK)
            {
                // 关闭获取物体界面
                isChangeSceneAD = false;
                // The counter is reset before the timer starts, so the next scene-change ad is
                // allowed 180 s of scaled time after this one.
                changeSceneADTime = 0f;
                StartCoroutine("ChangeSceneADTimer");
                // 播放广告
                uaat.ShowInterstitialAd();
                CloseAllView();
            }
            else
            {
                uaat.LoadInterstitialAd();
            }
        }
    }
    // 启动场景时广告
    IEnumerator ChangeSceneADTimer()
    {
        while (true)
        {
            // Time.deltaTime is scaled, so this cooldown does not advance while Time.timeScale is
            // 0, for example while the game is hidden or a rewarded video is playing.
            changeSceneADTime += Time.deltaTime;
            if (changeSceneADTime > 180)
            {
                isChangeSceneAD = true;
                break;
            }
            Debug.Log(changeSceneADTime+"   "+isChangeSceneAD);
            yield return null;
        }
    }
    // 打开大陆商店
    public void OpenStoreAD()
    {
        // Works like ChangeSceneAD with its own flag and counter, and it also does nothing while
        // GameCtrl.isHelp is 6.
        if (isOpenStoreAD && GameCtrl._instance.isHelp != 6 && !isADOverForever)
        {
            if (GameCtrl._instance.isInterstitialADOK)
            {
                // 关闭获取物体界面
                isOpenStoreAD = false;
                openStoreADTime = 0f;
                StartCoroutine("StoreADTimer");
                // 播放广告
                uaat.ShowInterstitialAd();
                CloseAllView();
            }
            else
            {
                uaat.LoadInterstitialAd();
            }
        }
    }
    // 打开商店广告计时
    IEnumerator StoreADTimer()
    {
        while (true)
        {
            openStoreADTime += Time.deltaTime;
            if (openStoreADTime > 180)
            {
                isOpenStoreAD = true;
                break;
            }
            Debug.Log(openStoreADTime + "   " + isOpenStoreAD);
            yield return null;
        }
    }
    // 双倍加成广告
    public void DoubleAdditionAD()
    {
        // Each rewarded entry point has this shape. When ads are allowed and GameCtrl reports one
        // ready, it sets its own flag and shows through UnityZenlaliaAdAdapter; otherwise it
        // requests a load and leaves the flag unchanged.
        if (!isADOverForever)
        {
            if (GameCtrl._instance.isRewardedADOK)
            {
                isDoubleAdditionADPlaying = true;
                UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
            }
            else
            {
                uaat.LoadRewardedVideoAd();
            }
        }
        // Runs whether or not an ad was shown. LoginAD and UpgradeTownAD do not call it.
        CloseAllView();
    }
    // 点击箱子广告
    public void AcceleClickinBoxADPlayingAD()
    {
        if (!isADOverForever)
        {
            if (GameCtrl._instance.isRewardedADOK)
            {
                isAcceleClickinBoxADPlaying = true;
                UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
            }
            else
            {
                uaat.LoadRewardedVideoAd();
            }
        }
        CloseAllView();
    }
    // 播放免费商品广告
    public void StoreFreeAD()
    {
        if (!isADOverForever)
        {
            if (GameCtrl._instance.isRewardedADOK)
            {
                isStoreFreeADPlaying = true;
                UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
            }else
            {
                uaat.LoadRewardedVideoAd();
            }
        }
        CloseAllView();
        
    }
    // 播放下载链接广告
    public void LoginAD()
    {
        if (!isADOverForever)
        {
            if (GameCtrl._instance.isRewardedADOK)
            {
                isLoginADPlaying = true;
                UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
            }
            else
            {
                uaat.LoadRewardedVideoAd();
            }
        }
    }
    // 镇为大陆升级广告
    public void UpgradeTownAD()
    {
        if (!isADOverForever)
        {
            if (GameCtrl._instance.isRewardedADOK)
            {
                isUpgradeTownADPlaying = true;
                UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
            }
            else
            {
                uaat.LoadRewardedVideoAd();
            }
        }
    }
    #region
    // 激励视频请求成功
    void onRewardedVideoShownEvent()
    {
        // Pauses scaled time while the video plays; OnAdClose sets it back to 1.
        Time.timeScale = 0;
    }
    // 激励视频关闭时回调
    void onRewardedVideoClosedEvent()
    {
    }
    /// <summary>
    /// The show, fail, complete and close callbacks call CloseAllView as well as logging; the
    /// reward, preload and load callbacks only log.
    /// </summary>
    public void OnAdShowSuccess(string ret)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdShowSuccess");
    }
    public void OnAdShowFailed(string error)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdShowFailed");
    }
    public void OnAdComplete(string ret)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdComplete");
    }
    public void OnAdClose(string ret)
    {
        Time.timeScale = 1;
        Debug.Log("---------------------------------------OnAdClose");
        CloseAllView();
    }
    public void OnAdRewardSuccess(string ret)
    {
        Debug.Log("---------------------------------------OnAdRewardSuccess");
    }

    public void OnPreloadAdSuccess(string ret)
    {
        Debug.Log("---------------------------------------OnPreloadAdSuccess");
    }
    public void OnPreloadAdFailed(string error)
    {
        Debug.Log("---------------------------------------OnPreloadAdFailed");
    }

    /// <summary>
    /// 视频广告加载成功回调
    /// </summary>
    /// <param name="ret"></param>
    public void OnVideoAdLoaded(string ret)
    {
        Debug.Log("---------------------------------------OnVideoAdLoaded");
    }
    #endregion
    // 关闭所有弹出的界面
    public static void CloseAllView()
    {
        // Static, so it needs no SDK reference. It marks GameCtrl as playing an ad and hides the
        // GainWindow child of gainCtrl, which must exist or Find returns null.
        GameCtrl._instance.isPlayingAD = true;
        GameCtrl._instance.gainCtrl.transform.Find("GainWindow").gameObject.SetActive(false);
    }
}
