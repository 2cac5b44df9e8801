// Stand-in for the Quametor ad SDK (KS): keeps active placements and loaded ads per kind and
// answers, on a later frame, the ad adapter the game registered.
using System.Collections.Generic;
using MinoTia;
using UnityEngine;

namespace Quametor.Unity
{
    public static class KS
    {
        internal static IQuametor QuametorImpl { get; private set; }

        public static void Init(HideUnityDelegate hideUnityDelegate, InitDelegate onInitComplete)
        {
            QuametorImpl = new StandInQuametor();
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }
    }

    internal class StandInQuametor : IQuametor
    {
        private delegate void Callback(IZenlaliaAdsCallbackHandler handler, string message);

        // One kind of ad: its active placements (in activation order), those holding a loaded
        // ad, and the callbacks it answers with (null: the kind has no such answer).
        private class AdKind
        {
            public readonly List<string> active = new List<string>();
            public readonly List<string> loaded = new List<string>();
            public Callback received, loadComplete, loadError, shown, showError, reward, closed;
        }

        private readonly AdKind interstitial = new AdKind
        {
            received = (h, m) => h.OnReceivedInterstitialAd(m),
            loadComplete = (h, m) => h.OnLoadInterstitialAdComplete(m),
            loadError = (h, m) => h.OnLoadInterstitialAdError(m),
            shown = (h, m) => h.OnShowInterstitialAd(m),
            showError = (h, m) => h.OnShowInterstitialAdError(m),
            closed = (h, m) => h.OnCloseInterstitialAd(m)
        };

        private readonly AdKind rewardedVideo = new AdKind
        {
            received = (h, m) => h.OnReceivedRewardVideo(m),
            loadComplete = (h, m) => h.OnLoadRewardVideoComplete(m),
            loadError = (h, m) => h.OnLoadRewardVideoError(m),
            shown = (h, m) => h.OnShowRewardVideo(m),
            showError = (h, m) => h.OnShowRewardVideoError(m),
            reward = (h, m) => h.OnVideoReward(m),
            closed = (h, m) => h.OnCloseRewardVideo(m)
        };

        private readonly AdKind express = new AdKind
        {
            loadComplete = (h, m) => h.OnExpressAdReady(m),
            loadError = (h, m) => h.OnExpressAdFailed(m),
            shown = (h, m) => h.OnExpressAdShown(m),
            showError = (h, m) => h.OnExpressAdFailed(m)
        };

        public void Init(HideUnityDelegate hideUnityDelegate, InitDelegate onInitComplete)
        {
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public void InitGoldenEye()
        {
            Debug.Log("KS InitGoldenEye");
        }

        public void SetEnableLog(bool enableLog)
        {
            Debug.Log("KS SetEnableLog " + enableLog);
        }

        public void InitInterstitialAd()
        {
            Debug.Log("KS InitInterstitialAd");
        }

        public void InitRewardedVideo()
        {
            Debug.Log("KS InitRewardedVideo");
        }

        public void LoadInterstitialAd(string placementName, int loadCount)
        {
            Load(interstitial, placementName);
        }

        public void PreloadInterstitialAd(string placementName, int loadCount)
        {
            Load(interstitial, placementName);
        }

        public void FetchInterstitialAd(string placementName, int loadCount)
        {
            Load(interstitial, placementName);
        }

        public void ShowInterstitialAd(bool showQuiet = true)
        {
            Show(interstitial, null);
        }

        public void ActivateInterstitialAdPlacement(List<string> placementNames)
        {
            Activate(interstitial, placementNames);
        }

        public void DeactivateInterstitialAdPlacement(List<string> placementNames)
        {
            Deactivate(interstitial, placementNames);
        }

        public void ClearInterstitialAd()
        {
            interstitial.loaded.Clear();
        }

        public void LoadRewardedVideo(string placementName, int loadCount)
        {
            Load(rewardedVideo, placementName);
        }

        public void PreloadRewardedVideo(string placementName, int loadCount)
        {
            Load(rewardedVideo, placementName);
        }

        public void FetchRewardedVideo(string placementName, int loadCount)
        {
            Load(rewardedVideo, placementName);
        }

        public void ShowRewardedVideo(bool showQuiet = true)
        {
            Show(rewardedVideo, null);
        }

        public void ClearRewardedVideo()
        {
            rewardedVideo.loaded.Clear();
        }

        public void ActivateRewardedVideoPlacement(List<string> placementNames)
        {
            Activate(rewardedVideo, placementNames);
        }

        public void DeactivateRewardedVideoPlacement(List<string> placementNames)
        {
            Deactivate(rewardedVideo, placementNames);
        }

        public void ActivateExpressAdPlacement(List<string> placementNames)
        {
            Activate(express, placementNames);
        }

        public void DeactivateExpressAdPlacement(List<string> placementNames)
        {
            Deactivate(express, placementNames);
        }

        public void PrepareExpressAd(string placementName)
        {
            Load(express, placementName);
        }

        public bool IsExpressAdReady(string placementName)
        {
            return express.loaded.Contains(placementName);
        }

        public void SwitchExpressAd(string placementName)
        {
            Show(express, placementName);
        }

        public void CreateExpressAdView(string placementName)
        {
            Debug.Log("KS CreateExpressAdView " + placementName);
        }

        public void DestroyExpressAdView(string placementName)
        {
            express.loaded.Remove(placementName);
            Debug.Log("KS DestroyExpressAdView " + placementName);
        }

        public void AndroidLog(string tag, string message)
        {
            Debug.Log(tag + ": " + message);
        }

        private static void Activate(AdKind kind, List<string> placementNames)
        {
            foreach (string name in placementNames)
            {
                if (!kind.active.Contains(name))
                {
                    kind.active.Add(name);
                }
            }
        }

        private static void Deactivate(AdKind kind, List<string> placementNames)
        {
            foreach (string name in placementNames)
            {
                kind.active.Remove(name);
                kind.loaded.Remove(name);
            }
        }

        private static void Load(AdKind kind, string placementName)
        {
            if (!kind.active.Contains(placementName))
            {
                Answer(kind.loadError, placementName);
            }
            else
            {
                // A placement that already holds an ad answers only that it is ready.
                if (!kind.loaded.Contains(placementName))
                {
                    kind.loaded.Add(placementName);
                    Answer(kind.received, placementName);
                }
                Answer(kind.loadComplete, placementName);
            }
        }

        // Shows the ad the placement (null: the first active one with an ad) holds, and uses it up.
        private static void Show(AdKind kind, string placementName)
        {
            placementName = placementName ?? kind.active.Find(kind.loaded.Contains);
            if (placementName != null && kind.loaded.Remove(placementName))
            {
                Answer(kind.shown, placementName);
                Answer(kind.reward, placementName);
                Answer(kind.closed, placementName);
            }
            else
            {
                Answer(kind.showError, placementName ?? "no ad loaded");
            }
        }

        // Delivers the answer next frame to the adapter registered then, if there is one.
        private static void Answer(Callback callback, string message)
        {
            if (callback == null)
            {
                return;
            }
            Engine.Post(() =>
            {
                IZenlaliaAdsCallbackHandler handler = UnityZenlaliaAdAdapter.adsPlatformAdapter as IZenlaliaAdsCallbackHandler;
                if (handler != null)
                {
                    callback(handler, message);
                }
            });
        }
    }
}
