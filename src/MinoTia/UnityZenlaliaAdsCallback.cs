/*
 * Game-side receiver for ad events. Most handlers only log. The load-complete, show-error and
 * reward handlers update the readiness flags isInterstitialADOK and isRewardedADOK on
 * GameCtrl._instance, and the reward handler also hands out rewards. OnVideoReward picks the
 * reward from whichever SDK._instance flag marks the ad that was playing, clears that flag, then
 * requests the next rewarded video load. GameCtrl._instance and SDK._instance must exist before
 * these events arrive.
 */
using UnityEngine;

namespace MinoTia
{
    public class UnityZenlaliaAdsCallback : IZenlaliaAdsCallbackHandler
    {
        public UnityZenlaliaAdsCallback()
        {

        }  
        /// <summary>
        /// Marks the interstitial as ready, then requests another load of the "Interstitial"
        /// placement with a count of 1.
        /// </summary>
        public  void OnLoadInterstitialAdComplete(string message)
        {
            GameCtrl._instance.isInterstitialADOK = true;
            UnityZenlaliaAdAdapter.LoadInterstitialAd("Interstitial", 1);
        }
        public void OnLoadInterstitialAdError(string message)
        {
            Debug.Log("OnLoadInterstitialAdError");
        }
        public void OnLoadRewardVideoComplete(string message)
        {
            GameCtrl._instance.isRewardedADOK = true;
            Debug.Log("OnLoadRewardVideoComplete");
        }
        public void OnLoadRewardVideoError(string message)
        {
            Debug.Log("OnLoadRewardVideoError"+ message);
        }
        public void OnReceivedInterstitialAd(string message)
        {
            // Clears the ready flag.
            GameCtrl._instance.isInterstitialADOK = false;
            Debug.Log("OnReceivedInterstitialAd");
        }
        public void OnReceivedRewardVideo(string message)
        {
            Debug.Log("OnReceivedRewardVideo");
        }
        public void OnShowInterstitialAd(string message)
        {
            Debug.Log("OnShowInterstitialAd");
        }
        public void OnShowInterstitialAdError(string message)
        {
            Debug.Log("OnShowInterstitialAdError");
        }
        public void OnShowRewardVideo(string message)
        {
            Debug.Log("OnShowRewardVideo"+ message+ "mmm");
        }
        /// <summary>
        /// Clears the rewarded-ready flag that OnLoadRewardVideoComplete sets.
        /// </summary>
        public void OnShowRewardVideoError(string message)
        {
            GameCtrl._instance.isRewardedADOK = false;
            Debug.Log("OnShowRewardVideoError");
        }
        public  void OnClickInterstitialAd(string message)
        {
            Debug.Log("OnClickInterstitialAd");
        }
        public void OnClickRewardVideo(string message)
        {
            Debug.Log("OnClickRewardVideo" + message);
        }
        public void OnCloseInterstitialAd(string message)
        {
            Debug.Log("OnCloseInterstitialAd");
        }

        public void OnCloseRewardVideo(string message)
        {
            Debug.Log("OnCloseRewardVideo");
        }
        /// <summary>
        /// The flags are tested in a fixed order and only the first one that is set is consumed. If
        /// both isDoubleAdditionADPlaying and isStoreFreeADPlaying are true, Addition runs, that
        /// flag is cleared, and isStoreFreeADPlaying stays true for a later reward. If no flag is
        /// set, no reward is given, but the ready flag is still cleared and a reload is still
        /// requested.
        /// </summary>
        public void OnVideoReward(string message)
        {
            if (SDK._instance.isDoubleAdditionADPlaying)
            {
                SDK._instance.isDoubleAdditionADPlaying = false;
                GameCtrl._instance.Addition();
            }
            else if (SDK._instance.isAcceleClickinBoxADPlaying)
            {
                SDK._instance.isAcceleClickinBoxADPlaying = false;
                GameCtrl._instance.AcceleClickinBoxADSuccessful();
            }
            else if (SDK._instance.isStoreFreeADPlaying)
            {
                SDK._instance.isStoreFreeADPlaying = false;
                GameCtrl._instance.goodsCtrl.RewardFreeGoods();
            }
            else if (SDK._instance.isLoginADPlaying)
            {
                SDK._instance.isLoginADPlaying = false;
                GameCtrl._instance.gainCtrl.RewardAddGainCoinAddition();
            }
            else if (SDK._instance.isUpgradeTownADPlaying)
            {
                SDK._instance.isUpgradeTownADPlaying = false;
                CollectanCtrl._instance.UpdateSuccessful();
            }
            // Runs whichever branch was taken: the watched ad is used up, so the flag drops and a
            // fresh "RewardedVideo" load is requested with count 1.
            GameCtrl._instance.isRewardedADOK = false;
            UnityZenlaliaAdAdapter.LoadRewardedVideoAd("RewardedVideo", 1);
        }

        public void OnExpressAdClicked(string message)
        {
            Debug.Log("OnExpressAdClicked");
        }

        public void OnExpressAdFailed(string message)
        {
            Debug.Log("OnExpressAdFailed");
        }

        public  void OnExpressAdReady(string message)
        {
            Debug.Log("OnExpressAdReady");
        }

        public  void OnExpressAdShown(string message)
        {
            Debug.Log("OnExpressAdShown");
         }
        }
}
