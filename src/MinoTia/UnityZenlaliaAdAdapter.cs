/*
 * Static front door for the ad layer: callers use these static methods, and each one forwards to
 * the single platform adapter held in adsPlatformAdapter. Init creates that adapter, always a
 * ZenlaliaAdsAndroid. It also stores the callback handler that the adapter relays events to, so
 * Init must run before any other call. The load, fetch, preload and show methods return silently
 * when Init has not run. The placement, log and GoldenEye methods call through with no guard, so
 * they need Init first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MinoTia
{
	public static class UnityZenlaliaAdAdapter
	{
		public const string GAMEOBJECT_NAME = "ZenlaliaAds_DoNotDestroy";
		/// <summary>
		/// Receives the relayed ad events; ZenlaliaAdsAndroid reads it on each event and skips
		/// relaying when it is null.
		/// </summary>
		public static IZenlaliaAdsCallbackHandler adsCallbackHandler = null;
		public static IZenlaliaAdsPlatformAdapter adsPlatformAdapter = null;
		public static GameObject MessengerGO = null;

		/// <summary>
		/// Only the first call takes effect: once adsPlatformAdapter is set, later calls return
		/// early and keep the first handler, so Init(a) followed by Init(b) leaves a in place.
		/// </summary>
		public static void Init(IZenlaliaAdsCallbackHandler callbackHandler)
		{
			if (adsPlatformAdapter != null)
				return;
			adsCallbackHandler = callbackHandler;
			// The adapter's constructor calls KS.Init, so that call happens only on the first
			// Init.
			adsPlatformAdapter = new ZenlaliaAdsAndroid();
		}

		public static void InitGoldenEye()
		{
			adsPlatformAdapter.InitGoldenEye();
		}

		public static void SetEnableLog(bool enableLog)
		{
			adsPlatformAdapter.SetEnableLog(enableLog);
		}

		public static void ActivateInterstitialPlacement(List<string> placementNames)
		{
			adsPlatformAdapter.ActivateInterstitialPlacement(placementNames);
		}
		
		public static void DeactivateInterstitialPlacement(List<string> placementNames)
		{
			adsPlatformAdapter.DeactivateInterstitialPlacement(placementNames);
		}


		/// <summary>
		/// loadCount is passed on unchanged and defaults to 1; with no adapter the request is
		/// dropped and no callback follows.
		/// </summary>
		public static void LoadInterstitialAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.LoadInterstitialAd(placementName, loadCount);
		}

		public static void FetchInterstitialAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.FetchInterstitialAd(placementName, loadCount);
		}

		public static void PreloadInterstitialAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.PreloadInterstitialAd(placementName, loadCount);
		}

		public static void ShowInterstitialAd()
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.ShowInterstitialAd();
		}

		public static void ActivateRewardVideoPlacement(List<string> placementNames)
		{
			adsPlatformAdapter.ActivateRewardVideoPlacement(placementNames);
		}

		public static void DeactivateRewardVideoPlacement(List<string> placementNames)
		{
			adsPlatformAdapter.DeactivateRewardVideoPlacement(placementNames);
		}

		public static void LoadRewardedVideoAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.LoadRewardVideo(placementName, loadCount);
		}

		public static void FetchRewardedVideoAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.FetchRewardVideo(placementName, loadCount);
		}

		public static void PreloadRewardedVideoAd(string placementName, int loadCount = 1)
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.PreloadRewardVideo(placementName, loadCount);
		}

		public static void ShowRewardedVideoAd()
		{
			if (adsPlatformAdapter == null)
			{
				return;
			}

			adsPlatformAdapter.ShowRewardVideo();
		}
	}
}
