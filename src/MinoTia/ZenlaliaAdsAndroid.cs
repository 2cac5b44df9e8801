/*
 * Android platform adapter with two roles. As IZenlaliaAdsPlatformAdapter it passes each request
 * straight to the matching method on KS.QuametorImpl: placement activation, load, fetch, preload,
 * show and express-ad view control. The only thing it adds is the fixed true argument on the show
 * calls. As IZenlaliaAdsCallbackHandler it relays each event method to
 * UnityZenlaliaAdAdapter.adsCallbackHandler with the message unchanged. Its constructor hands
 * InitDelegate to KS.Init, and InitDelegate sets up interstitial and rewarded video, then turns
 * logging on.
 */
using System.Collections.Generic;
using Quametor.Unity;
using UnityEngine;

namespace MinoTia
{
	public class ZenlaliaAdsAndroid : IZenlaliaAdsPlatformAdapter, IZenlaliaAdsCallbackHandler
	{
		/// <summary>
		/// The first argument to KS.Init is null and InitDelegate is the second; nothing else in
		/// this class calls InitDelegate.
		/// </summary>
		public ZenlaliaAdsAndroid()
		{
			KS.Init(null, InitDelegate);
		}

		/// <summary>
		/// Sets up both ad formats before enabling logging; a SetEnableLog(false) made through
		/// UnityZenlaliaAdAdapter before this runs is overridden by the true set here.
		/// </summary>
		void InitDelegate()
		{
			KS.QuametorImpl.InitInterstitialAd();
			KS.QuametorImpl.InitRewardedVideo();
			SetEnableLog(true);
			Debug.Log("----------------ZenlaliaAdsAndroid_SetEnableLog(true);");
		}

		public void InitGoldenEye()
		{
			KS.QuametorImpl.InitGoldenEye();
		}

		public void SetEnableLog(bool enableLog)
		{
			KS.QuametorImpl.SetEnableLog(enableLog);
		}

		#region Interstitial
		public void ActivateInterstitialPlacement(List<string> placementNames)
		{
			KS.QuametorImpl.ActivateInterstitialAdPlacement(placementNames);
		}

		public void DeactivateInterstitialPlacement(List<string> placementNames)
		{
			KS.QuametorImpl.DeactivateInterstitialAdPlacement(placementNames);
		}

		/// <summary>
		/// Load, preload and fetch differ only in which KS.QuametorImpl method they reach; each
		/// passes placementName and loadCount as given.
		/// </summary>
		public void LoadInterstitialAd(string placementName, int loadCount = 1)
		{

			KS.QuametorImpl.LoadInterstitialAd(placementName, loadCount);
		}

		public void PreloadInterstitialAd(string placementName,int loadCount = 1)
		{
			KS.QuametorImpl.PreloadInterstitialAd(placementName, loadCount);
		}

		public void FetchInterstitialAd(string placementName, int loadCount = 1)
		{
			KS.QuametorImpl.FetchInterstitialAd(placementName, loadCount);
		}
		public void ShowInterstitialAd()
		{
			// Passes true as the only argument; unlike the load calls, no placement name is given.
			KS.QuametorImpl.ShowInterstitialAd(true);
		}

		/// <summary>
		/// Relaying is skipped when no handler is registered or when the registered handler is this
		/// same object. Calling itself would re-enter this method and recurse without end. Every
		/// event method below uses the same guard.
		/// </summary>
		public void OnReceivedInterstitialAd(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnReceivedInterstitialAd(message);
			}
		}

