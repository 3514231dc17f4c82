/*
 * Starts Heyzap ads once and keeps this object across scenes, with static helpers for the banner,
 * interstitial and rewarded video. The Start listener fetches a new rewarded ad after each show or
 * failed fetch. A finished video grants 10 gold, resets the ad counters in PlayerMovement and sets
 * IsNeedShowDialog once gold is above 49.
 */
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	string logStr = "Log";

	
	static bool bannerFirstCalled;
	static bool isBannerShowed;

	void Start ()
	{
		DontDestroyOnLoad(transform.gameObject);
		

		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		if(!PlayerInfo.GetPurchaseRemoveAd())
		{
			PluginMgr_Android.ShowSelnerexPromotion();
		}

		HZIncentivizedAd.fetch("default");
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			if(adState.Equals("show"))
			{
				HZIncentivizedAd.fetch("default");
			}
			if(adState.Equals("fetch_failed"))
			{
				HZIncentivizedAd.fetch("default");
			}
			if(adState.Equals("incentivized_result_complete"))
			{
				PlayerMovement.Ad_Video_Show_Cnt = 0;
				PlayerMovement.Ad_Show_Cnt = 0;
				PlayerInfo.AddPlayGold(10);
				if(RewardDialog.rewardDialog != null)
				{
					RewardDialog.rewardDialog.Show();
				}
				if(PlayerInfo.GetGold() > 49)
				{
					IsNeedShowDialog = true;
				}
			}
		};
		HZIncentivizedAd.setDisplayListener(listener);
	}

		public static void RequestBanner()
		{
		if (PlayerInfo.GetPurchaseRemoveAd ()) {
			return;
		} else if (!isBannerShowed) {
			HZBannerAd.show (HZBannerAd.POSITION_BOTTOM);
		}
		// The flag stays true after the first call, so later calls never show the banner again,
		// even after HideBanner.
		isBannerShowed = true;
	}

	public static void HideBanner()
	{
		try
		{
			HZBannerAd.hide ();
		}
		catch(System.Exception)
		{
		}
	}

	public static void RequestInterstitial()
	{
		return;
	}
	public static bool IsRewardEnable()
	{
		return HZIncentivizedAd.isAvailable ("default");
	}
	
	/// <summary>
	/// Shows a video only if one is loaded, then always asks for the next one; any exception is
	/// swallowed.
	/// </summary>
	public static void LoadRewardAd()
	{
		try
		{
			
			if(HZIncentivizedAd.isAvailable("default"))
				HZIncentivizedAd.show("default");
			
			HZIncentivizedAd.fetch("default");
		
		}
		catch(System.Exception)
		{
		}
		
		return ;
	}



	
	public static bool IsNeedShowDialog = false;

	static bool IsDrasarenApShowed;
	void LateUpdate()
	{
	}
	void OnApplicationPause (bool pauseStatus)
	{
	}

	static HZIncentivizedAd.AdDisplayListener ya; 
	static bool isCalled = true;
	public static void ShowInterstitial()
	{
		if(PlayerInfo.GetPurchaseRemoveAd())
		{
		return;
		}
		HZInterstitialAd.show ("default");
		PlayerMovement.Ad_Show_Cnt = 0;
	}


}
