using System.Collections.Generic;

namespace Quametor.Unity
{
    /// <summary>
    /// 接口。
    /// </summary>
    internal interface IQuametor
    {
        /// <summary> 初始化SDK。 </summary>
        ///  hideUnityDelegate 隐藏回调
        ///  onInitComplete 初始化回调 param message 初始化结果
        void Init(HideUnityDelegate hideUnityDelegate, InitDelegate onInitComplete);

        /// <summary> 初始化平台黄金眼数据 </summary>
        void InitGoldenEye();

        /// <summary> 是否为开发在测试阶段，日志打印在coolog统一查询 </summary>
        /// enableLog 开启调试 关闭日志上报
        void SetEnableLog(bool enableLog);

        // ---- 插屏广告 ----
        /// <summary> 准备插屏广告 </summary>
        void InitInterstitialAd();

        /// <summary> 调用即开始拉去插屏广告 </summary>
        ///  placementName 插屏广告位ID
        ///  loadCount 拉取广告数量 默认1
        void LoadInterstitialAd(string placementName, int loadCount);

        /// <summary> 预加载插屏广告 </summary>
        ///  placementName 插屏广告位ID
        ///  loadCount 预加载插屏广告数量 默认1
        void PreloadInterstitialAd(string placementName, int loadCount);

        /// <summary> 进入场景时加载插屏广告 </summary>
        ///  placementName 插屏广告位ID
        ///  loadCount 预加载插屏广告数量 默认1
        void FetchInterstitialAd(string placementName, int loadCount);

        /// <summary> 展示插屏广告 </summary>
        ///   showQuiet 默认true 没有广告不提示
        void ShowInterstitialAd(bool showQuiet = true);

        /// <summary> 激活插屏广告位 </summary>
        ///   placementNames 插屏广告位集合
        void ActivateInterstitialAdPlacement(List<string> placementNames);

        /// <summary> 没有激活的广告位，尝试调用，提示没有激活 </summary>
        /// placementNames 插屏广告位集合
        /// 不激活的的请求SDK不会加载此广告位的广告
        void DeactivateInterstitialAdPlacement(List<string> placementNames);

        /// <summary> 销毁插屏广告实例 </summary>
        void ClearInterstitialAd();

        // ----- 激励视频 ------

        /// <summary> 准备激励视频广告 </summary>
        void InitRewardedVideo();


        /// <summary> 调用即开始拉取视频广告 </summary>
        /// placementName 视频广告位ID
        /// loadCount 拉取广告数量
        void LoadRewardedVideo(string placementName, int loadCount);

        /// <summary> 预加载激励视频广告 </summary>
        /// placementName 视频广告位ID
        /// loadCount 拉取广告数量
        void PreloadRewardedVideo(string placementName, int loadCount);


        /// <summary> 进入场景时加载激励视频广告 </summary>
        /// placementName 视频广告位ID
        /// loadCount 拉取广告数量
        void FetchRewardedVideo(string placementName, int loadCount);

        /// <summary> 显示激励视频广告 </summary>
        /// showQuiet 默认true 没有广告不提示
        void ShowRewardedVideo(bool showQuiet = true);

        /// <summary> 销毁激励视频广告实例 </summary>
        void ClearRewardedVideo();

        /// <summary> 激活视频广告位 </summary>
        /// placementNames 视频广告位集合
        void ActivateRewardedVideoPlacement(List<string> placementNames);

        /// <summary> 没有激活的广告位，尝试调用，提示没有激活 </summary>
        /// placementNames 视频广告位集合
        /// 不激活的的请求SDK不会加载此广告位的广告
        void DeactivateRewardedVideoPlacement(List<string> placementNames);

        // ----- 嵌入型 ------

        /// <summary> 激活嵌入型广告位 </summary>
        /// placementName 嵌入型广告位ID
        void ActivateExpressAdPlacement(List<string> placementNames);

        /// <summary> 没有激活的广告位，尝试调用，提示没有激活 </summary>
        /// placementNames 嵌入型广告位ID
        /// 不激活的的请求SDK不会加载此广告位的广告
        void DeactivateExpressAdPlacement(List<string> placementNames);

        /// <summary> 实例化嵌入型广告实例 </summary>
        /// placementName 嵌入型广告位ID
        void CreateExpressAdView(string placementName);

        /// <summary> 预加载嵌入型型广告实例  </summary>
        /// placementName 嵌入型广告位ID
        void PrepareExpressAd(string placementName);

        /// <summary> 检查广告是否准备就绪 </summary>
        /// placementName 嵌入型广告位ID
        bool IsExpressAdReady(string placementName);

        /// <summary> 切换嵌入型广告 </summary>
        /// placementName 嵌入型广告位ID
        void SwitchExpressAd(string placementName);

        /// <summary> 销毁嵌入型型广告实例  </summary>
        /// placementName 嵌入型广告位ID
        void DestroyExpressAdView(string placementName);

        /// <summary> 输出日志 </summary>
        /// tag 日志标签
        /// message 日志内容
        void AndroidLog(string tag, string message);


    }
}
