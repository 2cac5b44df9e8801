using System.Collections.Generic;
using UnityEngine;

namespace MinoTia
{
	/// <summary>
	/// The component on the SDK object that SDK.uaat holds; it hands each call on to
	/// UnityZenlaliaAdAdapter with the placement names the game's callback uses.
	/// </summary>
	public class UnityZenlaliaAdsTest : MonoBehaviour
	{
		const string INTERSTITIAL = "Interstitial";
		const string REWARDED_VIDEO = "RewardedVideo";

		public void InitZenlaliaAds()
		{
			UnityZenlaliaAdAdapter.Init(new UnityZenlaliaAdsCallback());
		}

		public void InitGoldenEye()
		{
			UnityZenlaliaAdAdapter.InitGoldenEye();
		}

		public void SetEnableLog(bool enableLog)
		{
			UnityZenlaliaAdAdapter.SetEnableLog(enableLog);
		}

		public void ActivateInterstitialPlacement()
		{
			UnityZenlaliaAdAdapter.ActivateInterstitialPlacement(new List<string> { INTERSTITIAL });
		}

		public void ActivateRewardVideoPlacement()
		{
			UnityZenlaliaAdAdapter.ActivateRewardVideoPlacement(new List<string> { REWARDED_VIDEO });
		}

		public void LoadInterstitialAd()
		{
			UnityZenlaliaAdAdapter.LoadInterstitialAd(INTERSTITIAL);
		}

		public void LoadRewardedVideoAd()
		{
			UnityZenlaliaAdAdapter.LoadRewardedVideoAd(REWARDED_VIDEO);
		}

		public void ShowInterstitialAd()
		{
			UnityZenlaliaAdAdapter.ShowInterstitialAd();
		}

		public void ShowRewardedVideoAd()
		{
			UnityZenlaliaAdAdapter.ShowRewardedVideoAd();
		}
	}
}
