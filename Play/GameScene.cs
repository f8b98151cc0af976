/*
 * Builds the DefaultGame scene by creating each object the round's controllers need, wiring the
 * controllers to those objects and to each other, and letting Fill give every field still unset a
 * blank placeholder. BuildGame runs top to bottom. The camera markers and the sprite picker are
 * set first, because every spawner and pooled obstacle built after them copies the static fields.
 * Then come the cats, the rooms, the save room, the portal, the boss room, the popups, the
 * tutorial and the side missions. The helpers below each build one room part or one kind of pooled
 * obstacle under the pool or parent they are given.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The DefaultGame scene: the round's controllers, ten cats, the camera with its markers, the root room
/// with its spawners and obstacle pools, the portal rooms (room i at x = -30 * i: 1-3 water rooms,
/// 4 the purple room, whose spawner shifts its lanes by -120, 5 the save room), the boss room and the popups.
/// Pools are inactive, so a pooled obstacle wakes when its spawner places it, and GameObject.Find sees
/// only placed ones, named after their pool.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// These are set by BuildGame before any room or obstacle is made. Spawner and the obstacle
	/// helpers copy them, so they must point at this scene's camera markers.
	/// </summary>
	static Transform makeMark, removeMark, activeMark;
	/// <summary>
	/// A single picker on Util, shared by both jump cat pools.
	/// </summary>
	static JumpCatSpritePicker spritePicker;
	/// <summary>
	/// Four x positions 3.7 apart and symmetric about 0. The save room's bubble icons use the first
	/// three, and the boss room's shoot triggers use all four.
	/// </summary>
	static readonly float[] lanes = { -5.55f, -1.85f, 1.85f, 5.55f };

	static void BuildGame()
	{
		var gcObj = Obj("GameController");
		var gc = gcObj.AddComponent<GameController>();
		var main = Add<MainController>("MainController");
		main.gameController = gc;
		var util = Obj("Util");
		// Fill returns the component it filled, so the result can be assigned in the same
		// expression.
		spritePicker = Fill(util.AddComponent<JumpCatSpritePicker>());
		util.AddComponent<GeneralFunctionSet>();
		var effects = Add<CatInitSupporter>("EffectSet");
		// The effect set points at its own transform.
		effects.EffectSet = effects.transform;
		Fill(effects);
		Fill(Add<IngameSoundController>("IngameSoundController"));

		// The camera container: the spawners' make/remove markers, the obstacles' active marker, the dead line.
		var cam = Obj("MainCameraContainer", null, new Vector3(0, 11.3f));
		gc.mainCameraContainer = cam;
		Add<Camera>("Main Camera", cam).gameObject.tag = "MainCamera";
		// Marker positions are local to the container at y 11.3, so in world space make sits at
		// 31.3, remove at -8.7 and active at 17.3; all three ride with the container.
		makeMark = Obj("makeMarker", cam, new Vector3(0, 20)).transform;
		removeMark = Obj("removeMarker", cam, new Vector3(0, -20)).transform;
		activeMark = Obj("activeMarker", cam, new Vector3(0, 6)).transform;
		// The dead line and the remove collider are triggers below the view. The walls are solid
		// colliders at x ±9.5, each tagged with its side.
		Hazard("DeadLine", "Untagged", cam, true, new Vector3(0, -16.5f));
		Hazard("RemoveCollider", "Untagged", cam, true, new Vector3(0, -18));
		Hazard("rightWall", "rightWall", cam, false, new Vector3(9.5f, 0));
		Hazard("leftWall", "leftWall", cam, false, new Vector3(-9.5f, 0));

		// Cats: cats[i] is CatI with that cat's skills. Only the selected one is woken.
		var selector = gc.characterSelector = Add<CharacterSelector>("CharacterSelector");
		selector.gameController = gc;
		// Each cat's component type is looked up by name, Cat0 to Cat9 in the Game assembly. The
		// cast requires each of these types to derive from CatClass.
		for (int i = 0; i < 10; i++)
		{
			// The cats are parented under the selector and sit at local y 1.3 with a solid
			// collider.
			var g = Hazard("Cat", "Player", selector, false, new Vector3(0, 1.3f));
			g.layer = LayerMask.NameToLayer("Player");
			g.AddComponent<Rigidbody2D>().mass = 10;
			g.AddComponent<FixedJoint2D>();
			Add<SpriteRenderer>("CatSprite", g).gameObject.AddComponent<Animator>();
			var c = selector.cats[i] = (CatClass)g.AddComponent(Type.GetType("Cat" + i + ", Game"));
			c.airJumpText = Obj("airJumpText", g);
			g.SetActive(false);
		}

		var input = gc.interfaceInput = Add<InterfaceInput>("InterfaceInput");
		var output = gc.interfaceOutput = Add<InterfaceOutput>("InterfaceOutput");
		output.nowScoreText = Txt("ScoreText", output);
		output.catFoodText = Txt("CatFoodText", output);
		// Five icon masks, each held as its RectTransform.
		for (int i = 0; i < 5; i++) output.skillIconMask[i] = Add<Image>("skillIconMask" + i, output).rectTransform;
		// Fill runs after the score texts and masks are set, because it only fills fields that are
		// still unset.
		Fill(output);

		// Rooms: the root climbs without end; the others end at a ceiling with their out portal.
		var root = Room("RootRoom", 0);
		Hazard("ground", "Untagged", root, false);
		var obs = Add<ObsicleSpawner>("ObsicleSpawner", root);
		// The obstacle spawner's wall maker is the root room's wall spawner, slot 1 of its spawner
		// array.
		obs.WallMaker = root.MapSpawnerArray[1];
		obs.randomSelect = true;
		obs.saveRoomPortal = Hazard("savePortalWindow", "savePortalWindow", root);
		string[] kinds = { "LongCat", "HairballCat", "silvervine", "catFood", "portalWindow", "windowDogRight", "windowDogLeft",
			"ShockRight", "ShockLeft", "Cactus", "DropCactus", "DropCat", "JumpCatLeft", "JumpCatRight" };
		// pools[i] is named kinds[i], so the indexes below follow the order of kinds, for example
		// pools[9] is Cactus.
		var pools = obs.objectPools = kinds.Select(n => Pool(n, obs)).ToArray();
		// Both long cat variants go into pool 0, and each is a child named LongCat.
		LongCat<EnemyLongcat>(pools[0]);
		LongCat<ShuffleLongCat>(pools[0]);
		HairballCat(pools[1]);
		Fill(Pickup<Silvervine>(pools[2]));
		Fill(Pickup<CatFood>(pools[3]));
		Hazard("portalWindow", "portalWindow", pools[4]);
		// Indexes 5 and 6 are window dogs tagged windowDog, and 7 and 8 are shock cables tagged
		// Shock; each gets an animator child.
		for (int i = 5; i < 9; i++)
		{
			var g = Hazard(kinds[i], i < 7 ? "windowDog" : "Shock", pools[i]);
			Add<Animator>("animator", g);
			if (i < 7) g.AddComponent<WindowDog>().gameController = gc; else g.AddComponent<ShockCable>();
		}
		Cactus(pools[9]);
		DropCactus(pools[10]);
		DropCat(pools[11]);
		JumpCat(pools[12]);
		JumpCat(pools[13]);
		// Called after the pools are filled. Spawner appends the obstacle spawner, so the root
		// array becomes floor, wall, obstacle.
		Spawner(obs, root, 0);
		root.isRootRoom = true;
		root.obsicleSponer = obs;

		var rooms = new List<RoomController> { root };
		// Rooms 1 to 4 sit at x -30, -60, -90 and -120.
		for (int i = 1; i < 5; i++)
		{
			var room = Room("Room" + i, i);
			// The out portal sits at local (3, 0) and starts hidden.
			room.roomOutPortals = Hazard("outPortal", "portalWindow", room, true, new Vector3(3, 0)).transform;
			room.roomOutPortals.gameObject.SetActive(false);
			if (i < 4)
			{
				room.isWaterRoom = true;
				var fish = Add<FishSpawner>("FishSpawner", room);
				Spawner(fish, room, i);
				// The fish pools are the placeholders that Spawner's Fill just made, named
				// objectPools0 and objectPools1. They start active, so they are switched off here
				// to match the obstacle pools.
				foreach (var p in fish.objectPools) p.gameObject.SetActive(false);
				Fish(fish.objectPools[0], "goodFish");
				Fish(fish.objectPools[1], "badFish");
			}
			else
			{
				// The purple spawner becomes the room's obstacle spawner, and its wall maker is
				// the room's own wall spawner.
				var purple = room.obsicleSponer = Add<PurpleRoomObsicleSpawner>("PurpleRoomObsicleSpawner", room);
				purple.WallMaker = room.MapSpawnerArray[1];
				// The purple room has only two pools, long cat and hairball cat, each made here.
				purple.objectPools = new[] { Pool("LongCat", purple), Pool("HairballCat", purple) };
				LongCat<EnemyLongcat>(purple.objectPools[0]);
				HairballCat(purple.objectPools[1]);
				Spawner(purple, room, i);
			}
			rooms.Add(room);
		}

		// The save room: save, TV ad and exit (a portal window back to the root room).
		var saveRoom = Room("SaveRoom", 5);
		saveRoom.isADRoom = true;
		rooms.Add(saveRoom);
		// The array order is the room index: 0 root, 1 to 3 water, 4 purple, 5 save.
		gc.roomControllers = rooms.ToArray();
		var save = gc.saveRoomSupporter = Add<SaveRoomSupporter>("SaveRoomSupporter", saveRoom);
		save.gameController = gc;
		save.saveRoomButtons = Obj("saveRoomButtons", save);
		save.saveRoomButtons.SetActive(false);
		// Slot 2 is the exit portal at local (3, 6) under the hidden buttons; Fill(save) below
		// gives the other slots placeholders.
		save.invisibleButtons[2] = Hazard("outPortal", "portalWindow", save.saveRoomButtons, true, new Vector3(3, 6));
		// Three bubble icons at the first three lanes, at local y 4.
		for (int i = 0; i < 3; i++) save.bubbleIcons[i] = Add<BubbleIcon>("bubbleIcon" + i, save, new Vector3(lanes[i], 4));
		// Five life sprites, named life1 to life5.
		save.lifeCountSprite = Enumerable.Range(1, 5).Select(n => (Sprite)Named(new Sprite(), "life" + n)).ToArray();
		save.saveCat = Add<Animator>("saveCat", save);
		Fill(save);

		var portal = gc.portalController = Add<PortalController>("PortalController");
		portal.gameController = gc;
		portal.saveRoomSupporter = save;
		portal.PortalMaskTop = Obj("PortalMask");
		portal.PortalMaskTop.AddComponent<PortalMask>();
		portal.PortalMaskTop.AddComponent<Animator>();
		portal.PortalMaskBottom = Obj("PortalMaskBottom");
		portal.portalOutWindow = Obj("portalOutWindow", portal);
		Fill(portal);
		// All three portal objects start hidden.
		foreach (var g in new[] { portal.PortalMaskTop, portal.PortalMaskBottom, portal.portalOutWindow }) g.SetActive(false);

		BossRoom(gc);

		// Popups: direct children of the popup canvas (message2 of the second-layer canvas), closed until opened.
		var pc = gc.popupController = main.popupController = Add<PopupController>("PopupController");
		var canvas = pc.popupCanvas = Obj("PopupCanvas", pc);
		// Each popup is a direct child of the canvas, named as the controller's code looks it up.
		foreach (var n in new[] { "title", "GameOver", "GameEnd", "Pause", "Config", "skin", "message", "myToast",
			"confirm", "ApplicationQuit", "IAPInfo", "cash", "Shop", "mission" })
			Obj(n, canvas).SetActive(false);
		// message2 hangs under the second-layer canvas, which is assigned to the controller in the
		// same expression.
		var message2 = Obj("message2", pc.popupL2Canvas = Obj("PopupL2Canvas", pc));
		message2.SetActive(false);
		// Transform.Find with a plain name searches only direct children, which is where every
		// popup was placed.
		Transform P(string n) => canvas.transform.Find(n);
		pc.popupMask = Obj("popupMask", pc);
		pc.popupMaskL2 = Obj("popupMaskL2", pc);
		pc.popupMask.SetActive(false);
		pc.popupMaskL2.SetActive(false);
		pc.skinController = P("skin").gameObject.AddComponent<SkinController>();
		pc.continueButton = Add<Button>("continueButton", P("GameOver"));
		pc.messageText = Txt("messageText", P("message"));
		pc.messageText2 = Txt("messageText2", message2);
		pc.myToastMessage = Txt("myToastMessage", P("myToast"));
		pc.confirmText = Txt("confirmText", P("confirm"));
		pc.confirmYesButton = Add<Button>("confirmYesButton", P("confirm"));
		// Fill runs after every popup field the code needs has been assigned.
		Fill(pc);
		// The in-game cash popup's codeless purchase button for "inapp_test", handled by MyIAPManager.
		var iap = P("cash").gameObject.AddComponent<MyIAPManager>();
		// Fully qualified because this file does not import UnityEngine.Purchasing.
		var testBuy = Obj("inapp_test", P("cash")).AddComponent<UnityEngine.Purchasing.IAPButton>();
		testBuy.productId = "inapp_test";
		// Purchase results go to the MyIAPManager on the same cash popup.
		testBuy.onPurchaseComplete.AddListener(iap.IAPSuccess);
		testBuy.onPurchaseFailed.AddListener(iap.IAPFail);
		gc.gameOverPopupController = Fill(P("GameOver").gameObject.AddComponent<GameOverPopupController>());
		gc.gameEndPopup = Fill(P("GameEnd").gameObject.AddComponent<GameEndPopup>());
		Fill(P("Pause").gameObject.AddComponent<PauseController>());

		var tutorialSet = Obj("TutorialSet");
		var tutorial = gc.tutorial = Add<Tutorial>("Tutorial", tutorialSet);
		tutorial.interfaceInput = input;
		Fill(tutorial);
		// The tutorial set is filled first and then deactivated, so it starts closed.
		tutorialSet.SetActive(false);

		// Side missions: the mission popup, its speech bubble (whose close animation event comes back here) and effects.
		var sub = gc.subMissionController = gcObj.AddComponent<SubMissionController>();
		sub.gameController = gc;
		sub.mainObsicleSponer = obs;
		var mission = sub.subMissionPopup = P("mission").gameObject;
		var bubble = sub.speechBubble = Obj("speechBubble", mission);
		sub.speechBubbleAni = bubble.AddComponent<Animator>();
		// The bubble's animator event component points back at the side mission controller.
		bubble.AddComponent<AnimatorEvent>().subMissionController = sub;
		sub.missionText = Txt("missionText", bubble);
		sub.progressText = Txt("progressText", mission);
		sub.spinText = Obj("spinText", mission);
		sub.exclamationMark = Obj("exclamationMark", mission);
		sub.resultCatfoodIcon = Add<Image>("resultCatfoodIcon", mission);
		Fill(sub);
		// Comes after every field of gc that the scene sets, since Fill only fills what is still
		// null.
		Fill(gc);

		// The effects asset's demo button (G11).
		var pe = Add<PEButtonScript>("PEButton");
		pe.gameObject.AddComponent<Button>();
		// The demo button is set to the Next type.
		pe.ButtonType = ButtonTypes.Next;
		Add<UICanvasManager>("UICanvasManager");
	}

	// An object with a 2D box collider and a tag.
	static GameObject Hazard(string name, string tag, object parent, bool trigger = true, Vector3 pos = default)
	{
		// The position is local to the parent; the collider is a trigger unless the caller passes
		// false.
		var g = Obj(name, parent, pos);
		g.tag = tag;
		g.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Returned as a Transform because spawners and drop obstacles hold their pools as transforms.
	/// </summary>
	static Transform Pool(string name, object parent)
	{
		var g = Obj(name, parent);
		g.SetActive(false);
		return g.transform;
	}

	// A room at x = -30 * index with its floor and window-wall spawners; rooms other than the root end at a ceiling.
	static RoomController Room(string name, int index)
	{
		// A room's x is -30 * index, so the save room at index 5 sits at -150.
		var room = Add<RoomController>(name, null, new Vector3(-30 * index, 0));
		// Two entries, floor then wall; Spawner may append an obstacle or fish spawner later.
		room.MapSpawnerArray = new SpawnObjectV2[2];
		for (int k = 0; k < 2; k++)
		{
			var s = room.MapSpawnerArray[k] = Add<SpawnObjectV2>(k == 0 ? "FloorSpawner" : "WallSpawner", room);
			s.isWindow = k == 1;
			Spawner(s, room, index);
			// s.objPool is the placeholder that Spawner's Fill just made, so Spawner must run
			// before the eight tiles go into it. Wall tiles also get left and right window
			// children.
			for (int i = 0; i < 8; i++)
			{
				var tile = Obj("tile", s.objPool);
				if (s.isWindow) { Obj("WindowLeft", tile); Obj("WindowRight", tile); }
			}
		}
		return room;
	}

	// Rows 8 high from the room's floor, made below the camera's make marker and recycled below its remove marker.
	static void Spawner(SpawnObjectV2 s, RoomController room, int index)
	{
		s.yZoomValue = 8;
		// True for every room except the root at index 0.
		s.useLastIndex = index > 0;
		s.makePositionMarker = makeMark;
		s.removePositionMarker = removeMark;
		// lastSprite is kept out of Fill, so it stays unset.
		Fill(s, "lastSprite");
		// The floor and wall spawners are already in the array; only obstacle and fish spawners
		// are appended.
		if (!(s is ObsicleSpawner || s is FishSpawner)) return;
		// Arrays have a fixed size, so the array is rebuilt through a list.
		var list = room.MapSpawnerArray.ToList();
		list.Add(s);
		room.MapSpawnerArray = list.ToArray();
	}

	static void LongCat<T>(Transform pool) where T : EnemyLongcat
	{
		var g = Hazard(pool.name, "LongCat", pool, false);
		var c = g.AddComponent<T>();
		c.myCollider = g.GetComponent<BoxCollider2D>();
		(c.myRb2d = g.AddComponent<Rigidbody2D>()).bodyType = RigidbodyType2D.Static;
		c.myAni = g.AddComponent<Animator>();
		c.longCat = Obj("longCat", g, new Vector3(0, 0.7f)).transform;
		c.catTop = Add<SpriteRenderer>("catTop", c.longCat);
		c.myMids = Obj("mids", c.longCat).transform;
		// Five mid segments, hidden at the start.
		for (int i = 0; i < 5; i++) Obj("mid", c.myMids).SetActive(false);
		c.myBottom = Obj("bottom", c.longCat).transform;
		c.activeMarker = activeMark;
		Fill(c);
	}

	static T Ball<T>(string name, string tag, object parent) where T : HairBall
	{
		var b = Hazard(name, tag, parent, false);
		// Balls start with simulation off.
		b.AddComponent<Rigidbody2D>().simulated = false;
		b.AddComponent<Animator>();
		b.AddComponent<SpriteRenderer>();
		return b.AddComponent<T>();
	}

	static void HairballCat(Transform pool)
	{
		var h = Add<HairballCat>(pool.name, pool);
		h.gameObject.AddComponent<Animator>();
		h.activeMarker = activeMark;
		// Three hairballs become children of the hairball cat, filling its three slots.
		for (int i = 0; i < 3; i++) h.childHairBall[i] = Ball<HairBall>("HairBall", "HairBall", h);
	}

	static T Pickup<T>(Transform pool) where T : MonoBehaviour
	{
		// Both the name and the tag are the pool's name, so a pickup is tagged silvervine or
		// catFood.
		var g = Hazard(pool.name, pool.name, pool);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Animator>();
		return g.AddComponent<T>();
	}

	static void Cactus(Transform pool)
	{
		var g = Hazard(pool.name, "Cactus", pool);
		var c = g.AddComponent<Cactus>();
		c.myCollider = g.GetComponent<BoxCollider2D>();
		// The moving part is a child at local (0, 1) with a kinematic body.
		c.cactusTransform = Obj("cactus", g, new Vector3(0, 1)).transform;
		(c.myRb2d = c.cactusTransform.gameObject.AddComponent<Rigidbody2D>()).bodyType = RigidbodyType2D.Kinematic;
		c.isRootCactus = true;
		Fill(c);
	}

	// The root collider is the shaking cactus's hit area; the falling child's collider turns on when it drops and stays on.
	static void DropCactus(Transform pool)
	{
		var g = Hazard(pool.name, "Cactus", pool);
		var c = g.AddComponent<DropCactus>();
		var child = Hazard("cactus", "Cactus", g);
		c.myCollider = child.GetComponent<BoxCollider2D>();
		c.myCollider.enabled = false;
		c.keepCollision = true;
		c.myRb2d = child.AddComponent<Rigidbody2D>();
		c.cactusTransform = child.transform;
		c.myAni = g.AddComponent<Animator>();
		// The animator also starts disabled.
		c.myAni.enabled = false;
		c.activeMarker = activeMark;
		c.removeMarker = removeMark;
		Fill(c);
	}

	static void DropObsicle(string name, string tag, Transform pool)
	{
		var g = Hazard(name, tag, pool);
		g.AddComponent<Rigidbody2D>();
		// Each drop obstacle is told which pool it lives in.
		g.AddComponent<DropObsicle>().objectPool = pool;
	}

	static void DropCat(Transform pool)
	{
		var d = Add<DropCat>(pool.name, pool);
		d.gameObject.AddComponent<Animator>();
		Add<SpriteRenderer>("boss_cat_a", d);
		// The drop cat has its own inactive inner pool holding one drop obstacle tagged enemy.
		d.objectPool = Pool("DropObsicles", d);
		DropObsicle("DropObsicle", "enemy", d.objectPool);
		d.activeMarker = activeMark;
		d.removeMarker = removeMark;
	}

	static void JumpCat(Transform pool)
	{
		var j = Add<EnemyJumpCatSet>(pool.name, pool);
		// The jumping part is a trigger child tagged enemy at local (0, 0.5).
		var cat = Hazard("jumpCat", "enemy", j, true, new Vector3(0, 0.5f));
		j.cat = cat.transform;
		j.myCollider = cat.GetComponent<BoxCollider2D>();
		j.myRB2D = cat.AddComponent<Rigidbody2D>();
		j.catSR = cat.AddComponent<SpriteRenderer>();
		j.jumpCatSpritePicker = spritePicker;
		j.activeMarker = activeMark;
		j.removeMarker = removeMark;
	}

	static void Fish(Transform pool, string tag)
	{
		// The fish's name and tag are the same, goodFish or badFish.
		var f = Hazard(tag, tag, pool).AddComponent<FishMove>();
		f.gameObject.AddComponent<Animator>();
		f.mySR1 = f.gameObject.AddComponent<SpriteRenderer>();
		f.mySR2 = Add<SpriteRenderer>("deadSprite", f);
		// Horizontal bounds of -8 and 8.
		f.leftmaxPosition = -8;
		f.rightMaxPosition = 8;
	}

	// The boss room waits off to the side until the climb reaches BossRoomHeight and WakeUp moves it to the camera.
	static void BossRoom(GameController gc)
	{
		// At x 60, clear of the rooms, which run from 0 to -150.
		var boss = gc.bossBattleController = Add<BossBattleController>("BossRoom", null, new Vector3(60, 0));
		boss.gameController = gc;
		boss.objPool = Pool("objPool", boss);
		// Four drop obstacles, BossDrop0 to BossDrop3, go in the boss's inactive pool.
		for (int i = 0; i < 4; i++) DropObsicle("BossDrop" + i, "BossDrop", boss.objPool);
		boss.setArea = Obj("setArea", boss).transform;
		// Local y -18 for the remove collider and -14 for the shock wire.
		boss.dropObsicleRemoveCollider = Hazard("RemoveCollider", "Untagged", boss, true, new Vector3(0, -18));
		boss.electricWireUnder = Hazard("electricWireUnder", "Shock", boss, true, new Vector3(0, -14));
		// The boss stands at local y 1.8, the same height as the shoot triggers.
		var bc = boss.bossController = Hazard("bosscat", "enemy", boss, true, new Vector3(0, 1.8f)).AddComponent<BossController>();
		bc.gameObject.AddComponent<SpriteRenderer>();
		bc.gameObject.AddComponent<Animator>();
		bc.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		bc.leftmaxPosition = -6;
		bc.rightMaxPosition = 6;
		// The death effect holds both the boss and the battle controller, and the boss holds the
		// effect's object.
		var fx = Add<FXControll>("bossDieFX", boss);
		fx.bossController = bc;
		fx.bossBattleController = boss;
		bc.bossDieFX = fx.gameObject;
		var heroine = boss.heroineCat = Hazard("HeroineCat", "HeroineCat", boss, true, new Vector3(0, 12));
		heroine.AddComponent<Animator>();
		var hc = boss.heroineCatController = heroine.AddComponent<HeroineCatController>();
		for (int i = 0; i < 5; i++)
		{
			// Heart balls are children of the boss room, not of the heroine; the heroine's
			// transform is their start marker.
			hc.childHeartBall[i] = Ball<HeroineHeartBall>("HeartBall", "HeartBall", boss);
			hc.childHeartBall[i].ballStartMarker = heroine.transform;
		}
		for (int i = 0; i < 4; i++)
		{
			// Trigger i sits at lane i and carries its index. Each servant cat starts hidden.
			var t = Hazard("ShootTrigger" + i, "Untagged", boss, true, new Vector3(lanes[i], 1.8f)).AddComponent<ShootTrigger>();
			t.myIndex = i;
			t.bossBattleController = boss;
			boss.serventCats[i] = Obj("serventCat", boss);
			boss.serventCats[i].AddComponent<serventCat>();
			boss.serventCats[i].SetActive(false);
		}
		// Comes last, after every boss field set above.
		Fill(boss);
	}
}
