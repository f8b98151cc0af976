/*
 * Registers the three scene builders with the engine host, starts a GameServer whose addresses the
 * title's purchase check, coupon and version check use, and loads Title. It also supplies the
 * object-making helpers that every builder shares. Obj, Add and Txt make named objects under a
 * GameObject, a Component or no parent. Fill walks a component's public fields by reflection and
 * gives each null engine-typed field or array slot a blank named after it, which Blank makes as a
 * bare engine object, a child object or a component on one. BuildTitle wires the title's
 * controllers, persistent prefab, shop, purchase buttons, popups and animations.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds each scene's objects from the game's classes, named as the code finds them.
/// Art and UI fields the code leaves to the editor get blank placeholders named after the field.
/// </summary>
public static partial class Scenes
{
	/// <summary>The stand-in web server and store page the code's server settings point at.</summary>
	public static GameServer Server;

	/// <summary>
	/// Maps each scene name to its builder, so SceneManager.LoadScene with that name runs the
	/// builder.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("Title", BuildTitle);
		Host.RegisterScene("Intro", BuildIntro);
		Host.RegisterScene("DefaultGame", BuildGame);
	}

	/// <summary>A fresh engine and server, then the Title scene's first frame.</summary>
	public static void Start()
	{
		Host.Reset();
		Register();
		// Stops any server left from an earlier Start before a new one is made; on the first call
		// Server is null and Stop does nothing.
		Stop();
		Server = new GameServer();
		Server.Start();
		SceneManager.LoadScene("Title");
		// One step runs the Title scene's first frame before Start returns.
		Host.Step();
	}

	public static void Stop() => Server?.Stop();

	// A new object under parent (local position pos).
	static GameObject Obj(string name, object parent = null, Vector3 pos = default)
	{
		var g = new GameObject(name);
		// A GameObject or Component parent gives its transform, and anything else gives no parent.
		// Passing false keeps local values, and the local position is then set directly.
		g.transform.SetParent(parent is GameObject p ? p.transform : (parent as Component)?.transform, false);
		g.transform.localPosition = pos;
		return g;
	}

	static T Add<T>(string name, object parent = null, Vector3 pos = default) where T : Component => Obj(name, parent, pos).AddComponent<T>();

	static Text Txt(string name, object parent) => Add<Text>(name, parent);

	// Fills the component's unset engine-typed public fields (and array slots) with blank placeholders.
	static T Fill<T>(T c, params string[] skip) where T : Component
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// An array field is judged by its element type.
			var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Skips names in skip, types outside the GameObject assembly, types that are not
			// engine objects, every MonoBehaviour (those are wired by hand), and types without a
			// parameterless constructor other than GameObject.
			if (skip.Contains(f.Name) || t.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t)
				|| typeof(MonoBehaviour).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null && t != typeof(GameObject)) continue;
			// Only null slots of an existing array are filled, each named after the field plus its
			// index, so slot 2 of icons becomes icons2. A null array field stays null, because the
			// else branch excludes arrays.
			if (f.GetValue(c) is Array a)
			{
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null) a.SetValue(Blank(t, f.Name + i, c), i);
			}
			else if (!f.FieldType.IsArray && f.GetValue(c) as UnityEngine.Object == null) f.SetValue(c, Blank(t, f.Name, c));
		}
		return c;
	}

	static object Blank(Type t, string name, Component owner)
	{
		// Types that are not objects in the scene are created bare and named; if the result is not
		// an engine object, null is returned.
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
			return Activator.CreateInstance(t) is UnityEngine.Object o ? Named(o, name) : null;
		// Everything else needs an object: a child of the owner named after the field, handed back
		// as itself, its transform or a new component of type t.
		var g = Obj(name, owner);
		return t == typeof(GameObject) ? g : typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
	}

	static UnityEngine.Object Named(UnityEngine.Object o, string name) { o.name = name; return o; }

	static void BuildTitle()
	{
		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";

		var sound = Add<SoundController>("SoundController");
		sound.mainMusic = Add<AudioSource>("MainMusic", sound);
		sound.seAudio = Add<AudioSource>("SEAudio", sound);
		Fill(sound);

		var cat = Obj("SelectedCat");
		var selector = Add<CatAnimatorSelector>("CatAnimatorSelector");
		selector.selectedCatSR = cat.AddComponent<SpriteRenderer>();
		selector.selectedCatAni = cat.AddComponent<Animator>();
		selector.centerPosition = new Vector3(0, -2);
		Fill(selector);

		// The persistent object the first visit instantiates.
		var undead = Host.NewPrefab("UnDeadCode");
		undead.AddComponent<UnDeadCode>();
		var ad = Fill(undead.AddComponent<AdController>());
		ad.adToGameData = undead.AddComponent<ADToGameData>();
		ad.adToGameData.gameData = undead.AddComponent<GameData>();
		Fill(undead.AddComponent<SocialServices>());

		// PromotionCode and IAPCheck require the handler and the popup controller on their object.
		var handler = Obj("TitleEventHandler");
		var teh = handler.AddComponent<TitleEventHandler>();
		var popups = handler.AddComponent<TitlePopupController>();
		var coupon = handler.AddComponent<PromotionCode>();
		var iapCheck = handler.AddComponent<IAPCheck>();
		// The purchase check posts to the server's base address.
		iapCheck.severIP = Server.Url;
		var iapFail = handler.AddComponent<IAPFailCheck>();
		iapFail.titleEventHandler = teh;
		// The chained assignment gives the fail check and the coupon the same popup controller.
		iapFail.titlePopupController = coupon.titlePopupController = popups;
		coupon.serverUrl = Server.PromotionCodeUrl;
		teh.undeadCodePrefab = undead;
		teh.importLogo = true;
		teh.catAnimatorSelector = selector;
		teh.selectedCatSR = selector.selectedCatSR;
		teh.selectedCatAni = selector.selectedCatAni;
		teh.titlePopupController = popups;
		teh.titleMusic = sound.mainMusic;
		var after = cat.AddComponent<TitleCatAfter>();
		after.titleEventHandler = teh;
		after.mySR = selector.selectedCatSR;

		// Popups: direct children of the popup canvas, closed by the handler's Start.
		popups.popupMask = Obj("popupMask");
		popups.popupMask.SetActive(false);
		var canvas = Obj("PopupCanvas");
		popups.popupCanvas = canvas.transform;
		popups.messageTextBox = Txt("messageText", Obj("message", canvas));
		var toast = Obj("myToast", canvas);
		popups.myToastMessage = Txt("myToastMessage", toast);
		teh.toast = toast;
		popups.restoreMessage = Txt("restoreMessage", Obj("RestoreMessage", canvas));

		var shop = Obj("Shop", canvas).AddComponent<ShopController>();
		// One GameData on the shop object, shared by the coupon and the shop, separate from the
		// one on the prefab.
		coupon.gameData = shop.gameData = shop.gameObject.AddComponent<GameData>();
		shop.catAnimatorSelector = selector;
		shop.titleEventHandler = teh;
		shop.titlePopupController = popups;
		// Tab order matters: slot 0 holds the cat texts and buy buttons, 1 the map text, and 2 the
		// shopping items.
		var tabs = new[] { "CatTab", "BGTab", "ItemTab" }.Select(n => Obj(n, shop)).ToArray();
		shop.Tabs = tabs;
		shop.catFoodTextByCat = Txt("catFoodTextByCat", tabs[0]);
		shop.catFoodTextByMap = Txt("catFoodTextByMap", tabs[1]);
		shop.buyButton = Obj("buyButton", tabs[0]);
		shop.buyPriceText1 = Txt("buyPriceText1", shop.buyButton);
		shop.buyButtonDisable = Obj("buyButtonDisable", tabs[0]);
		shop.buyPriceText2 = Txt("buyPriceText2", shop.buyButtonDisable);
		shop.buyButtonGF = Obj("buyButtonGF", tabs[0]);
		var tab = Obj("ShoppingTab", tabs[2]);
		tab.AddComponent<ShoppingTabController>().titleEventHandler = teh;
		shop.adButton = tab.AddComponent<Button>();
		shop.adButtonImage = tab.AddComponent<Image>();
		shop.freeCatFoodText = Txt("freeCatFoodText", tab);
		// Item 0 removes ads, 1-6 are cat food; each has the codeless purchase button of its product.
		int[] foods = { 200, 450, 800, 2400, 5000, 14000 };
		// Item i is noad for i = 0 and otherwise catfood plus foods[i - 1], so i = 3 gives
		// catfood800.
		for (int i = 0; i < 7; i++)
		{
			var item = Obj(i == 0 ? "noad" : "catfood" + foods[i - 1], tabs[2]);
			shop.shopItemLists[i] = item.transform;
			var buy = item.AddComponent<IAPButton>();
			buy.productId = item.name;
			buy.onPurchaseFailed.AddListener(iapFail.OnPurchaseFailed);
			// Copied inside the loop because the lambda runs later, and capturing the for variable
			// i would see its final value of 7.
			int n = i == 0 ? 0 : foods[i - 1];
			buy.onPurchaseComplete.AddListener(p =>
			{
				if (n == 0) teh.CallNoAD(true); else teh.CallBuyCatfood(n);
				// After the item is credited, the purchase check runs its follow-up.
				iapCheck.PurchaseAfterAction();
			});
			// The no-ad item has its own texts; cat food item i fills the text slots at i - 1.
			if (i == 0) { shop.noAdText = Txt("noAdText", item); shop.noAdPriceText = Txt("noAdPriceText", item); }
			else { shop.inAppTexts[i - 1] = Txt("inAppText" + (i - 1), item); shop.inappPriceText[i - 1] = Txt("inappPriceText" + (i - 1), item); }
		}
		// Fill runs after all shop items are placed.
		Fill(shop);

		var config = Obj("Config", canvas).AddComponent<ConfigController>();
		config.restoreButton_KR = Obj("restoreButton_KR", config);
		config.restoreButton_EN = Obj("restoreButton_EN", config);
		Fill(config);

		// The background animator sends its events (SetPhase, BGAnimatonEnd, AllAnimationEnd) here.
		var anim = Add<TitleAnimatorController>("TitleAnimator");
		teh.bgAnimator = anim.gameObject.AddComponent<Animator>();
		teh.titleAnimatorController = anim;
		anim.titleEventHandler = teh;
		for (int i = 0; i < 5; i++)
		{
			// Five icons at x -4, -2, 0, 2 and 4, at y 6.
			anim.bubbleIcons[i] = Add<BubbleIcon>("BubbleIcon" + i, anim, new Vector3(i * 2 - 4, 6));
			anim.bubbleIcons[i].balloonAction = true;
		}

		// The title's buttons start at scale 0; the button animation (or a return visit) grows them.
		var buttons = Obj("UIButtons");
		teh.uiButtonParent = buttons.transform;
		teh.buttonAnimator = buttons.AddComponent<Animator>();
		foreach (var n in new[] { "play_button", "replay_button", "shop_button", "config_button", "rank_button", "SkipButton" })
			Obj(n, buttons).transform.localScale = Vector3.zero;
		teh.playButton = buttons.transform.Find("play_button").gameObject.AddComponent<Image>();
		teh.skipButton = buttons.transform.Find("SkipButton").gameObject;

		var mask = Add<TitleStartMask>("StartMask");
		mask.titleEventHandler = teh;
		teh.startMask = mask.gameObject.AddComponent<Animator>();
		// The start mask's animator starts disabled.
		teh.startMask.enabled = false;
		Fill(mask);
		// undeadCode is kept out of Fill, so it stays unset.
		Fill(teh, "undeadCode");

		var clouds = Add<CloudMove>("CloudMove");
		var clouds2 = Add<CloudMove2>("CloudMove2", null, new Vector3(0, 3));
		// CloudMove2 is held as a CloudMove, so both get the same speed, start at x 10, end at x
		// -10 and three clouds.
		foreach (var c in new CloudMove[] { clouds, clouds2 })
		{
			c.moveSpeed = 1;
			c.startPoint = Obj("startPoint", c, new Vector3(10, 0)).transform;
			c.endPoint = Obj("endPoint", c, new Vector3(-10, 0)).transform;
			c.cloudParent = Obj("clouds", c).transform;
			for (int i = 0; i < 3; i++) Obj("cloud" + i, c.cloudParent);
		}
		Add<Animator>("Eyeblank").gameObject.AddComponent<Eyeblank>();
		Add<ParticleSystem>("Particle").gameObject.AddComponent<ParticaleAnimator>();
		var test = Add<TestOptionController>("TestOption");
		// Only slot 0 of the option list gets a text.
		test.optionListText[0] = Txt("optionListText", test);
		var version = Add<CheckMakertVersion>("CheckMakertVersion");
		// The version check reads the server's store page address, and its update button starts
		// hidden.
		version.url = Server.StorePageUrl;
		version.updateButton = Obj("updateButton", version);
		version.updateButton.SetActive(false);
	}

	/// <summary>
	/// The Intro scene holds only its end handler.
	/// </summary>
	static void BuildIntro() => Obj("Intro").AddComponent<IntroEnd>();
}
