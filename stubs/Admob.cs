// Stand-in for the AdMob plug-in (namespace admob); no ad service is here. A load makes its ad
// ready one second of game time later; showing a ready ad uses it up and raises its events through
// onAdClosed; a banner shown raises its handler's loaded event with the instance name.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdSize
    {
        public readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdmobEvent
    {
        public static readonly string onAdLoaded = "onAdLoaded";
        public static readonly string onAdOpened = "onAdOpened";
        public static readonly string onRewarded = "onRewarded";
        public static readonly string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        static Admob instance;

        public event AdmobEventHandler bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler, nativeBannerEventHandler;

        // The game time at which the loading ad is ready; MaxValue while none is loading.
        double interstitialAt = double.MaxValue, rewardedVideoAt = double.MaxValue;

        public static Admob Instance() => instance ??= new Admob();

        public void initSDK(string appID)
        {
            Debug.Log("Admob: started for " + appID);
        }

        public void initAdmob(string bannerID, string interstitialID)
        {
            Debug.Log("Admob: banner " + bannerID + ", interstitial " + interstitialID);
        }

        /// <summary>
        /// Starts a load unless an ad is ready; a new request starts the load again.
        /// </summary>
        public void loadInterstitial()
        {
            if (!isInterstitialReady())
                interstitialAt = Engine.now + 1;
        }

        public void loadRewardedVideo(string rewardedVideoID)
        {
            if (!isRewardedVideoReady())
                rewardedVideoAt = Engine.now + 1;
        }

        public bool isInterstitialReady() => Engine.now >= interstitialAt;

        public bool isRewardedVideoReady() => Engine.now >= rewardedVideoAt;

        public void showInterstitial()
        {
            if (!isInterstitialReady())
                return;
            interstitialAt = double.MaxValue;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdOpened, "interstitial");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "interstitial");
        }

        public void showRewardedVideo()
        {
            if (!isRewardedVideoReady())
                return;
            rewardedVideoAt = double.MaxValue;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdOpened, "rewardedVideo");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "1");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "rewardedVideo");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log($"Admob: banner {size.width}x{size.height} at position {position}");
            bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
        }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string nativeBannerID, string instanceName)
        {
            Debug.Log($"Admob: native banner {nativeBannerID} {size.width}x{size.height} at position {position}");
            nativeBannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
        }
    }
}
