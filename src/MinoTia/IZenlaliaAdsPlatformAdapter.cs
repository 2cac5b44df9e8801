using System.Collections.Generic;

namespace MinoTia
{
    /// <summary>
    /// 广告事件监听器（接口）
    /// </summary>
    public interface IZenlaliaAdsPlatformAdapter
    {
        /// <summary>
        /// 初始化平台黄金眼数据
        /// </summary>
        void InitGoldenEye();

        /// <summary>
        /// 是否为开发在测试阶段，日志打印在coolog统一查询
        /// </summary>
        /// <param name="enableLog">If set to <c>true</c> 调试 关闭日志上报.</param>
        void SetEnableLog(bool enableLog);

        //--- 插屏广告 ---
        /// <summary>
        /// 激活插屏广告位
        /// </summary>
        /// <param name="placementNames">插屏广告位Id集合</param>
        void ActivateInterstitialPlacement(List<string> placementNames);

        /// <summary>
        /// 没有激活的广告位，尝试调用，提示没有激活
        /// 不激活的的请求SDK不会加载此广告位的广告
        /// </summary>
        /// <param name="placementNames">插屏广告位Id集合</param>
        void DeactivateInterstitialPlacement(List<string> placementNames);

        /// <summary>
        ///  调用即开始拉去广告
        /// </summary>
        /// <param name="placementName">插屏广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void LoadInterstitialAd(string placementName, int loadCount = 1);

        /// <summary>
        /// Preload the interstitial ad.
        /// </summary>
        /// <param name="placementName">插屏广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void PreloadInterstitialAd(string placementName, int loadCount = 1);

        /// <summary>
        /// Fetchs the interstitial ad.
        /// </summary>
        /// <param name="placementName">插屏广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void FetchInterstitialAd(string placementName, int loadCount = 1);

        /// <summary>
        /// 展示插屏广告
        /// </summary>
        void ShowInterstitialAd();

        /// <summary>
        /// 检查插屏广告是否可播放
        /// </summary>
        bool CheckInterstitialAdTime();


        //--- 激励视频 ---
        /// <summary>
        /// 激活视频广告位
        /// </summary>
        /// <param name="placementNames">视频广告位Id集合</param>
        void ActivateRewardVideoPlacement(List<string> placementNames);

        /// <summary>
        /// 没有激活的广告位，尝试调用，提示没有激活
        /// 不激活的的请求SDK不会加载此广告位的广告
        /// </summary>
        /// <param name="placementNames">视频广告位Id集合</param>
        void DeactivateRewardVideoPlacement(List<string> placementNames);


        /// <summary>
        ///  调用即开始拉取视频广告
        /// </summary>
        /// <param name="placementName">视频广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void LoadRewardVideo(string placementName, int loadCount = 1);

        /// <summary>
        /// Preload the reward video ad.
        /// </summary>
        /// <param name="placementName">视频广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void PreloadRewardVideo(string placementName, int loadCount = 1);

        /// <summary>
        /// Fetch the reward video ad.
        /// </summary>
        /// <param name="placementName">视频广告位ID</param>
        /// <param name="loadCount">拉取广告数量</param>
        void FetchRewardVideo(string placementName, int loadCount = 1);

        /// <summary>
        /// 显示视频广告
        /// </summary>
        void ShowRewardVideo();

        /// <summary>
        /// Checks the reward video ad time.
        /// </summary>
        bool CheckRewardVideoTime();
    }
}
