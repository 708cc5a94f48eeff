/*
 * Acts as the single entry point through which the game reaches its ad, rating, share, analytics,
 * purchase and payment services, plus a payment-choice panel under the scene object "HuaBu". Awake
 * builds one persistent manager object per service, initialises them in a fixed order, then three
 * seconds later reads remote parameters that become the per-network ad weights and feature flags.
 * Ad requests check readiness on each network and pick among the ready ones by those weights. A
 * cooldown timestamp is set on every interstitial shown and extended by time spent in the
 * background. The payment panel keeps the chosen method in m_fangShi and the product in curItem,
 * so dianJi and IAPgo must run before zhiFu.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Text.RegularExpressions;

/// <summary>
/// Singleton base gives the static Instance used by this class and its callers; all service
/// managers below are created at runtime in Awake rather than assigned in the scene.
/// </summary>
public class SDKController : Singleton<SDKController>
{
	private VungleSDKManager _vungle;
	private IAdMobSDKManager _admob;
	private ShareSDKManager _share;
	private UnityAdsManager _unityAds;
	private IPurchasing _iap;
	private IRateManager _rate;
	private IGameCenter _gameCenter;
	/// <summary>
	/// Public and set in Awake, so other code can reach the analytics manager directly after this
	/// object has woken.
	/// </summary>
	public UmengSDKManager _umeng;


	/// <summary>
	/// These four flags come from remote parameters in GetServerParams; until that runs they keep
	/// their default values of false and 0.
	/// </summary>
	public bool verifyMode;
	public bool shareMini;
	public bool showBanner;
	public int interCount;

	/// <summary>
	/// Both weight tables start empty and are rebuilt by GetServerParams; while empty, ShowVideoAds
	/// and ShowInterAds treat every network as switched off and show nothing.
	/// </summary>
	private Dictionary<VideoAdsType, int> videoChance = new Dictionary<VideoAdsType, int>();
	private Dictionary<InterstialAdsType, int> interstitialChance = new Dictionary<InterstialAdsType, int>();

	public TextAsset itemDataText;

	public Button[] buttons;

	public GooglePaymentManager ggPay;

	/// <summary>
	/// Product picked by IAPgo and read later by zhiFu and by purchase callbacks, which read the
	/// field when they fire, not when they were created.
	/// </summary>
	public ItemName curItem;

	/// <summary>
	/// True if either video network has an ad loaded; the Vungle check uses placement index 0, the
	/// same index ShowVideoAds tests.
	/// </summary>
	public bool videoIsReady
	{
		get
		{
			bool vdc_v = _vungle.AdsVideoIsAvailable(0);
			bool vdc_f = _unityAds.IsReady(SDKData.UNITY_VIDEO_ZONEID);
			return vdc_v || vdc_f;
		}
	}

	/// <summary>
	/// True if any of the three interstitial sources is loaded; unlike ShowInterAds it ignores the
	/// weights, the purchase state and the cooldown.
	/// </summary>
	public bool interIsReady
	{
		get
		{
			bool adc_a = _admob.InterAdsIsReady();
			bool adc_v = _vungle.AdsVideoIsAvailable(VungleSDKManager.ADS_INTERTSTIAL);
			bool adc_f = _unityAds.IsReady(SDKData.UNITY_INTER_ZONEID);
			return adc_a || adc_v || adc_f;
		}
	}

	/// <summary>
	/// Each service gets its own GameObject marked DontDestroyOnLoad so the managers outlive scene
	/// changes; all are created before Initial runs because Initial calls into every one of them.
	/// </summary>
	void Awake()
	{
		GameObject obj = new GameObject("VungleSDKManager");
		_vungle = obj.AddComponent<VungleSDKManager>();
		DontDestroyOnLoad(obj);

		GameObject admobSDK = new GameObject("AdmobSDKManager");
		_admob = admobSDK.AddComponent<AdMobSDKManagerAndroid>();
		DontDestroyOnLoad(admobSDK);

		GameObject unityAds = new GameObject("UnityAdsManager");
		_unityAds = unityAds.AddComponent<UnityAdsManager>();
		DontDestroyOnLoad(unityAds);

		GameObject shareObj = new GameObject("ShareSDKManager");
		DontDestroyOnLoad(shareObj);
		_share = shareObj.AddComponent<ShareSDKManager>();
		// The ShareSDK component is attached to the same object and handed to _share before
		// Initial, so _share.Initial can use it.
		cn.sharesdk.unity3d.ShareSDK share = shareObj.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
		_share.ssdk = share; 

		GameObject uMengObj = new GameObject("UmengSDKManager");
		_umeng = uMengObj.AddComponent<UmengSDKManager>();
		DontDestroyOnLoad(uMengObj);

		GameObject iapObj = new GameObject("IAPPurchasing");
		_iap = iapObj.AddComponent<IAPPurchasingAndroid>();
		DontDestroyOnLoad(iapObj);

		GameObject rate = new GameObject("RateManager");
		_rate = rate.AddComponent<RateManagerAndroid>();
		DontDestroyOnLoad(rate);

		Initial();

		// Invoke looks the method up by its name string, so renaming GetServerParams silently
		// stops the remote parameters from loading; the delay is three seconds of scaled game
		// time.
		Invoke("GetServerParams", 3f);

	}

	/// <summary>
	/// Reads remote integer parameters, with the given defaults used when a value is absent, so a
	/// missing flag counts as on (1) and a missing interCount as 3.
	/// </summary>
	void GetServerParams()
	{
		verifyMode = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.VerifyMode, 1) == 1;
		shareMini = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.MiniProgram, 1) == 1;
		showBanner = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.ShowBanner, 1) == 1;
		interCount = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.InterCount, 3);
        //插屏概率
        interstitialChance = new Dictionary<InterstialAdsType, int>();
        // Each network's weight is how many entries it gets in the draw in ShowInterAds; a weight
        // of 0 or less removes that network from the draw.
        int adc_a = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_Admob, 1);
		interstitialChance.Add(InterstialAdsType.Admob, adc_a);
		int adc_f = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_UnityAds, 1);
		interstitialChance.Add(InterstialAdsType.UnityAds, adc_f);
		int adc_v = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Inter_Vungle, 1);
		interstitialChance.Add(InterstialAdsType.Vungle, adc_v);
		//视频概率
		videoChance = new Dictionary<VideoAdsType, int>();
        int vdc_v = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Video_Vungle, 1);
		videoChance.Add(VideoAdsType.Vungle, vdc_v);

		int vdc_f = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.Video_UnityAds, 1);
		videoChance.Add(VideoAdsType.UnityAds, vdc_f);
	}

	// Use this for initialization
	void Start()
	{
		

	} 

	public void GetShowType()
	{
	}

	/// <summary>
	/// ItemsData is filled first so later lookups in itemsInfo by PurchaseItem and zhiFu have data;
	/// the remaining managers start one after another in this order.
	/// </summary>
	void Initial()
	{
        ItemsData.Initial();
		_vungle.Initial();
		_admob.Initial();
		_unityAds.Initial();
		_umeng.Initial();
		_iap.Initial();
		_rate.Initial();
		_share.Initial();
	}

	/// <summary>
	/// Returns 0 in every case.
	/// </summary>
	public int GetDisplayType()
	{
		return 0;
	}

	/// <summary>
	/// 发表评分.
	/// </summary>
	/// <param name="callBack">回调(回调是否成功进入评分界面).</param>
	public void ShowRate(Action<bool> callBack)
	{
		// Passes the callback straight through; whether it fires, and with what value, is up to
		// the rating manager.
		_rate.Rate(callBack);
	}

	/// <summary>
	/// Payment method index chosen in dianJi and acted on by zhiFu; stays -1 until a method is
	/// chosen, and zhiFu does nothing for -1.
	/// </summary>
	public int m_fangShi = -1;


	/// <summary>
	/// Plays a rewarded video on one network and passes callback to that network, which reports
	/// whether the view counts; showTips is not read.
	/// </summary>
	public void ShowVideoAds(Action<bool> callback, bool showTips = false)
	{
        // Test switch: reports success at once without showing anything, so rewards can be granted
        // during testing.
        if (TestManager.SKIP_ADS)
        {
            if (callback != null)
            {
                callback(true);
            }
            return;
        }

        // Video is off only when no network has a positive weight; an empty table, as before
        // GetServerParams runs, also counts as off.
        bool closeChance = true;
        foreach (var item in videoChance)
        {
            if (item.Value > 0)
            {
                closeChance = false;
            }
        }

        if (closeChance)
        {
            if (callback != null)
            {
                callback(false);
            }
            return;
        }

        bool vdc_v = _vungle.AdsVideoIsAvailable(0);
        bool vdc_f = _unityAds.IsReady(SDKData.UNITY_VIDEO_ZONEID);

        // With both networks ready, picks one in proportion to its weight: for weights Vungle 1
        // and UnityAds 3, Random.Range returns 0 to 3, and only 0 is below 1, so Vungle plays one
        // time in four.
        if (vdc_v && vdc_f)
        {
            int rst = UnityEngine.Random.Range(0, videoChance[VideoAdsType.Vungle] + videoChance[VideoAdsType.UnityAds]);
            if (rst < videoChance[VideoAdsType.Vungle])
            {
                _vungle.PlayVideoAds(callback);
                SDKLog("显示广告", "Vungle");
            }
            else
            {
                _unityAds.ShowVideoAds(callback);
                SDKLog("显示广告", "UnityAds");
            }
        }
        else
        {
            // At most one network is ready here, so at most one plays; a network that is not ready
            // is re-initialised so it can load for a later request.
            if (vdc_v)
            {
                _vungle.PlayVideoAds(callback);
                SDKLog("显示广告", "Vungle");
            }
            else
            {
                _vungle.Initial();
            }

            if (vdc_f)
            {
                _unityAds.ShowVideoAds(callback);
                SDKLog("显示广告", "UnityAds");
            }
            else
            {
                _unityAds.Initial();
            }

            // The caller hears false only when neither network could play.
            if (!vdc_v && !vdc_f && callback != null)
            {
                callback(false);
            }
        }
    }

    public bool NeedToShowRate()
    {
        return _rate.NeedToShowRate();
    }
	
	/// <summary>
	/// Shows the rating prompt when the rating manager asks for one, and otherwise tries an
	/// interstitial; the rating result is ignored.
	/// </summary>
	public void ShowRateOrInterAd()
	{
        if(_rate.NeedToShowRate())
        {
            _rate.Rate((success) =>
            {
            }); 
        }
        else
        {
            ShowInterAds();
        }

    }

	/// <summary>
	/// Time, in seconds since startup, before which CheckShowInterTime reports false; it starts at
	/// -1, so the first check passes.
	/// </summary>
	public float nextShowInterTime = -1f;
	//检查插屏冷却时间
	public bool CheckShowInterTime()
	{
		// Uses realtimeSinceStartup, which keeps counting while timeScale is zero; ShowInterAds
		// does not check this itself, so callers must test it first.
		return Time.realtimeSinceStartup>nextShowInterTime;
	}
	/// <summary>
	/// 插屏广告
	/// 穿插基础逻辑
	/// </summary>
	public void ShowInterAds(Action callBack = null)
    {
		// Players who bought ad removal never see interstitials, and the callback is not invoked
		// in that case.
		if (_iap.AlreadyPurchase)
        {
            SDKLog("购买去除广告");
            return;
        }

        // Same all-weights-off rule as for video; returning here also skips the callback.
        bool closeChance = true;
        foreach (var item in interstitialChance)
        {
            if(item.Value > 0)
            {
                closeChance = false;
            }
        }

        if(closeChance)
        {
            return;
        }

        bool adc_a = _admob.InterAdsIsReady();
        bool adc_v = _vungle.AdsVideoIsAvailable(VungleSDKManager.ADS_INTERTSTIAL);
		bool adc_f = _unityAds.IsReady(SDKData.UNITY_INTER_ZONEID);

		SDKLog("插屏广告加载情况 :" + adc_a + "   " + adc_v + "   " + adc_f);

		// Builds a draw list where each ready network appears as many times as its weight, so a
		// uniform pick from the list is a weighted pick.
		List<InterstialAdsType> adsList = new List<InterstialAdsType>();

        if (adc_a)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.Admob]; ++i)
            {
                adsList.Add(InterstialAdsType.Admob);
            }
        }
        else
        {
            // A network that is not ready is asked to load now so it may be ready on a later call;
            // UnityAds is re-initialised instead of loaded.
            _admob.LoadInterAd();
        }

        if (adc_v)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.Vungle]; ++i)
            {
                adsList.Add(InterstialAdsType.Vungle);
            }
        }
        else
        {
            _vungle.LoadInterAd();
        }

        if (adc_f)
        {
            for (int i = 0; i < interstitialChance[InterstialAdsType.UnityAds]; ++i)
            {
                adsList.Add(InterstialAdsType.UnityAds);
            }
        }
        else
        {
            _unityAds.Initial();
        }

        // Nothing ready means nothing is shown and callBack is never invoked.
        if(adsList.Count == 0)
        {
            SDKLog("无可用插屏广告");
            return;
        }

        // Example: Admob weight 2 and Vungle weight 1, both ready, UnityAds not: the list is
        // Admob, Admob, Vungle, and Range(0, 3) picks Admob two times in three.
        var rst = adsList[UnityEngine.Random.Range(0, adsList.Count)];
		SDKLog("显示插屏:" + rst);
		switch (rst) {
			case InterstialAdsType.Admob:
				_admob.ShowAd_Inter(callBack);
				// Every shown interstitial pushes the cooldown forward by
				// GameData.INTER_ADS_SHOW_INTERVAL from now.
				nextShowInterTime=Time.realtimeSinceStartup+GameData.INTER_ADS_SHOW_INTERVAL;
				break;
			case InterstialAdsType.Vungle:
				_vungle.PlayInterAd(callBack);
				nextShowInterTime=Time.realtimeSinceStartup+GameData.INTER_ADS_SHOW_INTERVAL;
				break;
			case InterstialAdsType.UnityAds:
				_unityAds.ShowInterAds(callBack);
				nextShowInterTime=Time.realtimeSinceStartup+GameData.INTER_ADS_SHOW_INTERVAL;
				break;

		}
    }

    public void ShowBannerAd()
    {
        // Banners are served only through the AdMob manager; showBanner is not consulted here.
        _admob.ShowAd_Banner();
    }

    public void HideBannerAd()
    {
        _admob.CloseAd_Banner();
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="callBack">是否购买成功.</param>
    public void PurchaseItem(ItemName itemName, System.Action<bool> callBack)
    {
        // Maps the game item to its store product ID via ItemsData.itemsInfo, filled in Initial;
        // the purchase manager reports the outcome through callBack.
        string key = ItemsData.itemsInfo[itemName].itemID;
        _iap.OnPurchaseItem(key, callBack);
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="callBack">是否分享成功.</param>
    public void Share(Action<bool> callBack)
    {
        _share.Share(callBack);
    }

    /// <summary>
    /// 显示全球排行榜界面
    /// </summary>
    public void ShowLeaderBoard()
    {
    }

    /// <summary>
    /// 汇报自己的score至服务器
    /// </summary>
    /// <param name="score">Score.</param>
    public void ReportScore(string leaderBoardID, long score, Action<bool> callBack)
    {
    }

    /// <summary>
    /// The five direct show methods below skip weights, readiness checks, the ad-removal purchase
    /// and the cooldown, and pass no callback.
    /// </summary>
    public void ShowInterAd_UnityAds()
    {
        _unityAds.ShowInterAds(null);
    }

    public void ShowInterAd_Admob()
    {
        _admob.ShowAd_Inter(null);
    }

    public void ShowInterAd_Vungle()
    {
        _vungle.PlayInterAd(null);
    }

    public void ShowVideoAd_Vungle()
    {
        _vungle.PlayVideoAds(null);
    }

    public void ShowVideoAd_UnityAds()
    {
        _unityAds.ShowVideoAds(null);
    }

    /// <summary>
    /// Prints only when SDKData.USE_SDK_LOG is set; a non-empty label is wrapped in brackets before
    /// the message, and the local time is appended.
    /// </summary>
    public static void SDKLog(string message, string label = "")
    {
        if (SDKData.USE_SDK_LOG)
        {
            if (label != string.Empty)
            {
                label = "【" + label + "】";
            }
            Debug.Log("-----SDK LOG-----: " + label + message + "   " + System.DateTime.Now);
        }
    }

    public void TempCloseAudio()
    {
        // Finds the first active SoundMusicManager in the scene; if there is none, nothing
        // happens.
        SoundMusicManager soundManager = GameObject.FindObjectOfType<SoundMusicManager>();
        if(soundManager != null)
        {
            soundManager.TempStopSound();
        }
    }

    public void RecoverAudio()
    {
        SoundMusicManager soundManager = GameObject.FindObjectOfType<SoundMusicManager>();
        if (soundManager != null)
        {
            soundManager.RecoverSound();
        }
    }


	/// <summary>
	/// Real time when the app last went to the background, used on resume to measure the pause.
	/// </summary>
	float exitTime;
	/// <summary>
	/// Unity calls this with true on going to the background and false on return.
	/// </summary>
	void OnApplicationPause(bool state) {
		if (state) {
			exitTime=Time.realtimeSinceStartup;
			Debug.Log("进入后台");

		} else {
			float pauseTime=Time.realtimeSinceStartup-exitTime;
			Debug.Log("返回游戏，后台时长："+pauseTime);
			// Background time does not count toward the interstitial cooldown: if the next show
			// was due at 100 s and the app was paused at 90 s for 30 s, it is now due at 130 s,
			// still 10 s away.
			nextShowInterTime+=pauseTime;
			// Hides the payment loading overlay on return, since the external payment flow runs
			// while the app is in the background; needs an object named HuaBu in the scene.
			GameObject.Find ("HuaBu").transform.Find ("load").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 评分
	/// </summary>
	public void pingLun()
	{
		// Grants GameData.RATE_REWARD_COINS only when the rating manager reports success.
		_rate.Rate((success) =>
			{
				if (success)
				{
					UFSingleton<SMBinding>.Instance.AddCoins(GameData.RATE_REWARD_COINS);
				}
			});
	}

	#region 内购

	/// <summary>
	/// 内购
	/// </summary>
	public void IAPgo(int item)
	{
		// The int must match an ItemName value; it is stored before anything else so the payment
		// panel and zhiFu act on this item.
		curItem = (ItemName)item;
		Debug.Log(item + "输出" + curItem);
		// Remote switch: 1 opens the payment-choice panel, 0 buys at once through the purchase
		// manager, and any other value, including the default -1 when the parameter is absent,
		// does nothing.
		int showIAP = Singleton<DGParamManager>.Instance.GetParam_Int(DGParamsType.showIAP,-1);
		if (showIAP == 1){
			GameObject.Find("HuaBu").transform.Find("hei").gameObject.SetActive(true);
		}else if(showIAP == 0) {
			SDKController.Instance.PurchaseItem(curItem, (success) =>
				{
					if (success)
					{
						// Coins granted per item on success; other items grant no coins in this
						// callback.
						if (curItem == ItemName.Item0)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(2000);
						}
						else if (curItem == ItemName.Item2)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(5000);
						}
						else if (curItem == ItemName.Item3)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(12000);
						}
						else if (curItem == ItemName.Item4)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(50000);
						}
						else if (curItem == ItemName.Item5)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(250000);
						}
					}
				});
		}
	}

	/// <summary>
	/// 关闭黑暗
	/// </summary>
	public void guanBi()
	{
		// Hides the payment-choice panel opened by IAPgo.
		GameObject.Find("HuaBu").transform.Find("hei").gameObject.SetActive(false);
	}

	//支付按钮
	public bool guGe = false;

	/// <summary>
	/// Selects payment method 0 to 7: records it for zhiFu, shows the email field for every method
	/// except 1, and highlights only the chosen button's "Image (1)" marker while hiding the other
	/// seven.
	/// </summary>
	public void dianJi(int item)
	{
		m_fangShi = item;
		//邮箱正则
		Regex re = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
		if (item == 0)
		{
			// An invalid address only disables the pay button; a valid one leaves the button as it
			// was, and shiJian is what enables it.
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 1) 
		{
			// Method 1 goes through the in-app purchase manager and needs no email, so the pay
			// button is enabled and the email field hidden.
			guGe = true;
			//谷歌支付按钮肯定是可以使用的
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = true;
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 2)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 3)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 4)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			//支付宝wap支付图片
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 5)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			//jcb支付图片
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 6)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			//visa支付图片
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(false);
		}
		else if (item == 7)
		{
			if (!re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text))
			{
				// 邮箱地址非法. .                
				GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			}

			//MasterCard支付图片
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (1)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (2)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (3)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (4)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (5)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (6)/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/Button (7)/Image (1)").gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// 关闭内购加载图
	/// </summary>
	public void CloseLoadingPanel()
	{
		// Hides the loading overlay that zhiFu shows for the external payment methods.
		GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(false);
	}

	/// <summary>
	/// 点击内购按钮跳转支付界面
	/// </summary>
	public void zhiFu()
	{
		// Starts payment for curItem with the method saved by dianJi; methods 0 and 2 to 7 each
		// map to one GooglePay_PaymentChannel value, and 1 uses the in-app purchase manager.
		Debug.Log("支付");
		if (m_fangShi == 0)
		{
			// Shows the loading overlay before handing off; it is hidden again by
			// CloseLoadingPanel or on return from the background.
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.PayPal;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            // Price is sent as text from ItemsData, together with the display name and the email
            // typed into the panel's field.
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 1)
		{
			// Same purchase flow and coin amounts as IAPgo with showIAP 0, with no email or
			// loading overlay.
			SDKController.Instance.PurchaseItem(curItem, (success) =>
				{
					if (success)
					{
						if (curItem == ItemName.Item0)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(2000);
						}
						else if (curItem == ItemName.Item2)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(5000);
						}
						else if (curItem == ItemName.Item3)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(12000);
						}
						else if (curItem == ItemName.Item4)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(50000);
						}
						else if (curItem == ItemName.Item5)
						{
							UFSingleton<SMBinding>.Instance.AddCoins(250000);
						}
					}
				});
		}
		else if (m_fangShi == 2)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.aptg_PS;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 3)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.aytm_PS;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 4)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.Alipay_H5;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 5)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.Credit_JCB;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 6)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.Credit_Visa;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
		else if (m_fangShi == 7)
		{
			GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(true);
			GooglePay_PaymentChannel channel = GooglePay_PaymentChannel.Credit_MasterCard;
			GooglePayData data = new GooglePayData();
			data.productName = ItemsData.itemsInfo[curItem].displayName;
			data.channel = channel;
            data.email = GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text;
            data.amount = ItemsData.itemsInfo[curItem].price.ToString();
			UFSingleton<GooglePaymentManager>.Instance.Pay(data);
		}
	}

	/// <summary>
	/// Re-validates the email field, presumably on each edit: a match, or method 1, enables the pay
	/// button and hides the warning image and text; otherwise the button is disabled and the
	/// warning shown.
	/// </summary>
	public void shiJian()
	{
		// Same pattern as in dianJi, so both methods agree on what counts as a valid address.
		Regex re = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
		if (re.IsMatch(GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/InputField").GetComponent<InputField>().text) || m_fangShi == 1)
		{
			// 邮箱地址合法 .
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = true;
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/Image (1)").gameObject.SetActive(false);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/Text (1)").gameObject.SetActive(false);
		}
		else
		{
			// 邮箱地址非法. .                
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/zhifu").GetComponent<Button>().interactable = false;
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/Image (1)").gameObject.SetActive(true);
			GameObject.Find("HuaBu").transform.Find("hei/GameObject/youxiang/Text (1)").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 关闭失败的提示框
	/// </summary>
	public void shiBai()
	{
		// Hides both failure prompts under HuaBu together, whichever one was open.
		GameObject.Find("HuaBu").transform.Find("fail").gameObject.SetActive(false);
		GameObject.Find("HuaBu").transform.Find("shiBai").gameObject.SetActive(false);
	}
	#endregion
}
