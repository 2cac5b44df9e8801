/*
 * Declares the callbacks that each take one string message: one for SDK initialization and the
 * rest for interstitial, rewarded video and express ad events.
 */
namespace Quametor.Unity
{
    /// <summary>
    /// 接口。
    /// </summary>
    internal interface IQuametorCallbackHandler
    {
        void OnInitComplete(string message);

        void OnReceivedInterstitialAd(string message);
        void OnLoadInterstitialAdComplete(string message);
        void OnLoadInterstitialAdError(string message);
        void OnShowInterstitialAd(string message);
        void OnShowInterstitialAdError(string message);
        void OnClickInterstitialAd(string message);
        void OnCloseInterstitialAd(string message);

        void OnReceivedRewardVideo(string message);
        void OnLoadRewardVideoComplete(string message);
        void OnLoadRewardVideoError(string message);
        void OnShowRewardVideo(string message);
        void OnShowRewardVideoError(string message);
        void OnClickRewardVideo(string message);
        void OnCloseRewardVideo(string message);
        /// <summary>
        /// Rewarded videos have the same show, click and close events as interstitials, plus this
        /// one for granting the reward.
        /// </summary>
        void OnVideoReward(string message);

        void OnExpressAdShown(string message);
        void OnExpressAdClicked(string message);
        void OnExpressAdReady(string message);
        void OnExpressAdFailed(string message);
    }
}
