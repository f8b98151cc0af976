/*
 * Exercises the Title scene: the opening animation, the back key, the shop, prices, rewarded ads,
 * purchases, coupons, social sign-in, banners, the store version check, Config, the popups and
 * test options. Each test opens the title with Scenes.Start or Reload and sends the messages its
 * buttons would send. It then reads UI text, PlayerPrefs, animator triggers, Host.Log and the fake
 * server's records. Prefs, Host.Language and the current culture carry across reloads, and tests
 * set them directly to choose a path.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleTests
{
	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static string Text(string name) => Get<Text>(name).text;
	/// <summary>
	/// Asks the title popup controller, while MaskOn looks for the mask object.
	/// </summary>
	static bool Open(string popup) => Get<TitlePopupController>("TitleEventHandler").IsOpen(popup);
	static bool MaskOn => Find("popupMask") != null;
	static int Food => PlayerPrefs.GetInt("catFood");

	static void Send(string name, string method, object arg = null)
	{
		// Fails with the missing object's name instead of a null reference.
		Assert.True(Find(name) != null, name + " is not shown");
		Find(name).SendMessage(method, arg);
	}

	static void Reload()
	{
		SceneManager.LoadScene("Title");
		// One step lets the reloaded scene's start code run before messages arrive.
		Host.Step();
	}

	static void OpenShop(int tab)
	{
		Send("TitleEventHandler", "CallPopupOpen", "Shop");
		Send("Shop", "SelectTab", tab);
		Host.Step();
	}

	[Fact]
	public void T1_OpenTitle_FirstAndSecondVisit()
	{
		Scenes.Start();
		// Exactly one UnDeadCode exists, and a reload must not add a second.
		Assert.Single(Host.SceneObjects, g => g.name == "UnDeadCode");
		Assert.Equal(16f, Camera.main.orthographicSize, 3);
		Assert.All(new[] { "message", "myToast", "RestoreMessage", "Shop", "Config" }, p => Assert.False(Open(p)));
		Assert.Null(Find("playNewButton"));
		var bg = Get<Animator>("TitleAnimator");
		Host.Frames(100);
		Assert.DoesNotContain("Play", bg.Triggers);
		Host.Frames(30);
		// The Play trigger fires between 100 and 130 frames in.
		Assert.Contains("Play", bg.Triggers);
		Send("TitleAnimator", "SetPhase", 2);
		Send("TitleEventHandler", "SkipTitle");
		Assert.Contains("SkipTitle", bg.Triggers);
		// The first skip jumps the animation and does not sign in.
		Assert.False(Social.localUser.authenticated);
		Send("TitleEventHandler", "SkipTitle");
		Assert.Contains("Skip", Get<Animator>("UIButtons").Triggers);
		// The second skip moves the buttons on and signs in.
		Assert.True(Social.localUser.authenticated);

		PlayerPrefs.SetInt("playNewButton", 1);
		Reload();
		Assert.Single(Host.SceneObjects, g => g.name == "UnDeadCode");
		// playNewButton shows the play button at scale 6 and hides replay; infinityActive then
		// shows replay.
		Assert.Equal(6f, Find("play_button").transform.localScale.x);
		Assert.Equal(0f, Find("replay_button").transform.localScale.x);
		Assert.NotNull(Find("playNewButton"));
		PlayerPrefs.SetInt("infinityActive", 1);
		Reload();
		Assert.Equal(6f, Find("replay_button").transform.localScale.x);
	}

	static UnDeadCode.GameMode JumpStart(int type)
	{
		Reload();
		Send("TitleEventHandler", "GameStart", type);
		Send("StartMask", "OnMaskClose");
		// Closing the start mask makes the selected cat jump; its end event loads the game.
		Assert.Contains("startAction", Get<Animator>("SelectedCat").Triggers);
		Send("SelectedCat", "OnJumpEnd");
		Assert.Equal("DefaultGame", Host.ActiveScene);
		return UnDeadCode.instance.gameMode;
	}

	[Fact]
	public void T2_StartGame_IntroFirstThenCatJump()
	{
		Scenes.Start();
		Send("TitleEventHandler", "GameStart", 1);
		Send("StartMask", "OnMaskClose");
		Assert.Equal("Intro", Host.ActiveScene);
		// The first start goes through Intro in Normal mode even when type 1 is asked for.
		Assert.Equal(UnDeadCode.GameMode.Normal, UnDeadCode.instance.gameMode);
		Send("Intro", "OnIntroEnd");
		Assert.Equal("DefaultGame", Host.ActiveScene);
		Assert.Equal(1, PlayerPrefs.GetInt("IntroView"));

		Assert.Equal(UnDeadCode.GameMode.Normal, JumpStart(1));
		PlayerPrefs.SetInt("infinityActive", 1);
		PlayerPrefs.SetInt("playNewButton", 1);
		// Type 1 gives Infinity only once infinityActive is set, and it clears playNewButton.
		Assert.Equal(UnDeadCode.GameMode.Infinity, JumpStart(1));
		Assert.Equal(0, PlayerPrefs.GetInt("playNewButton"));
	}

	[Fact]
	public void T3_BackKey_TwiceWithinOneSecondQuits()
	{
		Scenes.Start();
		// Held down for half a second, the key is one press.
		for (int i = 0; i < 30; i++)
		{
			Host.HoldKey(KeyCode.Escape);
			Host.Step();
		}
		Assert.False(Host.QuitRequested);
		// Holding the key for 30 frames counts as a single press: it shows a toast and does not
		// quit.
		Assert.True(Open("myToast"));
		Assert.Equal("press 'back' Button again to exit", Text("myToastMessage"));
		Host.Frames(70);
		// By 100 frames the toast is gone and the next press starts over.
		Assert.False(Open("myToast"));
		Host.HoldKey(KeyCode.Escape);
		Host.Step();
		Assert.False(Host.QuitRequested);
		Assert.True(Open("myToast"));
		Host.Frames(20);
		Host.HoldKey(KeyCode.Escape);
		Host.Step();
		// A press 20 frames after the previous one quits.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void T4_Shop_BuyAndSelectCats()
	{
		Scenes.Start();
		OpenShop(0);
		Assert.Equal("0", Text("catFoodTextByCat"));
		Send("Shop", "SelectCat", 2);
		// Without enough food there is no buy button, the price shows in buyPriceText2, and BuyCat
		// does nothing.
		Assert.Null(Find("buyButton"));
		Assert.Equal("500", Text("buyPriceText2"));
		Send("Shop", "BuyCat");
		Assert.Equal(0, PlayerPrefs.GetInt("isBuyCat2"));

		Send("TitleEventHandler", "TestAddCatfood");
		Send("Shop", "SelectCat", 2);
		Assert.Equal("500", Text("buyPriceText1"));
		Send("Shop", "BuyCat");
		// 50,000 minus the price of 500 leaves 49,500; the purchase also unlocks Infinity and the
		// new badge.
		Assert.Equal(49500, Food);
		Assert.Equal("49500", Text("catFoodTextByCat"));
		Assert.Equal(1, PlayerPrefs.GetInt("isBuyCat2"));
		Assert.Equal(1, PlayerPrefs.GetInt("infinityActive"));
		Assert.Equal(1, PlayerPrefs.GetInt("playNewButton"));
		Assert.Equal(6f, Find("replay_button").transform.localScale.x);
		Send("Shop", "SelectCat", 0);
		Send("Shop", "SelectCat", 2);
		// Reselecting an owned cat stores its index.
		Assert.Equal(2, PlayerPrefs.GetInt("SelectCatIndex"));

		Send("Shop", "ShowSkillInfo", 0);
		Assert.Equal("Touch twice quickly to make a powerful jump.", Text("messageText"));
		Host.Language = SystemLanguage.Korean;
		Send("Shop", "TouchBossGFButton");
		// Host.Language switches the text at the next message.
		Assert.Equal("보스모드 클리어시 획득", Text("messageText"));
	}

	[Fact]
	public void T5_ShopItems_PricesAndFreeCatFood()
	{
		Scenes.Start();
		OpenShop(2);
		// Compares the 200-food label, its price, the ad-removal price and the free-food label in
		// one string; newlines are escaped so the expected value fits on one line.
		Assert.Equal("200\\ncat foods$0.99$3.9940 free cat foods",
			(Text("inAppText0") + Text("inappPriceText0") + Text("noAdPriceText") + Text("freeCatFoodText")).Replace("\n", "\\n"));
		Host.Language = SystemLanguage.Korean;
		Send("Shop", "SelectTab", 2);
		// Under Korean, prices are shown in won.
		Assert.Equal("₩1,000", Text("inappPriceText0"));
		// The ad's date is written under one device culture and read back under another.
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		Send("ShoppingTab", "CallRewardedAd");
		Assert.Equal(40, Food);
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Send("Shop", "SelectTab", 2);
		// After the first ad, the button is off for the rest of the day.
		Assert.False(Get<Button>("ShoppingTab").interactable);
		Send("ShoppingTab", "CallRewardedAd");
		CultureInfo.CurrentCulture = culture;
		// A second ad read under the other culture adds 20 (40 to 60), and nothing is logged as an
		// exception.
		Assert.Equal(60, Food);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
		Send("TitleEventHandler", "CallNoAD", false);
		Send("Shop", "SelectTab", 2);
		// Removing ads hides the ad-removal item.
		Assert.Null(Find("noad"));
	}

	[Fact]
	public void RewardedAd_40FirstInADay_Then20()
	{
		Scenes.Start();
		var ads = AdController.instance.adToGameData;
		ads.ShowRewardedAdAfeter(0);
		ads.ShowRewardedAdAfeter(0);
		// The first ad of a day gives 40 and the next gives 20, so 0 becomes 60.
		Assert.Equal(60, Food);
		PlayerPrefs.SetString("lastAdViewDate", DateTime.UtcNow.AddDays(-2).ToString(CultureInfo.InvariantCulture));
		ads.ShowRewardedAdAfeter(0);
		// A last view dated two days ago makes the next ad give 40 again (60 to 100).
		Assert.Equal(100, Food);
	}

	[Fact]
	public void T6_Purchases_UnpaidRefused_CompletedGranted_DuplicateNoAdRemovesAds()
	{
		Scenes.Start();
		OpenShop(2);
		Get<IAPButton>("catfood200").PurchaseProduct();
		Get<IAPButton>("noad").PurchaseProduct();
		Assert.Equal(0, Food);
		// GetInt defaults to 1 here, so an unset adView reads as on.
		Assert.Equal(1, PlayerPrefs.GetInt("adView", 1));
		Assert.False(Open("myToast"));

		StoreStandIn.NextAnswer = StoreAnswer.Completed;
		Get<IAPButton>("catfood200").PurchaseProduct();
		Assert.Equal(200, Food);
		Assert.Equal("You got 200 cat food.", Text("messageText"));
		Host.Frames(3);
		// The completed purchase reaches the server within three frames, as a single request that
		// carries the device id field.
		Assert.Equal("stand-in-device-0001", Assert.Single(Scenes.Server.IapRequests)["diviceID"]);

		StoreStandIn.NextAnswer = StoreAnswer.Duplicate;
		Get<IAPButton>("noad").PurchaseProduct();
		Assert.Equal("You have already purchased an ad removal.", Text("myToastMessage"));
		// A duplicate ad-removal answer still turns ads off, both in prefs and on the instance.
		Assert.Equal(0, PlayerPrefs.GetInt("adView", 1));
		Assert.False(UnDeadCode.instance.adView);
	}

	static string Coupon(string code)
	{
		Send("TitleEventHandler", "OpenCouponInputText");
		Host.TypeText(code);
		// Five frames give the server's reply time to arrive.
		Host.Frames(5);
		return Text("messageText");
	}

	[Fact]
	public void T8_Coupon_UnknownKnownUsedEmpty()
	{
		Scenes.Start();
		Scenes.Server.AddCoupon("CAT100", 100);
		Assert.Equal("등록되지 않은 쿠폰입니다.", Coupon("ABC"));
		Assert.Equal("You got 100 cat food.", Coupon("CAT100"));
		Assert.Equal(100, Food);
		Assert.True(Scenes.Server.IsUsed("CAT100"));
		Assert.Equal("이미 사용된 쿠폰입니다.", Coupon("CAT100"));
		Assert.Equal("서버의 응답이 없습니다.", Coupon(""));
		// Failed and reused codes leave the 100 food unchanged; an empty code gets the no-response
		// message.
		Assert.Equal(100, Food);
	}

	[Fact]
	public void T9_SignInAndSocial()
	{
		Scenes.Start();
		foreach (var m in new[] { "OpenRank", "LoginTest", "OpenAchievements", "OpenGoogleReview" })
			Send("TitleEventHandler", m);
		// The log from the first login onward, without sign-in and web lines, must be exactly
		// these entries in order; "already Login" shows the second sign-in found the user signed
		// in.
		Assert.Equal(new[] { "Login Success", "PlayGames: leaderboard UI shown", "already Login", "PlayGames: achievements UI shown",
			"OpenURL market://details?id=com.example.catclimb" }, Host.Log.SkipWhile(l => l != "Login Success").Where(l => !l.StartsWith("PlayGames: signed") && !l.StartsWith("WWW")));
		Send("TitleEventHandler", "GPGSLogOut");
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void T10_Banner_OnlyWhileAdsOn_AndNetworkReinit()
	{
		Advertisement.isInitialized = false;
		Scenes.Start();
		var ad = AdController.instance;
		Assert.Contains(Host.Log, l => l.StartsWith("AdMob: interstitial") && l.EndsWith("loaded"));
		Assert.False(ad.bannerView.IsShown);
		// The banner stays hidden until asked for.
		Send("TitleEventHandler", "ShowBanner");
		Assert.True(ad.bannerView.IsShown);
		Send("TitleEventHandler", "HideBanner");
		Assert.False(ad.bannerView.IsShown);
		Send("TitleEventHandler", "CallNoAD", false);
		Send("TitleEventHandler", "ShowBanner");
		// With ads removed, ShowBanner does nothing.
		Assert.False(ad.bannerView.IsShown);

		Host.Reachability = NetworkReachability.NotReachable;
		Send("UnDeadCode", "NetWorkCheck");
		// Offline, the network check leaves ads uninitialized; back online, it initializes them.
		Assert.False(Advertisement.isInitialized);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Send("UnDeadCode", "NetWorkCheck");
		Assert.True(Advertisement.isInitialized);
		ad.ShowRewardeAd(1);
		Assert.Contains("AdMob: rewarded video shown", Host.Log);

		// The next launch with ads removed makes no interstitial; coming back online must not need one.
		UnityEngine.Object.Destroy(UnDeadCode.instance.gameObject);
		Reload();
		Host.Reachability = NetworkReachability.NotReachable;
		Send("UnDeadCode", "NetWorkCheck");
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Send("UnDeadCode", "NetWorkCheck");
		// Going offline and back online with no interstitial must log no exception.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void T11_StoreVersion_UpdateButtonOnlyWhenDifferent()
	{
		Scenes.Start();
		Host.Frames(3);
		Assert.Null(Find("updateButton"));
		Scenes.Server.StoreVersion = "2.0.0";
		Reload();
		Host.Frames(3);
		// The update button appears only when the server's store version differs.
		Assert.NotNull(Find("updateButton"));
		Scenes.Server.StoreVersion = null;
		Reload();
		Host.Frames(3);
		Assert.Null(Find("updateButton"));
		// With no version on the server there is no button, and the lookup's failure is logged.
		Assert.Contains("해당하는 앱이 없습니다", Host.Log);
	}

	[Fact]
	public void T7_Config_SavesOnlyOnConfirm()
	{
		Scenes.Start();
		Send("TitleEventHandler", "CallPopupOpen", "Config");
		var knob = Find("sfxMuteButton").transform;
		Assert.Equal(-12f, knob.localPosition.x);
		Send("Config", "PressSFXMuteButton");
		Assert.Equal(12f, knob.localPosition.x);
		Send("TitleEventHandler", "CallPopupClose", "Config");
		Send("TitleEventHandler", "CallPopupOpen", "Config");
		// Closing without confirming brings the knob back to its saved place.
		Assert.Equal(-12f, knob.localPosition.x);
		Send("Config", "PressSFXMuteButton");
		Send("Config", "ConfigConfirmEvent");
		Assert.Equal(1, PlayerPrefs.GetInt("sfxMute"));
		Assert.True(Get<AudioSource>("SEAudio").mute);
		// Confirming saves and applies the SFX mute only; the music keeps playing.
		Assert.False(Get<AudioSource>("MainMusic").mute);
		Host.Language = SystemLanguage.Korean;
		Send("TitleEventHandler", "CallPopupClose", "Config");
		Send("TitleEventHandler", "CallPopupOpen", "Config");
		Assert.Equal(12f, knob.localPosition.x);
		// Korean shows the KR restore button only.
		Assert.NotNull(Find("restoreButton_KR"));
		Assert.Null(Find("restoreButton_EN"));
	}

	[Fact]
	public void T12_TitlePopups_MaskToastMessageRestore()
	{
		Scenes.Start();
		Send("TitleEventHandler", "CallPopupOpen", "Shop");
		Assert.True(MaskOn);
		Send("TitleEventHandler", "CallPopupClose", "Shop");
		Assert.False(MaskOn);
		Send("TitleEventHandler", "CallPopupOpen", "myToast");
		// A toast opens without the mask and closes by 61 frames.
		Assert.False(MaskOn);
		Host.Frames(61);
		Assert.False(Open("myToast"));
		Send("TitleEventHandler", "ShowMessage", "hi");
		Send("TitleEventHandler", "CallPopupClose", "message");
		// Closing a message with nothing under it still leaves the mask on.
		Assert.True(MaskOn);
		Host.Language = SystemLanguage.Japanese;
		Send("TitleEventHandler", "CallRestoreMessage");
		// Japanese selects the Japanese restore text.
		Assert.StartsWith("購入した「NoAD」を復元します。", Text("restoreMessage"));
		Send("TitleEventHandler", "CloseAllPopup");
		Assert.False(Open("RestoreMessage"));
	}

	[Fact]
	public void T13_TestOptions()
	{
		Scenes.Start();
		Send("TestOption", "BossRoomAddHeight");
		Assert.Equal("보스전 높이: 1600", Text("optionListText"));
		// One add makes the boss height 1600; a reset makes it 100.
		Assert.Equal(1600, PlayerPrefs.GetInt("BossRoomHeight"));
		Send("TestOption", "BossRoomResetHeight");
		Assert.Equal(100, PlayerPrefs.GetInt("BossRoomHeight"));
		PlayerPrefs.SetInt("IntroView", 1);
		Send("TestOption", "ActiveInfinityMode", true);
		Assert.Equal(1, PlayerPrefs.GetInt("playNewButton"));
		Assert.Equal(UnDeadCode.GameMode.Infinity, JumpStart(1));
		Reload();
		Send("TestOption", "ActiveInfinityMode", false);
		// Turning Infinity off deletes the key rather than writing 0.
		Assert.False(Host.Prefs.ContainsKey("infinityActive"));
		Assert.Equal(UnDeadCode.GameMode.Normal, JumpStart(1));
	}

	[Fact]
	public void T14_TitleMotion_BubblesCloudsParticleBlink()
	{
		Scenes.Start();
		var icon = Find("BubbleIcon0").transform;
		float low = icon.position.y, high = low;
		for (int i = 0; i < 300; i++)
		{
			Host.Step();
			low = Math.Min(low, icon.position.y);
			high = Math.Max(high, icon.position.y);
		}
		// Over 300 steps the bubble icon moves between 0.19 and 0.24 from its lowest to its
		// highest point.
		Assert.InRange(high - low, 0.19f, 0.24f);
		Host.Step(25f);
		Assert.All(new[] { "CloudMove", "CloudMove2" }, c => Assert.All(Enumerable.Range(0, 3),
			i => Assert.Equal(10f, Find(c).transform.Find("clouds/cloud" + i).localPosition.x)));
		var particle = Get<ParticleSystem>("Particle");
		particle.Play();
		Host.Step();
		// A played particle is stopped again after one step.
		Assert.False(particle.isPlaying);
		Send("Eyeblank", "SelectNextBlink", 1);
		// SelectNextBlink sets BlinkType to 0, 1 or 2.
		Assert.InRange((int)Get<Animator>("Eyeblank").Parameters["BlinkType"], 0, 2);
	}
}
