/*
 * Plays the DefaultGame round the way a player reaches it. Each test starts on the title, sends
 * the same messages the title's buttons and animation events send, then advances time with
 * Host.Step and Host.Frames. It checks objects, PlayerPrefs, UI text and animator triggers. Play
 * runs Title and then StartRound, and StartRound caches the round's GameController in gc, which
 * Cat, Body and CamPos read. Climb, Reach and Activate move the cat so that spawners and obstacles
 * ahead of it wake. Portal and Die deliver contacts by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The DefaultGame round (G1-G11), reached from the title as a player does.
public class GameTests
{
	/// <summary>
	/// Set only by StartRound, and again by G4 after it reloads the scene. Cat, Body and CamPos
	/// throw until a round has started.
	/// </summary>
	GameController gc;
	CatClass Cat => gc.cat;
	Rigidbody2D Body => gc.cat.catRB2D;
	Vector3 CamPos => gc.mainCameraContainer.transform.position;
	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static string Text(string name) => Get<Text>(name).text;
	/// <summary>
	/// A popup, effect or pickup counts as shown when GameObject.Find can see an object with that
	/// name.
	/// </summary>
	static bool Open(string name) => Find(name) != null;
	/// <summary>
	/// Reads the pref directly, so it reflects what the game has just saved, not the HUD.
	/// </summary>
	static int Food => PlayerPrefs.GetInt("catFood");
	/// <summary>
	/// Throws a NullReferenceException when no object with that name is found.
	/// </summary>
	static void Send(string name, string method, object arg = null) => Find(name).SendMessage(method, arg);
	/// <summary>
	/// When several objects share a name, only the one Find returns gets the contact; G3 uses
	/// Host.Touch with the object itself for that case.
	/// </summary>
	static void Touch(string a, string b) => Host.Touch(Find(a), Find(b));
	static IEnumerable<Transform> Kids(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);

	// Title: GameStart, the start mask's close event, the cat's jump end; the round starts a frame later.
	void Play(int mode = 0, bool tutorial = false, params (string key, int value)[] prefs)
	{
		Title(tutorial);
		// The prefs are written after the title has started but before GameStart, so the round
		// reads them.
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		StartRound(mode);
	}

	static void Title(bool tutorial = false)
	{
		Scenes.Start();
		// One step lets the title's objects start before any message is sent to them.
		Host.Step();
		// With IntroView set, GameStart skips the Intro scene; T2 shows that a first start goes
		// through it.
		PlayerPrefs.SetInt("IntroView", 1);
		// A 0 makes the round run its tutorial, as G1's third Play expects.
		PlayerPrefs.SetInt("tutorialPlay", tutorial ? 0 : 1);
	}

	void StartRound(int mode)
	{
		Send("TitleEventHandler", "GameStart", mode);
		Send("StartMask", "OnMaskClose");
		// The check matters because Send would hit a null SelectedCat once the title scene is
		// gone.
		if (Host.ActiveScene == "Title") Send("SelectedCat", "OnJumpEnd");
		Host.Frames(2);
		// Fetched after the two frames so that the new scene's controller is found.
		gc = Get<GameController>("GameController");
	}

	// The cat is lifted so the camera climbs 10 m a second (the spawners can make a row of 8 m each half second).
	void Climb(float meters)
	{
		// Worked example for Climb(25): top is the camera's height plus 25. The loop runs for i =
		// 0, 1 and 2. Each pass puts the cat 10 below min(camera + 10, top), and since the camera
		// sits 10 above the cat, the camera rises by up to 10 m each pass.
		float top = CamPos.y + meters;
		for (int i = 0; i < meters / 10; i++)
		{
			gc.SetCatPosition(new Vector3(Cat.GetCatPosition().x, Math.Min(CamPos.y + 10, top) - 10));
			// Zeroed so the cat neither falls nor keeps rising during the second it waits.
			Body.velocity = Vector2.zero;
			Host.Frames(60);
		}
	}

	// Climbs until the spawner has placed an object of that pool.
	GameObject Reach(params string[] names)
	{
		// Gives up after 150 climbs (1,500 m), in which case the method returns null. Among
		// several names, the first one in argument order that is found is returned.
		for (int i = 0; i < 150 && names.All(n => Find(n) == null); i++) Climb(10);
		Host.Step();
		return names.Select(Find).FirstOrDefault(g => g != null);
	}

	// Lifts the cat so that the camera's active marker just reaches the object.
	void Activate(GameObject o)
	{
		// x is 0 so the cat stays between the walls whatever the object's side.
		gc.SetCatPosition(new Vector3(0, o.transform.position.y - 15.5f));
		Body.velocity = Vector2.zero;
		Host.Step();
	}

	void Portal(string window)
	{
		Touch("Cat", window);
		// A portal contact pauses time; the two mask events that follow finish the move and resume
		// it.
		Assert.Equal(0, Time.timeScale);
		Host.Step();
		Send("PortalMask", "MinimizeAfterAction");
		Send("PortalMask", "MaximizeAfterAction");
	}

	void Die()
	{
		Touch("Cat", "DeadLine");
		// 70 frames let the death sequence run until the GameOver popup is up.
		Host.Frames(70);
	}

	[Fact]
	public void G1_RoundStart_ModesHudAndTutorial()
	{
		// In mode 0, SelectCatIndex 3 still gives Cat0, and only skill set 0 shows; mode 1 below
		// uses the selected cat.
		Play(0, false, ("infinityActive", 1), ("SelectCatIndex", 3), ("catFood", 7));
		Assert.IsType<Cat0>(Cat);
		Assert.Equal(new Vector3(0, 1.3f, 0), Cat.GetCatPosition());
		Assert.Equal("0", Text("ScoreText"));
		Assert.Equal("7", Text("CatFoodText"));
		Assert.True(Open("skillIconSet0"));
		Assert.False(Open("skillIconSet3"));
		Host.Frames(120);
		var rows = Find("RootRoom").transform;
		// After two seconds, each spawner's setArea should hold more than four rows.
		Assert.True(rows.Find("FloorSpawner/setArea").childCount > 4);
		Assert.True(rows.Find("WallSpawner/setArea").childCount > 4);

		Play(1, false, ("infinityActive", 1), ("SelectCatIndex", 1));
		Assert.IsType<Cat1>(Cat);
		Assert.True(Open("skillIconSet3"));
		// Switching back to Cat0 must leave the new cat active.
		gc.characterSelector.ResetCat(false);
		Assert.IsType<Cat0>(Cat);
		Assert.True(Cat.gameObject.activeSelf);

		Play(0, true);
		// The tutorial round starts paused and waits for taps.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Open("touchButton"));
		// Up to 12 rounds of two taps and two seconds each; the loop stops as soon as tutorialPlay
		// turns 1.
		for (int i = 0; i < 12 && PlayerPrefs.GetInt("tutorialPlay") == 0; i++)
		{
			Send("Tutorial", "TutorialTouch");
			Send("Tutorial", "TutorialTouch");
			Host.Frames(120);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialPlay"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Open("TutorialSet"));
	}

	[Fact]
	public void G2_JumpClimb_WallRideAndSuperJump()
	{
		Play();
		Send("InterfaceInput", "JumpCat");
		// The round's first tap is a wall kick (CatInit starts the cat in wall ride): 45 degrees up.
		Assert.Equal(12, Body.velocity.y, 3);
		Assert.Equal(12, Mathf.Abs(Body.velocity.x), 3);
		Host.Frames(10);
		Assert.True(gc.GetAddedScore() > 0);
		Assert.Equal(gc.GetAddedScore().ToString(), Text("ScoreText"));
		Assert.Equal(Cat.GetCatPosition().y + 10, CamPos.y, 3);

		// The wall contact makes the body kinematic (riding the wall); the next tap jumps away
		// from it, to the left.
		Touch("Cat", "rightWall");
		Assert.True(Body.isKinematic);
		Send("InterfaceInput", "JumpCat");
		Assert.True(Body.velocity.x < 0);
		Host.Frames(30);
		Touch("Cat", "ground");
		Send("InterfaceInput", "JumpCat");
		// On the ground the first tap gives 21 up. A second quick tap gives 33.6, which is 1.6 ×
		// 21.
		Assert.Equal(21, Body.velocity.y, 3);
		Send("InterfaceInput", "JumpCat");
		Assert.Equal(33.6f, Body.velocity.y, 3);

		var floor = Get<SpawnObjectV2>("FloorSpawner");
		Climb(60);
		Host.Frames(60);
		var tiles = Kids(floor.setArea).ToList();
		// After 60 m, every remaining tile's top (y plus the object height) is at or above the
		// remove marker, so rows that fell below it are gone. Some tiles are already placed above
		// the camera.
		Assert.All(tiles, t => Assert.True(t.position.y + floor.GetObjectHeight() >= floor.removePositionMarker.position.y));
		Assert.Contains(tiles, t => t.position.y > CamPos.y);
	}

	[Fact]
	public void G3_PickupsSuperModeAndHazards()
	{
		Play(0, false, ("catFood", 3));
		Reach("catFood");
		Touch("Cat", "catFood");
		Assert.Equal(4, Food);
		Assert.Equal("4", Text("CatFoodText"));
		// The same pickup touched again adds nothing.
		Touch("Cat", "catFood");
		Assert.Equal(4, Food);

		Reach("silvervine");
		Touch("Cat", "silvervine");
		Assert.True(Open("superCatEffect2"));
		Touch("Cat", Reach("windowDogLeft", "windowDogRight", "ShockLeft", "ShockRight", "Cactus").name);
		// While the silvervine effect is up, a hazard does not end the round.
		Assert.True(Cat.isGamePlay);

		// 610 frames is just over ten seconds, after which the effect is gone and a hazard kills.
		Host.Frames(610);
		Assert.False(Open("superCatEffect2"));
		Touch("Cat", Reach("windowDogLeft", "windowDogRight", "ShockLeft", "ShockRight", "HairBall").name);
		Assert.False(Cat.isGamePlay);
		Assert.Equal(LayerMask.NameToLayer("DeadPlayer"), Cat.gameObject.layer);
		var y = Body.velocity.y;
		Send("InterfaceInput", "JumpCat");
		// A dead cat ignores the jump tap, so the vertical velocity stays unchanged.
		Assert.Equal(y, Body.velocity.y);
	}

	[Fact]
	public void G3_BoughtCat8_FoodX5OnceAndOneResurrection()
	{
		Title();
		Send("TitleEventHandler", "TestAddCatfood");
		Send("TitleEventHandler", "CallPopupOpen", "Shop");
		Send("Shop", "SelectTab", 0);
		Send("Shop", "SelectCat", 8);
		Send("Shop", "BuyCat");
		Send("Shop", "BuyCat");
		// TestAddCatfood brings food to 50,000 (T4 ends at 49,500 after a 500 buy). The first
		// BuyCat takes 2,500, and the second takes nothing because the cat is already owned.
		Assert.Equal(47500, Food);
		StartRound(1);
		Assert.Equal(UnDeadCode.GameMode.Infinity, UnDeadCode.instance.gameMode);
		Assert.IsType<Cat8>(Cat);
		Reach("catFood");
		Touch("Cat", "catFood");
		// Cat8's first pickup counts five times (47,500 to 47,505).
		Assert.Equal(47505, Food);
		GameObject next = null;
		// Looks through all scene objects for a catFood that is active and whose collider is still
		// enabled, meaning not yet eaten, because names repeat.
		for (int i = 0; i < 150 && (next = Host.SceneObjects.FirstOrDefault(g => g.name == "catFood" && g.activeInHierarchy && g.GetComponent<Collider2D>().enabled)) == null; i++) Climb(10);
		int food = Food;
		Host.Touch(Cat.gameObject, next);
		// Later pickups count once.
		Assert.Equal(food + 1, Food);

		Reach("HairBall");
		Touch("Cat", "HairBall");
		// The first hazard is survived (one resurrection); the next one ends the round.
		Assert.True(Cat.isGamePlay);
		Touch("Cat", Reach("windowDogLeft", "windowDogRight", "ShockLeft", "ShockRight", "Cactus").name);
		Assert.False(Cat.isGamePlay);
	}

	[Fact]
	public void G3_Cat2_SkillOneSlowsTheFirstSlideAndKeepsItsGrip()
	{
		Play(1, false, ("infinityActive", 1), ("SelectCatIndex", 2));
		Assert.IsType<Cat2>(Cat);
		Touch("Cat", "rightWall");
		Host.Frames(40);
		// 40 frames into the first wall slide, skill one has lowered gravity to 0.8.
		Assert.Equal(0.8f, Body.gravityScale);
		Host.Frames(50);
		Send("InterfaceInput", "JumpCat");
		Assert.True(Body.velocity.y > 0);

		Touch("Cat", "leftWall");
		Host.Frames(90);
		// On the second wall, gravity is back at 3, and the unchanged velocity after the tap shows
		// the jump was refused.
		Assert.Equal(3f, Body.gravityScale);
		var y = Body.velocity.y;
		Send("InterfaceInput", "JumpCat");
		Assert.Equal(y, Body.velocity.y);
	}

	[Fact]
	public void G4_GameOver_PopupAndBestScoreKept()
	{
		Play();
		Climb(320);
		Die();
		int score = gc.GetAddedScore();
		Assert.True(Open("GameOver"));
		// The first game-over sets the best score equal to the current one, both shown as "N m".
		Assert.Equal(score + " m", Text("nowScoreText"));
		Assert.Equal(score + " m", Text("bestScoreText"));
		Assert.True(Open("catFootPrint0"));
		Assert.False(Open("catFootPrint1"));
		Assert.Equal("40", Text("adCatfoodText"));
		// With no lives saved, continuing is not possible.
		Assert.False(gc.popupController.continueButton.interactable);
		// The score reaches the social platform; the local platform logs it as "ReportScore".
		Assert.Contains(Host.Log, l => l.Contains("ReportScore " + score));

		SceneManager.LoadScene("DefaultGame");
		Host.Frames(2);
		gc = Get<GameController>("GameController");
		Climb(20);
		Die();
		Assert.Equal(gc.GetAddedScore() + " m", Text("nowScoreText"));
		// A lower second round leaves both the shown best score and the bestScore pref at the
		// first score.
		Assert.Equal(score + " m", Text("bestScoreText"));
		Assert.Equal(score, PlayerPrefs.GetInt("bestScore"));
	}

	[Fact]
	public void G4_DeadLine_Cat1RevivesOnce()
	{
		Play(1, false, ("infinityActive", 1), ("SelectCatIndex", 1));
		Climb(20);
		Touch("Cat", "DeadLine");
		Host.Frames(125);
		Assert.False(Open("GameOver"));
		// Cat1 revives 12 to 15.5 below the camera and is launched upward faster than 20.
		Assert.InRange(Cat.GetCatPosition().y, CamPos.y - 15.5f, CamPos.y - 12);
		Assert.True(Body.velocity.y > 20);
		Touch("Cat", "DeadLine");
		bool blinked = false;
		// Samples the sprite over 25 steps; at least one step must show it hidden.
		for (int i = 0; i < 25; i++, Host.Step()) blinked |= !Cat.catSR.enabled;
		Assert.True(blinked);
		Host.Frames(100);
		Die();
		// The revival happens once; the next death opens GameOver.
		Assert.True(Open("GameOver"));
	}

	[Fact]
	public void G5_Portal_IntoRoomAndBackToALane()
	{
		Play();
		Reach("portalWindow");
		Portal("portalWindow");
		int room = gc.GetRoomIndex();
		Assert.Equal(1, Time.timeScale);
		// Rooms lie 30 apart along x, so, for example, room 2 puts both the cat and the camera at
		// -60.
		Assert.Equal(-30 * room, Cat.GetCatPosition().x);
		Assert.Equal(-30 * room, CamPos.x);
		// Water rooms use gravity 1.5; other rooms use 3.
		Assert.Equal(gc.roomControllers[room].isWaterRoom ? 1.5f : 3f, Body.gravityScale);
		Host.Frames(60);
		Assert.True(gc.roomControllers[room].transform.Find("FloorSpawner/setArea").childCount > 0);

		Portal("outPortal");
		Assert.Equal(0, gc.GetRoomIndex());
		// Leaving returns the cat to room 0 at x 1.85.
		Assert.Equal(1.85f, Cat.GetCatPosition().x);
		Assert.Equal(3f, Body.gravityScale);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void G6_SaveRoom_SaveRefusedSavedAndContinue()
	{
		Play();
		Reach("savePortalWindow");
		float height = Find("savePortalWindow").transform.position.y;
		Portal("savePortalWindow");
		// The save room sits at x -150 and keeps time paused while its message shows.
		Assert.Equal(-150, Cat.GetCatPosition().x);
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Save room.", Text("messageText2"));

		PlayerPrefs.SetInt("catFood", 9);
		Send("SaveRoomSupporter", "CallSave");
		// With 9 food, saving is refused and nothing changes.
		Assert.StartsWith("There are 10 or fewer", Text("messageText"));
		Assert.Equal(9, Food);
		Assert.Equal(0, gc.GetLifeCount());
		PlayerPrefs.SetInt("catFood", 25);
		Send("SaveRoomSupporter", "CallSave");
		// With 25 food, a save costs 10 (25 to 15) and adds one life.
		Assert.Equal(15, Food);
		Assert.Equal("It was saved by consuming cat food.", Text("myToastMessage"));
		Assert.Equal(1, gc.GetLifeCount());

		Portal("outPortal");
		Die();
		Assert.True(gc.popupController.continueButton.interactable);
		Send("GameController", "ContinueGame");
		Assert.False(Open("GameOver"));
		Assert.Equal(0, gc.GetLifeCount());
		// Continuing uses the life and puts the cat back in the save room.
		Assert.Equal(-150, Cat.GetCatPosition().x);
		Portal("outPortal");
		// Leaving again returns the camera to within 10 m above the save window's height.
		Assert.InRange(CamPos.y, height, height + 10);
	}

	[Fact]
	public void G7_Boss_PhasesHeartsAndHappyEnd()
	{
		Play(0, false, ("BossRoomHeight", 100), ("catFood", 0));
		// The boss room is set at 100, so climbing 110 reaches it.
		Climb(110);
		var boss = Get<BossController>("bosscat");
		Assert.Equal(CamPos, Find("BossRoom").transform.position);
		Assert.True(boss.moveAction);
		// Speed measures the x change over one step and multiplies by 60 to get units per second.
		float Speed() { float x = boss.transform.localPosition.x; Host.Step(); return Mathf.Abs(boss.transform.localPosition.x - x) * 60; }
		Assert.Equal(5, Speed(), 1);

		for (int i = 0; i < 3; i++) Touch("Cat", "HeartBall");
		// Three hearts are not enough; touching the heroine cat then does not end the game.
		Touch("Cat", "HeroineCat");
		Assert.False(Open("GameEnd"));
		Touch("Cat", "HeartBall");
		// The fourth heart starts the next phase, and the boss's speed doubles from 5 to 10.
		Assert.Equal(10, Speed(), 1);
		for (int i = 0; i < 3; i++) Touch("Cat", "HeartBall");
		Assert.False(gc.bossmodeEndflag);
		Touch("Cat", "HeartBall");
		// Only the eighth heart ends the boss mode and stops the boss moving.
		Assert.True(gc.bossmodeEndflag);
		Assert.False(boss.moveAction);

		Send("bossDieFX", "CallBossCatDead");
		Assert.Contains("Die", boss.GetComponent<Animator>().Triggers);
		Touch("Cat", "HeroineCat");
		Assert.True(Open("GameEnd"));
		// GameEnd shows the food collected this round and unlocks the three prefs checked below.
		Assert.Equal(gc.roundCatFood.ToString(), Text("oneTimeCatFoodText"));
		Assert.All(new[] { "infinityActive", "playNewButton", "isBuyCat1" }, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));

		// The room woken again puts the fallen boss back at rest.
		Host.Frames(30);
		Get<BossBattleController>("BossRoom").WakeUp(CamPos);
		Host.Frames(30);
		Assert.Equal(1.8f, boss.transform.localPosition.y, 3);
	}

	[Fact]
	public void G7_ServantCats_ThrowThreeThenReset()
	{
		Play(0, false, ("BossRoomHeight", 50));
		Climb(60);
		var thrown = Get<BossBattleController>("BossRoom").setArea;
		for (int i = 0; i < 4; i++) Send("BossRoom", "CallShootObsicle", i);
		Host.Frames(30);
		// Of four throw calls, only three servant cats are thrown; the first moves upward.
		Assert.Equal(3, thrown.childCount);
		Assert.True(thrown.GetChild(0).GetComponent<Rigidbody2D>().velocity.y > 0);
		Send("BossRoom", "CallShootObsicle", 0);
		Host.Frames(30);
		// After 30 frames a new throw is accepted, making a fourth child.
		Assert.Equal(4, thrown.childCount);
	}

	[Fact]
	public void G8_SideMission_SuccessThenTimeout()
	{
		Play(0, false, ("catFood", 0));
		Send("GameController", "Test2");
		Assert.True(Open("mission"));
		Assert.Equal("Go up 200 meters", Text("missionText"));
		// The mission asks for 200 m and starts at 0 of 200.
		Assert.Equal("(0/200)", Text("progressText"));
		Host.Frames(190);
		// After 190 frames the speech bubble gets its close trigger; the animation event then
		// hides it.
		Assert.Contains("close", Get<Animator>("speechBubble").Triggers);
		Send("speechBubble", "CallCloseMissionAnimation");
		Assert.False(Open("speechBubble"));
		Climb(210);
		Host.Frames(20);
		// Completing the mission pays 50 food (starting from 0).
		Assert.Equal(50, Food);
		Assert.False(Open("mission"));
		Assert.True(Get<ParticleSystem>("successFX").isPlaying);

		Send("GameController", "Test2");
		Host.Frames(59 * 60);
		// A second mission is still open at 59 seconds and gone by 62, with the fail effect and no
		// extra food.
		Assert.True(Open("mission"));
		Host.Frames(3 * 60);
		Assert.False(Open("mission"));
		Assert.True(Get<ParticleSystem>("failFX").isPlaying);
		Assert.Equal(50, Food);
	}

	[Fact]
	public void G9_Pause_StopsTimeAndMutes()
	{
		Play();
		Send("PopupController", "CallPopupOpen", "Pause");
		Assert.Equal(0, Time.timeScale);
		// The knob sits at -12 when unmuted and at +12 when muted.
		Assert.Equal(-12, Find("sfxMuteButton").transform.localPosition.x);
		Send("Pause", "PressSFXMuteButton");
		Send("Pause", "PressMusicMuteButton");
		Assert.Equal(12, Find("sfxMuteButton").transform.localPosition.x);
		Assert.True(Get<AudioSource>("seAudio").mute);
		Assert.True(Get<AudioSource>("mainMusic").mute);
		// During play, muting is saved at once; on the title, T7 saves it only on confirm.
		Assert.Equal(1, PlayerPrefs.GetInt("sfxMute"));
		Send("PopupController", "CallPopupClose", "Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Open("Pause"));
	}

	[Fact]
	public void T6_InGamePurchase_UnpaidFailsThenTestCompletes()
	{
		Play();
		Send("PopupController", "CallPopupOpen", "cash");
		var buy = Get<UnityEngine.Purchasing.IAPButton>("inapp_test");
		buy.PurchaseProduct();
		// With no answer set, the store declines; setting NextAnswer makes the next purchase
		// complete.
		Assert.Equal("The purchase failed. (PaymentDeclined)", Text("messageText"));
		UnityEngine.Purchasing.StoreStandIn.NextAnswer = UnityEngine.Purchasing.StoreAnswer.Completed;
		buy.PurchaseProduct();
		Assert.Equal("Your purchase has been completed.", Text("messageText"));
	}

	[Fact]
	public void G10_Popups_MessagesConfirmSwipesAndBack()
	{
		Play();
		var pc = gc.popupController;
		MainController.instance.ShowMessage("hello");
		MainController.instance.ShowMessage2("hi");
		Assert.Equal("hello", Text("messageText"));
		Assert.Equal("hi", Text("messageText2"));
		pc.SetToastMessage("toast");
		pc.CallPopupOpen2("myToast");
		Assert.Equal("toast", Text("myToastMessage"));
		bool yes = false;
		pc.ShowConfirmPopup("sure?", () => yes = true);
		Host.Frames(30);
		Assert.Equal("sure?", Text("confirmText"));
		pc.confirmYesButton.onClick.Invoke();
		Host.Frames(30);
		Assert.True(yes);
		// Yes runs the confirm's callback and closes the popup.
		Assert.False(Open("confirm"));
		yes = false;
		bool yes2 = false;
		pc.ShowConfirmPopup("again?", () => yes2 = true);
		Host.Frames(30);
		pc.confirmYesButton.onClick.Invoke();
		Assert.True(yes2);
		// A second confirm runs only its own callback; the earlier one is not called again.
		Assert.False(yes);
		pc.CallPopupClose("All");

		pc.CallPopupOpen("title");
		pc.SwipeTitleToConfigPopups(false);
		Host.Frames(30);
		Assert.True(Open("Config"));
		Assert.False(Open("title"));
		// Smart close goes back from Config to title, but from skin it closes outright.
		pc.CallSmartPopupClose();
		Host.Frames(30);
		Assert.True(Open("title"));
		pc.SwipeTitleToSkinPopups(false);
		Host.Frames(30);
		Assert.True(Open("skin"));
		pc.CallSmartPopupClose();
		Host.Frames(30);
		Assert.False(Open("skin"));
		pc.CallPopupOpen("Pause");
		MainController.instance.ShowMessage("paused");
		pc.CallPopupClose("message");
		// Closing a message opened over Pause leaves the mask for Pause; smart close then closes
		// Pause.
		Assert.True(pc.popupMask.activeSelf);
		pc.CallSmartPopupClose();
		Assert.False(Open("Pause"));
	}

	[Fact]
	public void G11_EffectsDemoButton_TooltipAndClick()
	{
		Play();
		var button = Get<PEButtonScript>("PEButton");
		button.OnPointerEnter(null);
		Assert.Equal("Next effect", UICanvasManager.GlobalAccess.ToolTipText);
		button.OnPointerExit(null);
		// Leaving the button clears the tooltip to an empty string.
		Assert.Equal("", UICanvasManager.GlobalAccess.ToolTipText);
		Send("PEButton", "OnButtonClicked");
		Assert.Contains("EffectsDemo: clicked Next", Host.Log);
	}

	[Fact]
	public void LongCat_StretchesDropsAndReturnsToItsPool()
	{
		Play();
		var cat = Reach("LongCat").GetComponent<EnemyLongcat>();
		Activate(cat.gameObject);
		Host.Frames(60);
		Assert.True(cat.myMids.GetChild(1).gameObject.activeSelf);
		// One second after activation, the second middle segment is shown and the collider is
		// longer than 2.
		Assert.True(cat.myCollider.size.y > 2);
		Touch("Cat", "LongCat");
		Assert.False(cat.myCollider.enabled);
		// A touch turns off its collider and lets it fall as a dynamic body.
		Assert.Equal(RigidbodyType2D.Dynamic, cat.myRb2d.bodyType);

		gc.SetCatPosition(new Vector3(0, CamPos.y + 30));
		// Steps until it leaves setArea, for 60 steps at most.
		for (int i = 0; i < 60 && cat.transform.parent.name == "setArea"; i++) Host.Step();
		Assert.Equal("LongCat", cat.transform.parent.name);
		Assert.True(cat.myCollider.enabled);
		// Back under its pool parent, it has its collider again and is static.
		Assert.Equal(RigidbodyType2D.Static, cat.myRb2d.bodyType);
	}

	[Fact]
	public void HairballCat_ShootsEveryTwoSecondsUntilPassed()
	{
		Play();
		// A hairball cat the active marker has not reached yet.
		HairballCat Waiting() => Host.SceneObjects.Where(g => g.name == "HairballCat" && g.activeInHierarchy
			&& g.transform.position.y > Find("activeMarker").transform.position.y).Select(g => g.GetComponent<HairballCat>()).FirstOrDefault();
		for (int i = 0; i < 150 && Waiting() == null; i++) Climb(10);
		var cat = Waiting();
		int Shot() => cat.childHairBall.Count(b => b.GetisShoot());
		Assert.Equal(0, Shot());
		Activate(cat.gameObject);
		// Waking shoots one ball at once.
		Assert.Equal(1, Shot());
		Host.Frames(121);
		// 121 frames, just past two seconds, give a second shot.
		Assert.Equal(2, Shot());
		Host.Leave(cat.childHairBall[0].gameObject, Find("RemoveCollider"));
		// Leaving RemoveCollider clears that ball's shot state.
		Assert.Equal(1, Shot());

		gc.SetCatPosition(cat.transform.position + new Vector3(0, 1));
		Body.velocity = Vector2.zero;
		Host.Frames(240);
		// With the cat above it, four seconds add no shot.
		Assert.Equal(1, Shot());
	}

	[Fact]
	public void HardModeObstacles_DropCactusFallsDropCatThrowsJumpCatWallJumps()
	{
		Play();
		Get<ObsicleSpawner>("ObsicleSpawner").SetHardMode(true);
		var cactus = Reach("DropCactus").GetComponent<DropCactus>();
		Activate(cactus.gameObject);
		Assert.True(cactus.myAni.enabled);
		// The drop cactus starts kinematic with its animator running.
		Assert.Equal(RigidbodyType2D.Kinematic, cactus.myRb2d.bodyType);
		Host.Frames(121);
		Assert.True(cactus.myCollider.enabled);
		Assert.False(cactus.GetComponent<BoxCollider2D>().enabled);
		// After two seconds its box collider is off, its other collider is on, and it falls.
		Assert.True(cactus.myRb2d.velocity.y < 0);

		var dropCat = Reach("DropCat").GetComponent<DropCat>();
		var thrown = dropCat.transform.Find("DropObsicle").gameObject;
		Activate(dropCat.gameObject);
		Assert.False(thrown.activeSelf);
		Host.Frames(31);
		Assert.True(thrown.activeSelf);
		// Half a second after waking, the drop cat throws its object upward faster than 6.
		Assert.True(thrown.GetComponent<Rigidbody2D>().velocity.y > 6);

		// A jumping cat the active marker has not reached yet, its cat still at the set's authored place.
		EnemyJumpCatSet Waiting() => new[] { "JumpCatLeft", "JumpCatRight" }.Select(Find).Where(g => g != null
			&& g.transform.position.y > Find("activeMarker").transform.position.y).Select(g => g.GetComponent<EnemyJumpCatSet>()).FirstOrDefault();
		for (int i = 0; i < 150 && Waiting() == null; i++) Climb(10);
		var jump = Waiting();
		Assert.Equal(new Vector3(0, 0.5f), jump.cat.localPosition);
		Activate(jump.gameObject);
		var body = jump.myRB2D;
		int side = Math.Sign(body.velocity.x);
		// Activation launches the cat toward the middle: its x velocity has the opposite sign to
		// the set's x.
		Assert.Equal(side, -Math.Sign(jump.transform.position.x));
		// Waits up to 300 steps for the body to turn kinematic, which is when it clings to the
		// wall.
		for (int i = 0; i < 300 && !body.isKinematic; i++) Host.Step();
		Assert.Equal(side, Math.Sign(jump.cat.position.x));
		Host.Frames(31);
		// Half a second on the wall, it jumps back the other way.
		Assert.Equal(-side, Math.Sign(body.velocity.x));
	}
}
