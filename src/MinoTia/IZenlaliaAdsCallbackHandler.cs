/*
 * Groups the ad events by kind: interstitials and rewarded videos each report receiving, loading,
 * showing, clicking and closing, and rewarded video also reports the reward. Every method gets
 * only the message string.
 */
namespace MinoTia
{
    /// <summary>
    /// 广告事件回调（接口）: the SDK's ad events, less OnInitComplete, each with the SDK's message.
    /// </summary>
    public interface IZenlaliaAdsCallbackHandler
    {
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
        void OnVideoReward(string message);

        /// <summary>
        /// Express ads have a single failure event, so a handler cannot tell a failed prepare from
        /// a failed show by which method is called.
        /// </summary>
        void OnExpressAdShown(string message);
        void OnExpressAdClicked(string message);
        void OnExpressAdReady(string message);
        void OnExpressAdFailed(string message);
    }
}
