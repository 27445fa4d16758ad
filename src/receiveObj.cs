/*
 * Persistent bridge between the game and the Android UnityCall Java class, used to find and open
 * an app store and to show interstitial and rewarded ads, with results arriving as strings on its
 * public methods. For the store, a choice saved in PlayerPrefs is tried first, then a store
 * inferred from the device brand. Failing both, Update queries package names one per second until
 * one is reported present or the list runs out. WHADCallBack normalises ad results, hides the
 * loading panel and forwards type and outcome to UnityAdsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class receiveObj : MonoBehaviour
{
    public static receiveObj Instance;

    string appId = "YOUR_APP_ID";
    string setOaid = "YOUR_OAID";
    string splashAdZoneId = "YOUR_SPLASH_AD_ZONE_ID";
    string InterstitialId = "YOUR_INTERSTITIAL_AD_ZONE_ID";
    string inspireAdZoneId = "YOUR_REWARD_AD_ZONE_ID";
    

    public Text btn;
    public Text btn2;

    public GameObject _panelCheckAppStore;
    public GameObject _panelAdLoading;

    private AndroidJavaObject androidJavaObject;

    /// <summary>
    /// Default scan order, and the filter that decides which reported packages are queried first in
    /// CheckAppStoreByBrand.
    /// </summary>
    private List<string> packageList = new List<string>
    {
        "com.huawei.appmarket", "com.xiaomi.market", "com.oppo.market", "com.heytap.market", "com.bbk.appstore", "com.sec.android.app.samsungapps", "com.meizu.mstore",
        "com.lenovo.leos.appstore", "zte.com.market", "com.tencent.android.qqdownloader", "com.qihoo.appstore", "com.baidu.appsearch",
        //不常用应用商店
        "com.wandoujia.phoenix2", "com.taobao.appcenter", "com.hiapk.marketpho"
    };

    private int currC = -1;
    private string currOpenAppStoreName = "";
    private string checkAppName = "";

    /// <summary>
    /// True while no scan is running; CheckAppStore does nothing until OnBtnClick or CheckOnlyOne
    /// sets it false.
    /// </summary>
    private bool CheckEnd = true;

    private bool isExist = true;
    private string BrandName = "";
    private List<string> appStoreList = new List<string>();
    private List<string> tempStoreList = new List<string>();
    private string currAppStoreName = "";
    /// <summary>
    /// Stops DoActiveApp from opening a store again on later frames, because a successful scan
    /// leaves CheckEnd false.
    /// </summary>
    private bool isOpenOtherApp;
    public string LastFinish = "";

    private float t_time; // 计时器
    private float totle_time; // 计时器 总时间
    private int count; // 用来计数

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        //隐藏提示框
        _panelCheckAppStore.SetActive(false);

        androidJavaObject = new AndroidJavaObject("com.unity3d.player.UnityCall");

        //应用在后台仍然运行游戏
        Application.runInBackground = true;

        // With a saved store the device query is skipped, since OnBtnClick uses the saved name
        // directly.
        if (!PlayerPrefs.HasKey("AppStoreName"))
        {
            androidJavaObject.Call("GetAppList");
        }

        // Until a brand-and-packages string replaces appStoreList, scans use the default package
        // order.
        if(appStoreList.Count == 0)
        {
            appStoreList = new List<string>(packageList);
        }
    }

    private void CheckAppStore()
    {
        if (!CheckEnd)
        {
            if (!isExist)
            {
                // t_time starts at 1 when a scan begins, so the first query goes out on the first
                // frame and the rest go one second apart; totle_time counts queries and is shown
                // as elapsed seconds.
                t_time += Time.deltaTime;
                if (t_time > 1)
                {
                    // Every package has been queried without a "true" reply, so the scan shows a
                    // not-found notice and ends; with an empty list this happens on the first
                    // tick.
                    if (count >= appStoreList.Count)
                    {
                        PanelReward.Instance.SetMsgInfo("温馨提示", "没有找到应用商店，请先安装。", "确定", null);
                        _panelCheckAppStore.SetActive(false);
                        CheckEnd = true;
                        count = 0;
                        return;
                    }

                    // count moves past the package just queried, which is why DoActiveApp opens
                    // appStoreList[count - 1].
                    androidJavaObject.Call("checkAppExistToUnity", appStoreList[count]);
                    count++;
                    t_time = 0;
                    totle_time++;

                    SetTipInfo(string.Format("打开应用商店中·····\n" + "{0}s", totle_time));
                }
            }
            else
            {
                DoActiveApp();
            }
        }
    }

    public void OnBtnClick()
    {
        // The saved store is checked first, then the brand's preferred store, each on its own; the
        // "没有" marker from an unrecognised brand starts the full scan instead.
        if (PlayerPrefs.HasKey("AppStoreName"))
        {
            currOpenAppStoreName = PlayerPrefs.GetString("AppStoreName");
            checkAppName = currOpenAppStoreName;
            androidJavaObject.Call("checkAppExistToUnityOnlyOne", currOpenAppStoreName);
        }
        else if (currAppStoreName != "没有")
        {
            checkAppName = currAppStoreName;
            androidJavaObject.Call("checkAppExistToUnityOnlyOne", currAppStoreName);
        }
        else
        {
            isExist = false;
            CheckEnd = false;
            isOpenOtherApp = false;
            count = 0;
            t_time = 1;
            totle_time = 0;

            _panelCheckAppStore.SetActive(true);

        }
    }

    // Update is called once per frame
    void Update()
    {
        CheckAppStore();
    }

    public void CheckOnlyOne(string str)
    {
        // A present store is opened and saved for later clicks; an absent one starts the scan with
        // the same reset as OnBtnClick.
        if (str == "true")
        {
            isExist = true;
            androidJavaObject.Call("DoActiveApp", checkAppName);
            PlayerPrefs.SetString("AppStoreName", checkAppName);
        }
        else if (str == "false")
        {
            isExist = false;
            CheckEnd = false;
            isOpenOtherApp = false;
            count = 0;
            t_time = 1;
            totle_time = 0;

            _panelCheckAppStore.SetActive(true);
        }
    }

    /// <summary>
    /// 该方法为Android调用Unity的接口
    /// </summary>
    /// <param name="str">"true"、"false"，或用"&"拼接而成的"键:品牌"与"键:包名,包名"字符串</param>
    public void UnityMethod(string str)
    {
        if(str == "true")
        {
            isExist = true;
        }
        else if(str == "false")
        {
            isExist = false;
        }
        else
        {
            CheckAppStoreByBrand(str);
        }
    }

    private void CheckAppStoreByBrand(string str)
    {
        // Expects "key:brand&key:pkg,pkg"; without the '&' or ':' separators the indexing throws.
        // E.g. "b:X&p:q,,r", where q is in packageList and r is not, gives [q, r]: known stores
        // keep their reply order ahead of the others, and empty names are dropped.
        var ss = str.Split('&');
        appStoreList.Clear();
        tempStoreList.Clear();
        var brand = ss[0].Split(':');
        var PackageNames = ss[1].Split(':');
        BrandName = brand[1];
        var pn = PackageNames[1].Split(',');
        for (int i = 0; i < pn.Length; i++)
        {
            if (packageList.Contains(pn[i]))
            {
                appStoreList.Add(pn[i]);
            }
            else
            {
                if (pn[i] != "")
                {
                    tempStoreList.Add(pn[i]);
                }
            }
        }

        if(tempStoreList.Count != 0)
        {
            appStoreList.AddRange(tempStoreList);
        }
        
        GetAppStoreNameByBrandName();
    }

    private void GetAppStoreNameByBrandName()
    {
        // Upper-casing lets the brand match in any letter case; an unlisted brand gets the "没有"
        // marker, which sends OnBtnClick to the full scan.
        switch (BrandName.ToUpper())
        {
            case "HUAWEI":
            case "NOVA":
                currAppStoreName = "com.huawei.appmarket";
                break;
            case "XIAOMI":
            case "HONGMI":
                currAppStoreName = "com.xiaomi.market";
                break;
            case "OPPO":
                currAppStoreName = "com.oppo.market";
                break;
            case "VIVO":
                currAppStoreName = "com.bbk.appstore";
                break;
            case "SAMSUNG":
                currAppStoreName = "com.sec.android.app.samsungapps";
                break;
            case "MEIZU":
                currAppStoreName = "com.meizu.mstore";
                break;
            case "LENOVO":
                currAppStoreName = "com.lenovo.leos.appstore";
                break;
            default:
                currAppStoreName = "没有";
                break;
        }
    }

    private void DoActiveApp()
    {
        // Opens a store only when the last query came back present and none has been opened yet in
        // this scan.
        if (!isOpenOtherApp && isExist)
        {
            _panelCheckAppStore.SetActive(false);
            androidJavaObject.Call("DoActiveApp", appStoreList[count - 1]);
            PlayerPrefs.SetString("AppStoreName", appStoreList[count - 1]);
            isOpenOtherApp = true;
        }
    }

    public void SetTipInfo(string com)
    {
        btn.text = com;
    }

    //展示插屏广告
    public void showInterstitialAd()
    {
        try
        {
            _panelAdLoading.SetActive(true);
            // A new Java object replaces the shared field that the store code also uses. A thrown
            // exception is reported as "Interstitial$Failed", so the loading panel still closes.
            androidJavaObject = new AndroidJavaObject("com.unity3d.player.UnityCall");
            androidJavaObject.Call("showInterstitialAd");
        }
        catch (System.Exception e)
        {
            Debug.Log("报错了：" + e.ToString());
            WHADCallBack("Interstitial$Failed");
        }
    } 

    //展示激励广告
    public void ShowRewardVideoAd()
    {
        try
        {
            _panelAdLoading.SetActive(true);
            // Same pattern as the interstitial: an exception is routed through WHADCallBack as
            // "Reward$Failed".
            androidJavaObject = new AndroidJavaObject("com.unity3d.player.UnityCall");
            androidJavaObject.Call("ShowRewardVideoAd");
        }
        catch (System.Exception e)
        {
            Debug.Log("报错了：" + e.ToString());
            WHADCallBack("Reward$Failed");
        }
    }

    //初始化SDK
    public void InitWHSDK()
    {
        try
        {
            androidJavaObject = new AndroidJavaObject("com.unity3d.player.UnityCall");
            androidJavaObject.Call("InitWHSDK");
        }
        catch (System.Exception e)
        {
            Debug.Log("报错了：" + e.ToString());
        }
    }

    //广告回调方法
    public void WHADCallBack(string msg)
    {
        // msg must have the form "Type$Result"; without a '$', entries[1] throws.
        string[] entries = msg.Split('$');
        string ADType = entries[0];
        string ADResult = entries[1];
        if(ADResult == "Show" || ADResult == "Failed")
        {
            _panelAdLoading.SetActive(false);

            LastFinish = "";
        }
        if(ADResult == "LoadComplete")
        {
            _panelAdLoading.SetActive(false);
        }
        // VideoComplete is remembered so that the next Close counts as finished; within this class
        // only Show, Failed or a skipped Close clear LastFinish.
        if(ADResult == "VideoComplete")
        {
            LastFinish = ADResult;
            _panelAdLoading.SetActive(false);
        }
        // A Close with no VideoComplete before it is forwarded as "Skipped". E.g. "Reward$Close"
        // alone becomes Reward/Skipped, while VideoComplete followed by Close forwards Close.
        if(ADResult == "Close" && LastFinish != "VideoComplete")
        {
            _panelAdLoading.SetActive(false);
            ADResult = "Skipped";
            LastFinish = "";
        }

        UnityAdsManager.instance.OnKJADCallBack(ADType, ADResult);//该方法为广告回调方法

        Debug.Log("广告的回调：" + msg);
        Debug.Log("广告类型：" + ADType);
        Debug.Log("广告结果：" + ADResult);
        Debug.Log("广告结果LastFinish：" + LastFinish);
    }

}
