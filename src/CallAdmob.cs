/*
 * Wraps the admob plugin for the rest of the game through a static Instance set in Awake. Start
 * runs initAdmob, which fills the ad unit ids, takes the Admob singleton, subscribes the four
 * event handlers, initializes the SDK and requests the first interstitial and rewarded video. The
 * ready and show methods start a new load whenever nothing is ready, and the close handlers reload
 * after each showing, so an ad of each kind is normally kept waiting.
 */
using UnityEngine;
using admob;

public class CallAdmob : MonoBehaviour {

    public static CallAdmob Instance;
    /// <summary>
    /// Null until Start has run initAdmob, so the public methods here must not be called before
    /// then.
    /// </summary>
    public Admob ad;

    /// <summary>
    /// The ids stay empty until initAdmob assigns them at Start.
    /// </summary>
    private string appID = string.Empty;
    // Replace with you ad unit id
    private string bannerID = string.Empty;
    // Replace with you ad unit id
    private string interstitialID = string.Empty;
    // Replace with you ad unit id
    private string rewardedVideoID = string.Empty;
    // Replace with you ad unit id
    private string nativeBannerID = string.Empty;
    
    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        initAdmob();
	}

    private void initAdmob()
    {
        appID = "YOUR_ADMOB_APP_ID";
        bannerID = "YOUR_BANNER_AD_UNIT_ID";
        interstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        rewardedVideoID = "YOUR_REWARDED_AD_UNIT_ID";
        nativeBannerID = "YOUR_REWARDED_AD_UNIT_ID";

        ad = Admob.Instance();

        //注册事件通知回调
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler +=onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.nativeBannerEventHandler += onNativeBannerEvent;

        // Handlers are attached first so that events from the requests below reach them; the SDK
        // gets the app id before any ad is requested.
        ad.initSDK(appID);//初始化SDK
        ad.initAdmob(bannerID,interstitialID);//请求Banner和插屏广告
        ad.loadInterstitial(); //加载插屏广告
        ad.loadRewardedVideo(rewardedVideoID); // 加载奖励视频广告
    }



    public void showBannerRelative(int width, int height, int pos) {
        // The size is built from the given width and height; pos, a 0 and the fixed name
        // "defaultBanner" are passed on as given.
        ad.showBannerRelative(new AdSize(width, height), pos, 0, "defaultBanner");
    }
    public void showNativeBannerRelative(int width, int height, int pos) {
        ad.showNativeBannerRelative(new AdSize(width, height),pos,0,nativeBannerID,"defaultNativeBanner");
    }
  
    /**
     * 判断插屏广告是否加载完成
     * @return true 已经加载完成  false 未加载完成
     */
    public bool isInterstitialReady()
    {
        // A miss starts a load and then asks again, so the result reflects the state just after
        // that request and may still be false while loading.
        if (!ad.isInterstitialReady())
        {
            ad.loadInterstitial(); //如果广告还没有加载完成，马上加载广告
        }
        return ad.isInterstitialReady();
    }

    /**
     * 显示插屏广告
     * @return true 广告已经成功显示 false 广告还未加载显示失败
     */
    public bool showInterstitial()
    {
        // Returns false without showing when nothing is loaded, and starts a load so a later call
        // can succeed.
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
            return true;
        }
        else
        {
            ad.loadInterstitial(); //如果广告还未加载完成，马上加载广告
            return false;
        }
    }

    /**
     * 判断奖励视频广告是否加载完成
     * @return true 已经加载完成  false 未加载完成
     */

    public bool isRewardedVideoReady()
    {
        // Same pattern as isInterstitialReady, loading with the rewarded video unit id.
        if (!ad.isRewardedVideoReady())
        {
            ad.loadRewardedVideo(rewardedVideoID); //如果广告还没有加载完成，马上加载广告
        }
        return ad.isRewardedVideoReady();
    }

    /**
     * 显示奖励视频广告
     * @return true 广告已经成功显示 false 广告还未加载显示失败
     */
    public bool showRewardedVideo()
    {
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
            return true;
        }
        else
        {
            ad.loadRewardedVideo(rewardedVideoID); //如果广告还未加载完成，马上加载广告
            return false;
        }
    }

    private void onBannerEvent(string eventName, string msg) {
        Debug.Log("~~~~onAdmobBannerEvent---" + eventName+"   "+msg);
    }


    private void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("~~~onAdmobEvent---" + eventName + "   " + msg);
        // Reloading once an interstitial closes lets the next one load ahead of the following
        // showInterstitial call.
        if(eventName == AdmobEvent.onAdClosed)
        {
            ad.loadInterstitial();
        }
    }

  

    private void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
        // After a rewarded video closes, a new one is requested with the same unit id; other
        // events are only logged.
        if (eventName == AdmobEvent.onAdClosed)
        {
            ad.loadRewardedVideo(rewardedVideoID);
            
        }
    }

    private void onNativeBannerEvent(string eventName, string msg)
    {
        Debug.Log("onAdmobNativeBannerEvent---" + eventName + "   " + msg);
        
    }
}
