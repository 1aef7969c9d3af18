using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MobileAdsManager : MonoBehaviour {
	private BannerView bannerViewTop;
	private BannerView bannerViewDown;
	[HideInInspector]
	public InterstitialAd interstitial;

	public static MobileAdsManager main;
	public delegate void EventHandler();
	public event EventHandler InterstitialClosed;

	private string BannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string InterstitalId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	public bool BannerAdsIsTop = false;
	public bool ShowBannerAdsOnStart = true;

	private string NextSceneName = string.Empty;
	private float beforeTime = 0f;
	private bool IsInterstitialLoading = false;
	private bool IsInterstitialClosed = false;

	void Awake ()
	{
		// The manager survives scene loads, so it can still handle a close after changing scenes;
		// main points at the first instance; later copies are removed.
		if (main != null && main != this)
		{
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		main = this;

		Debug.Log ("Init Google Ads");

		//Banner
		RequestBannerTop ();
		RequestBannerDown ();

		//Interstitial
		RequestInterstitial ();

		//Unity Ads
		InitUnityAds();

	}

	void Start()
	{
		if (ShowBannerAdsOnStart)
		{
			ShowBannerAds (TextAnchor.LowerCenter);

		}
	}

	#region Banner
	private void RequestBannerTop()
	{
		Debug.Log ("RequestBannerTop");
		// Clean up banner ad before creating a new one.
		if (this.bannerViewTop != null) {
			this.bannerViewTop.Destroy ();
		}

		// Create a smart banner at the top of the screen.
		this.bannerViewTop = new BannerView (BannerId, AdSize.SmartBanner, AdPosition.Top);

		// Called when an ad request has successfully loaded.
		this.bannerViewTop.OnAdLoaded += HandleAdTopLoaded;

		// Create an empty ad request.
		AdRequest request = CreateAdRequest ();

		// Load the banner with the request.
		this.bannerViewTop.LoadAd (request);
	}


	private void RequestBannerDown()
	{
		Debug.Log ("RequestBannerDown");
		// Clean up banner ad before creating a new one.
		if (this.bannerViewDown != null) {
			this.bannerViewDown.Destroy ();
		}

		// Create a 320x50 banner at the bottom of the screen.
		this.bannerViewDown = new BannerView (BannerId, AdSize.Banner, AdPosition.Bottom);

		// Called when an ad request has successfully loaded.
		this.bannerViewDown.OnAdLoaded += HandleAdDownLoaded;

		// Create an empty ad request.
		AdRequest request = CreateAdRequest ();

		// Load the banner with the request.
		this.bannerViewDown.LoadAd (request);
	}

	public void HandleAdTopLoaded(object sender, EventArgs args)
	{
		// Visibility is decided only when an ad loads; the top banner shows only in "GameScene".
		if (SceneManager.GetActiveScene().name.CompareTo("GameScene") == 0)
		{
			bannerViewTop.Show();
		}
		else
		{
			bannerViewTop.Hide();
		}

		print("HandleAdLoaded Top event received");
	}

	public void HandleAdDownLoaded(object sender, EventArgs args)
	{
		// The bottom banner shows only in the "Games" scene.
		if (SceneManager.GetActiveScene().name.CompareTo("Games") == 0)
		{
			bannerViewDown.Show();
		}
		else
		{
			bannerViewDown.Hide();
		}

		print("HandleAdLoaded Down event received");
	}

	public void ShowBannerAds(TextAnchor anchor)
	{
		switch (anchor)
		{
		case TextAnchor.UpperCenter:
			if (bannerViewTop != null)
			{
				bannerViewTop.Show();
			}
			else
			{
				RequestBannerTop ();
			}
			break;
		// Anchors other than upper and lower center are ignored.
		case TextAnchor.LowerCenter:
			if (bannerViewDown != null)
			{
				bannerViewDown.Show();
			}
			else
			{
				RequestBannerDown ();
			}
			break;
		}
	}

	public void HideBannerAds()
	{
		if (bannerViewTop != null) bannerViewTop.Hide();
		if (bannerViewDown != null) bannerViewDown.Hide();
	}

	public void DestroyBanner()
	{
		if (bannerViewTop != null) bannerViewTop.Destroy();
		if (bannerViewDown != null) bannerViewDown.Destroy();
	}

	#endregion

	#region Interstitial

	public void RequestInterstitial()
	{
		if (IsInterstitialLoading) {
			// A pending load blocks new requests for 600 seconds. If one started at Time.time 100,
			// calls before 700 return early, and from 700 on a fresh request replaces it.
			if (Time.time - beforeTime >= 600)
			{
				IsInterstitialLoading = false;
			}
			else {
				Debug.Log ("Interstitial Is Loading");
				return;
			};
		} 

		Debug.Log ("RequestInterstitial");

		IsInterstitialLoading = true;
		beforeTime = Time.time;

		// Clean up interstitial ad before creating a new one.
		if (this.interstitial != null) {
			this.interstitial.Destroy ();
		}

		// Create the interstitial ad.
		this.interstitial = new InterstitialAd (InterstitalId);

		// Called when an ad request has successfully loaded.
		this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when the ad is closed.
		this.interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when an ad request failed to load.
		this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

		// Load the interstitial with the request.
		this.interstitial.LoadAd (CreateAdRequest());
	}



	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, EventArgs args)
	{
		// Clearing the flag lets the next call retry at once instead of waiting out the 600 second
		// guard.
		IsInterstitialLoading = false;
		print ("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print ("HandleInterstitialClosed event received");
		// The flag is cleared first so the reload below isn't dropped by the pending-load guard.
		IsInterstitialLoading = false;
		RequestInterstitial ();
		// The closed event is raised from Update on a later frame, not inside the ad callback.
		IsInterstitialClosed = true;
	}

	public void ShowInterstitial()
	{
		// If no ad is loaded, this only starts a load and shows nothing.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			RequestInterstitial ();
		}
	}

	public bool IsInterstitialReady
	{
		get
		{
			return interstitial.IsLoaded ();
		}
	}

	public void ShowInterstitialAds(string nextScene = "")
	{
		// An empty name means no scene change after the ad.
		NextSceneName = nextScene;
		if (IsInterstitialReady)
		{
			// The handler unsubscribes itself, so each shown ad triggers at most one scene load.
			InterstitialClosed += OnInterstitialClosed;
			interstitial.Show();
		}
		else									
		{
			// With no ad ready, the scene changes at once and a load starts for a later call.
			RequestInterstitial ();
			if (!NextSceneName.Equals(string.Empty))
			{
				SceneManager.LoadSceneAsync(NextSceneName);
			}
		}
	}

	private void OnInterstitialClosed()
	{
		//Detatch the delegate
		InterstitialClosed -= OnInterstitialClosed;
		if (!NextSceneName.Equals(string.Empty))
		{
			SceneManager.LoadSceneAsync(NextSceneName);
		}
	}

	#endregion

	void Update()
	{
		if (IsInterstitialClosed)
		{
			IsInterstitialClosed = false;
			if (InterstitialClosed != null) InterstitialClosed.Invoke();
		}
	}

	#region Unity Video Ads

	private void InitUnityAds()
	{
		if (!Advertisement.isInitialized)
			Advertisement.Initialize(Advertisement.gameId);
	}

	public bool isVideoAdReady()
	{
		return Advertisement.IsReady();
	}

	public void ShowVideoAd()
	{
		Advertisement.Show("Video");
	}

	public bool isRewardedAdReady()
	{
		return Advertisement.IsReady();
	}

	#endregion


	// Returns an empty ad request.
	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder().Build();
	}
}
