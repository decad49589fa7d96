/*
 * Manages Chartboost interstitial and rewarded-video ads through a scene singleton. Start binds an
 * empty handler to del_CacheVideo, then InitAd requests the first ads and subscribes to the SDK's
 * static events, which OnDestroy removes again. Each Show method checks availability first, shows
 * the ad, then at once requests the next one. A finished rewarded video plays a coin animation
 * before adding rewardCoin. The no-ad choice lives in PlayerPrefs under "isNoAd": ClearAds sets
 * it, and IsNoAd gates interstitials and banners.
 */
using ChartboostSDK;
using UnityEngine;
using DG.Tweening;
public enum AdPlatform
{
	Google,
	Chartboost
}
public class ADManager : MonoBehaviour
{
	// banner ad
	public AdPlatform bannerPlatform;
	// interstitial ad
	public AdPlatform interstitialPlatform = AdPlatform.Chartboost;
	// rewardVideo ad
	public AdPlatform rewardVideoPlatform = AdPlatform.Chartboost;
	/// <summary>
	/// Set in Awake; other scripts reach the manager through this field, and the last manager to
	/// awake replaces any earlier one.
	/// </summary>
	public static ADManager instance;

	private string android_bannerId;
	private string android_interstitialId;
	private string ios_bannerId;
	private string ios_interstitialId;

	/// <summary>
	/// Set by didCacheInterstitial and cleared after a show. HasInterstitial requires both this
	/// flag and the SDK's own check.
	/// </summary>
	private bool isChartboostInterLoaded;
	/// <summary>
	/// Coins granted per completed rewarded video. The coin value the SDK passes to OnRewardUser is
	/// not used.
	/// </summary>
	private int rewardCoin = 25;
	//去广告物体
	public GameObject adMaskObj;
	/// <summary>
	/// Invoked from OnCacheVideo each time a rewarded video finishes caching.
	/// </summary>
	public MyDelegate del_CacheVideo;

	void Awake()
	{
		instance = this;
		android_bannerId = "ca-app-pub-0000000000000000/0000000000";
		android_interstitialId = "ca-app-pub-0000000000000000/0000000001";
		ios_bannerId = "ca-app-pub-0000000000000000/0000000002";
		ios_interstitialId = "ca-app-pub-0000000000000000/0000000003";
	}

	public void Start()
	{
		
		// The empty EventInit keeps del_CacheVideo non-null, so OnCacheVideo can invoke it even
		// when no other script has subscribed.
		del_CacheVideo += EventInit;
		InitAd();
	}




	//暂时用这个代理绑定EventInit防止null
	private void EventInit()
	{
	}




	private void InitAd()
	{
		//interstitialAd
		if (!IsNoAd())
		{
			// Interstitials are only requested while ads are on. Rewarded videos below are
			// requested either way.
			switch (interstitialPlatform)
			{
				case AdPlatform.Chartboost:
					Chartboost.cacheInterstitial(CBLocation.MainMenu);
					Chartboost.didCacheInterstitial += didCacheInterstitial;
					Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
					break;
				case AdPlatform.Google:

					break;
			}
		}
		// rewardVideoAd
		switch (rewardVideoPlatform)
		{
			case AdPlatform.Chartboost:
				Chartboost.cacheRewardedVideo(CBLocation.MainMenu);
				Chartboost.didCacheRewardedVideo += OnCacheVideo;
				// The reward is granted only when the SDK reports the video watched to completion.
				Chartboost.didCompleteRewardedVideo += OnRewardUser;
				break;
			case AdPlatform.Google:
				break;
		}
	}

	// The SDK's events are static: a destroyed manager must not be called again.
	void OnDestroy()
	{
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didCacheRewardedVideo -= OnCacheVideo;
		Chartboost.didCompleteRewardedVideo -= OnRewardUser;
	}

	#region Interstitial
	private void didCacheInterstitial(CBLocation location)
	{
		isChartboostInterLoaded = true;
	}

	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(error);
	}
	#endregion


	#region Reward Video
	private void OnCacheVideo(CBLocation location)
	{
		del_CacheVideo();//激活绑定的方法
	}

	private void OnRewardUser(CBLocation location, int coin)
	{
		// The coin total and the shop's video panel change only in the callback, after the coins
		// have flown to a point 8 units right of the coin panel.
		AnimTool.instance.CoinCollect(transform.position, CoinAndScorePanel.instance.transform.position + Vector3.right * 8f, 5, () =>
		{
			GameData.instance.Coin += rewardCoin;
			UIShopPanel.instance.ShowVideoPanel(false);
		}, 10);
	}

	public void ShowRewardVideo()
	{
		if (!HasRewardVideo())
		{
			return;
		}
		switch (rewardVideoPlatform)
		{
			case AdPlatform.Chartboost:
				// Showing is followed at once by a new request, so a later call can find a video
				// cached.
				Chartboost.showRewardedVideo(CBLocation.MainMenu);
				Chartboost.cacheRewardedVideo(CBLocation.MainMenu);
				break;
			case AdPlatform.Google:
				break;
		}
	}
	#endregion

	//去广告
	public void CloseAdMaskObj()
	{
		// Scenes without a mask object leave this field null.
		if (adMaskObj != null)
		{
			adMaskObj.SetActive(false);
		}
	}


	#region BannerAd
	public void ShowInterstitial()
	{
		if (!HasInterstitial() || IsNoAd())
		{
			return;
		}
		switch (interstitialPlatform)
		{
			case AdPlatform.Chartboost:
				Chartboost.showInterstitial(CBLocation.MainMenu);
				Chartboost.cacheInterstitial(CBLocation.MainMenu);
				// Keeps HasInterstitial false until didCacheInterstitial reports the newly
				// requested ad.
				isChartboostInterLoaded = false;
				break;
			case AdPlatform.Google:
				break;
		}
	}

	public void ShowBanner()
	{
		if (IsNoAd())
		{
			return;
		}
		switch (bannerPlatform)
		{
			case AdPlatform.Chartboost:
				break;
			case AdPlatform.Google:
				break;
		}
	}

	#endregion

	public bool HasInterstitial()
	{
		bool re = false;
		switch (interstitialPlatform)
		{
			case AdPlatform.Chartboost:
				// If the SDK still reports an ad but a show has cleared the flag, the result is
				// false.
				re = Chartboost.hasInterstitial(CBLocation.MainMenu) && isChartboostInterLoaded;
				break;
			case AdPlatform.Google:
				break;
		}
		return re;
	}

	public bool HasRewardVideo()
	{
		bool re = false;
		switch (rewardVideoPlatform)
		{
			case AdPlatform.Chartboost:
				re = Chartboost.hasRewardedVideo(CBLocation.MainMenu);
				break;
			case AdPlatform.Google:
				break;
		}
		return re;
	}

	public bool IsNoAd()
	{
		// A missing key reads as 0, so ads stay on until ClearAds stores 1.
		return PlayerPrefs.GetInt("isNoAd", 0) == 1;
	}

	public void ClearAds()
	{
		PlayerPrefs.SetInt("isNoAd", 1);
	}
}