		public void OnLoadInterstitialAdComplete(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnLoadInterstitialAdComplete(message);
			}
		}

		public void OnLoadInterstitialAdError(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null
				&& UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnLoadInterstitialAdError(message);
			}
		}
		public void OnShowInterstitialAd(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null
				&& UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnShowInterstitialAd(message);
			}
		}
		public void OnShowInterstitialAdError(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null
				&& UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnShowInterstitialAdError(message);
			}
		}
		public void OnClickInterstitialAd(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null
				&& UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnClickInterstitialAd(message);
			}
		}

		public void OnCloseInterstitialAd(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null
				&& UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnCloseInterstitialAd(message);
			}
		}

		/// <summary>
		/// Always reports true; no timing check is made.
		/// </summary>
		public bool CheckInterstitialAdTime()
		{
			return true;
		}
		#endregion

		#region RewardVideo
		/// <summary>
		/// Logs a fixed marker before activating, which the interstitial counterpart does not do.
		/// </summary>
		public void ActivateRewardVideoPlacement(List<string> placementNames)
		{
			Debug.Log("--------------------ActivateRewardVideoPlacement ");
			KS.QuametorImpl.ActivateRewardedVideoPlacement(placementNames);
		}

		public void DeactivateRewardVideoPlacement(List<string> placementNames)
		{
			KS.QuametorImpl.DeactivateRewardedVideoPlacement(placementNames);
		}

		public void PreloadRewardVideo(string placementName, int loadCount = 1)
		{
			KS.QuametorImpl.PreloadRewardedVideo(placementName, loadCount);
		}

		public void FetchRewardVideo(string placementName, int loadCount = 1)
		{
			KS.QuametorImpl.FetchRewardedVideo(placementName, loadCount);
		}

		public void LoadRewardVideo(string placementName, int loadCount = 1)
		{
			KS.QuametorImpl.LoadRewardedVideo(placementName, loadCount);
		}

		/// <summary>
		/// Relayed even though UnityZenlaliaAdsCallback only logs this event for rewarded video,
		/// while its interstitial counterpart clears the ready flag.
		/// </summary>
		public void OnReceivedRewardVideo(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnReceivedRewardVideo(message);
			}
		}

		public void OnLoadRewardVideoComplete(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnLoadRewardVideoComplete(message);
			}
		}

		public void OnLoadRewardVideoError(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnLoadRewardVideoError(message);
			}
		}

		/// <summary>
		/// Like ShowInterstitialAd, always passes true and names no placement.
		/// </summary>
		public void ShowRewardVideo()
		{
			KS.QuametorImpl.ShowRewardedVideo(true);
		}

		public void OnShowRewardVideo(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnShowRewardVideo(message);
			}
		}

		/// <summary>
		/// A show error reaches UnityZenlaliaAdsCallback, which clears isRewardedADOK there.
		/// </summary>
		public void OnShowRewardVideoError(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnShowRewardVideoError(message);
			}
		}

		public void OnClickRewardVideo(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnClickRewardVideo(message);
			}
		}

		public void OnCloseRewardVideo(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnCloseRewardVideo(message);
			}
		}

		/// <summary>
		/// Relays the reward event; UnityZenlaliaAdsCallback.OnVideoReward is where the reward is
		/// chosen and the next load is requested.
		/// </summary>
		public void OnVideoReward(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnVideoReward(message);
			}
		}

		/// <summary>
		/// Always reports true, like CheckInterstitialAdTime.
		/// </summary>
		public bool CheckRewardVideoTime()
		{
			return true;
		}
		#endregion
		
		#region ExpressAd
		/// <summary>
		/// The express-ad methods are plain pass-throughs; IsExpressAdReady returns the
		/// KS.QuametorImpl result unchanged.
		/// </summary>
		public void ActivateExpressAdPlacement(List<string> placementNames)
		{
			KS.QuametorImpl.ActivateExpressAdPlacement(placementNames);
		}

		public void DeactivateExpressAdPlacement(List<string> placementNames)
		{
			KS.QuametorImpl.DeactivateExpressAdPlacement(placementNames);
		}

		public void CreateExpressAdView(string placementName)
		{
			KS.QuametorImpl.CreateExpressAdView(placementName);
		}

		public void PrepareExpressAd(string placementName)
		{
			KS.QuametorImpl.PrepareExpressAd(placementName);
		}

		public bool IsExpressAdReady(string placementName)
		{
			return KS.QuametorImpl.IsExpressAdReady(placementName);
		}

		public void SwitchExpressAd(string placementName)
		{
			KS.QuametorImpl.SwitchExpressAd(placementName);
		}

		public void DestroyExpressAdView(string placementName)
		{
			KS.QuametorImpl.DestroyExpressAdView(placementName);
		}

		public void OnExpressAdShown(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnExpressAdShown(message);
			}
		}

		public void OnExpressAdClicked(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnExpressAdClicked(message);
			}
		}

		public void OnExpressAdReady(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnExpressAdReady(message);
			}
		}

		/// <summary>
		/// Failures are relayed like every other event; UnityZenlaliaAdsCallback only logs them.
		/// </summary>
		public void OnExpressAdFailed(string message)
		{
			if (UnityZenlaliaAdAdapter.adsCallbackHandler != null && UnityZenlaliaAdAdapter.adsCallbackHandler != this)
			{
				UnityZenlaliaAdAdapter.adsCallbackHandler.OnExpressAdFailed(message);
			}
		}
		#endregion
	}
}
