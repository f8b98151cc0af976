/*
 * Runs the ads through two SDKs: Google Mobile Ads serves a banner, interstitials and reward-based
 * video, and Unity Ads serves plain and rewarded video. Start reads the "adView" preference; when
 * ads are on, it initializes Mobile Ads, builds a hidden banner and loads an interstitial, and it
 * requests the reward-based video in either case. The banner and interstitial are rebuilt after
 * use. Opening an interstitial removes the banner, and closing it requests both a new interstitial
 * and a new banner. Each Unity Ads rewarded result rebuilds the banner before it reports to
 * adToGameData. isShowBanner tracks banner visibility, so ShowBanner and HideBanner act only when
 * it changes.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class AdController : MonoBehaviour
{
	/// <summary>
	/// Receives the outcome of Unity Ads rewarded video and the cat food reward. TitleEventHandler
	/// takes its own reference from here.
	/// </summary>
	public ADToGameData adToGameData;
	/// <summary>
	/// True while the banner is meant to be visible. RequestBanner hides every new banner while
	/// this is false, so the flag survives banner rebuilds.
	/// </summary>
	private bool isShowBanner = false;
	/// <summary>
	/// Copied from adView in Start and in ResetAdView. Start builds a banner only when it is true.
	/// </summary>
	public bool displayBanner = true;
	/// <summary>
	/// When false, Start makes no banner or interstitial, and ShowBanner and HideBanner do nothing.
	/// Start loads it from the "adView" preference, where 1 means on.
	/// </summary>
	public bool adView = true;

	/// <summary>
	/// When true, every AdRequest built here adds the same two test devices.
	/// </summary>
	public bool testMode;

	public BannerView bannerView;
	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// RewardBasedVideoAd.Instance is one shared object. Without this flag, every call to
	/// RequestRewardBasedVideo would attach the handlers again, and each event would run them
	/// several times.
	/// </summary>
	private bool rewardBasedEventHandlersSet;

	/// <summary>
	/// Set by the first Awake only. A later AdController stays alive but cannot be reached through
	/// this field.
	/// </summary>
	public static AdController instance;
	/// <summary>
	/// Its raycastTarget is switched on while a delayed ad waits, so the image catches taps meant
	/// for the UI below. ADInitialize can re-find it by name.
	/// </summary>
	public Image UIInterfaceBlock;

	/// <summary>
	/// The app id goes to MobileAds.Initialize. The ad unit ids below go to the matching ad
	/// objects.
	/// </summary>
	string appADID = "ADMOB_APP_ID";
	string bannerADID = "BANNER_AD_UNIT_ID";
	string forwardADID = "INTERSTITIAL_AD_UNIT_ID";
	string rewardedADID = "REWARDED_AD_UNIT_ID";

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Compares the current reachability with the code saved on the previous call: 0 for none, 1
	/// for carrier data, 2 for Wi-Fi. Only the step from 0 to a value above 0 does anything.
	/// Example: the saved value is 0 (also the default when the key is absent) and the device is on
	/// Wi-Fi, so nowNet is 2 and ReInitAdModule runs. The first call ever made while online
	/// therefore always re-initializes.
	/// </summary>
	public void NetWorkCheck()
	{
		int beforeNet = 0;
		int nowNet = 0;
		beforeNet = PlayerPrefs.GetInt("beforeNetCheck", 0);

		switch (Application.internetReachability)
		{
			case NetworkReachability.NotReachable:      //안됨
				nowNet = 0;
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				//data
				nowNet = 1;
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				//wifi
				nowNet = 2;
				break;
		}
		// Saved before the comparison, so the next call compares against this reading whichever
		// branch runs.
		PlayerPrefs.SetInt("beforeNetCheck", nowNet);
		if (beforeNet == 0 && nowNet == 0)
		{
			//before 와 now 가 모두 "안됨"일 경우
		}
		else if (beforeNet > 0 && nowNet == 0)
		{
			//before 가 "됨" 이며 now 가 "안됨" 일 경우 > 아무런 처리도 하지 않는다.
		}
		else if (beforeNet == 0 && nowNet > 0)
		{
			//before 가 "안됨" 이며 now 가 "됨" 일 경우 > 광고 스크립트만 초기화
			ReInitAdModule();
		}
		else if (beforeNet > 0 && nowNet > 0)
		{
			//before 와 now 가 모두 "됨"일 경우
		}
	}

	//인터넷이 연결되지 않음 > 연결이 되었을 경우
	private void ReInitAdModule()
	{
		//Reinit Ad mod manager
		if (!UnityEngine.Advertisements.Advertisement.isInitialized)
		{
			// Unity Ads is initialized with its own stored gameId, and only when it is not already
			// initialized.
			UnityEngine.Advertisements.Advertisement.Initialize(UnityEngine.Advertisements.Advertisement.gameId);
		}
		//초기 전면 요청, ==> 후면이 로드 지연일 경우 다시 요청
		// Only while ads are on: Start makes no interstitial otherwise.
		if (adView && !interstitial.IsLoaded())
		{
			RequestInterstitial();
		}
	}

	void Start()
	{
		// A missing key reads as 1, so ads stay on until something stores 0.
		adView = PlayerPrefs.GetInt("adView", 1) == 1;
		displayBanner = adView;

        if (adView)
        {
			MobileAds.Initialize(appADID);
			if (displayBanner)
			{
				RequestBanner();
				// RequestBanner has already hidden the new banner; the flag is marked shown so the
				// HideBanner call right after passes its check and leaves both in step.
				isShowBanner = true;
				HideBanner();
			}
			RequestInterstitial();
		}
		// Requested even when adView is false, so reward-based video stays available after the
		// other ads are turned off.
		RequestRewardBasedVideo();

	}

	/// <summary>
	/// Looks up the block image by the object name "UIInterfaceBlock". If no such object exists,
	/// the old reference is kept.
	/// </summary>
	public void ADInitialize()
	{
		var UI = GameObject.Find("UIInterfaceBlock");
		if (UI)
		{
			UIInterfaceBlock = UI.GetComponent<Image>();
		}
	}

	public void RequestInterstitial()
	{
		// An interstitial is used once: the one before is destroyed and a new one is made, with the
		// handlers attached to it; EventAdClose asks for the next one after it closes.
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(forwardADID);
		interstitial.OnAdClosed += EventAdClose;

		AdRequest.Builder req = new AdRequest.Builder();

		AdRequest request;
		if (testMode)
		{
			request = req.AddTestDevice("SIMULATOR")         // Simulator.
							 .AddTestDevice("TEST_DEVICE_ID")// My test device.
							 .Build();
		}
		else
		{
			request = req.Build();
		}
		// Closing now runs two handlers: EventAdClose makes a new interstitial and
		// HandleOnAdClosed makes a new banner. Opening runs HandleOnAdOpened, which removes the
		// banner.
		interstitial.OnAdOpening += HandleOnAdOpened;
		interstitial.OnAdClosed += HandleOnAdClosed;

		interstitial.LoadAd(request);
	}

	private void RequestRewardBasedVideo()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		AdRequest.Builder req = new AdRequest.Builder();

		AdRequest request;
		if (testMode)
		{
			request = req.AddTestDevice("SIMULATOR")                 // Simulator.
								   .AddTestDevice("TEST_DEVICE_ID")// My test device.
								   .Build();
		}
		else
		{
			request = req.Build();
		}
		// The request is loaded before the handlers are attached on the first call.
		rewardBasedVideo.LoadAd(request, rewardedADID);

		if (!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedEventHandlersSet = true;
		}
	}

	public void EventAdClose(object sender, EventArgs args)
	{
		// A shown interstitial cannot load again, so a new one is requested.
		RequestInterstitial();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoLoaded");
		Debug.Log("ad load success");
	}

	/// <summary>
	/// Requests the next reward-based video once the shown one closes, using the same test-device
	/// rule as the other requests.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoClosed");
		AdRequest.Builder req = new AdRequest.Builder();

		AdRequest request;
		if (testMode)
		{
			request = req.AddTestDevice("SIMULATOR")                 // Simulator.
								   .AddTestDevice("TEST_DEVICE_ID")// My test device.
								   .Build();
		}
		else
		{
			request = req.Build();
		}

		rewardBasedVideo.LoadAd(request, "REWARDED_AD_UNIT_ID_2");
	}

	/// <summary>
	/// Releases the banner together with the controller. The interstitial and reward-based video
	/// are not touched here.
	/// </summary>
	void OnDestroy()
	{
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
	}

	/// <summary>
	/// type 0 is the default Unity Ads placement and type 1 is the interstitial. With delay, input
	/// is blocked for 1.5 s before the ad plays.
	/// </summary>
	public void ShowAD(int type, bool delay)
	{
		if (delay)
		{
			StartCoroutine(DelayAndPlayAD(type));
		}
		else
		{
			PlayAD(type);
		}
	}

	/// <summary>
	/// Any other type does nothing. Type 0 plays only when Unity Ads reports ready and has no
	/// fallback.
	/// </summary>
	public void PlayAD(int type)
	{
		switch (type)
		{
			case 0:
				if (Advertisement.IsReady())
				{
					Advertisement.Show();
				}
				break;
			case 1:
				// When no interstitial is loaded, a new one is requested and this call ends. The
				// caller's ad is skipped, not queued until the load finishes.
				if (!interstitial.IsLoaded())
				{
					Debug.Log("ad not load");
					RequestInterstitial();
					return;
				}
				if (interstitial.IsLoaded())
				{
					interstitial.Show();
				}

				break;
			default:
				break;
		}
	}


	//코루틴 테스트
	public void Test2()
    {
		StartCoroutine(Test1());
    }

	/// <summary>
	/// Blocks input for 1.5 s without showing an ad.
	/// </summary>
	IEnumerator Test1()
    {
		UIInterfaceBlock.raycastTarget = true;
		yield return new WaitForSeconds(1.5f);
		UIInterfaceBlock.raycastTarget = false;
	}

	/// <summary>
	/// Requires UIInterfaceBlock to be set. The block is lifted as soon as PlayAD returns, not when
	/// the ad closes.
	/// </summary>
	IEnumerator DelayAndPlayAD(int type)
	{
		UIInterfaceBlock.raycastTarget = true;
		yield return new WaitForSeconds(1.5f);
		PlayAD(type);
		UIInterfaceBlock.raycastTarget = false;
	}

	/// <summary>
	/// Always plays the interstitial after the 1.5 s input block.
	/// </summary>
	public void ShowAD2()
	{
		StartCoroutine(DelayAndPlayAD(1));
	}

	/// <summary>
	/// Both this method and ShowBanner rely on bannerView existing whenever adView is true. The
	/// flag check means repeated calls make only one Hide call on the SDK.
	/// </summary>
	public void HideBanner() 
	{
		if (adView && isShowBanner) {
			bannerView.Hide();
			isShowBanner = false;
		}
    }

	public void ShowBanner()
	{
		if (adView && !isShowBanner) {
			bannerView.Show();
			isShowBanner = true;
		}
    }

    /// <summary>
    /// Only type 0 does anything. It shows the Unity Ads "rewardedVideo" placement when ready, and
    /// HandleShowResult receives the outcome. When the placement is not ready, nothing happens and
    /// nothing is reported.
    /// </summary>
    public void ShopShowRewardedAd(int type = 0)
	{
		if (type == 0)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions options = new ShowOptions
				{
					resultCallback = HandleShowResult
				};
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}

	//캣푸드 광고를 시청완료 했을 때 보상과 저장까지 한번에 일어나도록 설정
	public void SaveRewardedAD()
    {
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions
			{
				resultCallback = SaveRewardedADResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}

	void SaveRewardedADResult(ShowResult result)
	{
		// The banner is rebuilt first. RequestBanner keeps it hidden when isShowBanner is false.
		if (bannerView != null)
		{
			bannerView.Destroy();
			RequestBanner();
		}
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				adToGameData.AddCatFood(30);
				MainController.instance.gameController.SaveActionForAd();
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}


	//캣푸드 지원금 받기(게임오버연출에서)
	public void ShowRewardedADByGameOver(int type = 0)
	{
		if (type == 0)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions options = new ShowOptions
				{
					resultCallback = HandleShowResult
				};
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}
	/// <summary>
	/// type 0 uses the Unity Ads rewarded placement. Any other type uses the Mobile Ads
	/// reward-based video, whose result reaches HandleRewardBasedVideoRewarded and not
	/// adToGameData.
	/// </summary>
	public void ShowRewardeAd(int type = 0)
	{
		Debug.Log("T0");
		//type 광고 카테고리 0 유니티
		if (type == 0)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions options = new ShowOptions
				{
					resultCallback = HandleShowResult
				};
				Advertisement.Show("rewardedVideo", options);
			}
		}
		else
		{
			if (rewardBasedVideo.IsLoaded())
			{
				rewardBasedVideo.Show();
			}
		}
	}

	void HandleShowResult2(ShowResult result)
	{
		if (bannerView != null)
		{
			bannerView.Destroy();
			RequestBanner();
		}
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				adToGameData.ShowRewardedAdAfeter(0);
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				adToGameData.ShowRewardedAdAfeter(1);
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				adToGameData.ShowRewardedAdAfeter(2);
				break;
		}
	}

	/// <summary>
	/// Rebuilds the banner, then passes a result code to adToGameData: 0 for finished, 1 for
	/// skipped, 2 for failed.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		if(bannerView!= null)
        {
			bannerView.Destroy();
			RequestBanner();
		}    

		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				adToGameData.ShowRewardedAdAfeter(0);
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				adToGameData.ShowRewardedAdAfeter(1);
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				adToGameData.ShowRewardedAdAfeter(2);
				break;
		}
	}

	/// <summary>
	/// Builds a SmartBanner anchored to the bottom of the screen and loads it at once.
	/// </summary>
	public void RequestBanner()
	{
		bannerView = new BannerView(bannerADID, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest.Builder req = new AdRequest.Builder();
		AdRequest request;
		if (testMode)
		{
			request = req.AddTestDevice("SIMULATOR")                 // Simulator.
			.AddTestDevice("TEST_DEVICE_ID")// My test device.
			.Build();
		}
		else
		{
			request = req.Build();
		}
		bannerView.LoadAd(request);
		// A loaded banner shows itself; one made while the banner is hidden stays hidden.
		if (!isShowBanner)
		{
			bannerView.Hide();
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		Debug.Log("ad afeter1");
		string type = args.Type;
		double amount = args.Amount;
		Debug.Log("ad afeter2");
	}

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: "
								+ args.Message);
	}

	/// <summary>
	/// Removes the banner while the interstitial is on screen. HandleOnAdClosed builds a
	/// replacement, which stays hidden unless isShowBanner is true.
	/// </summary>
	public void HandleOnAdOpened(object sender, EventArgs args)
	{
		bannerView.Hide();
		bannerView.Destroy();
	}
	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		RequestBanner();
	}

	public void HandleOnAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}
	public bool GetFirstAdView()
	{
		return adToGameData.GetFirstAdView();
	}

	/// <summary>
	/// Only the two flags change. No banner or interstitial is created or removed here.
	/// </summary>
	public void ResetAdView(bool _adview)
	{
		adView = _adview;
		displayBanner = adView;
	}
}
