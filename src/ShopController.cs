/*
 * Runs the shop screen's three tabs: cat selection and purchase, background selection, and in-app
 * and ad offers. ResetAllTabs shows the active tab and refreshes its content. SelectTab and
 * OnEnable both route through it. Cat ownership is read from PlayerPrefs keys "isBuyCat"+index
 * into buyCatList, which SelectCat and RefreshSkillIcon index, so RefreshCatImage must run before
 * a cat is selected. In the in-game variant, Awake skips the selection boxes and opens tab 2, and
 * RefreshShop does nothing there.
 */
using UnityEngine; 
using UnityEngine.UI; 
using System; 
 
public class ShopController : MonoBehaviour { 
	 /// <summary>
	 /// Indexed by activeTabIndex from 0 to 2. Each array needs tabCount entries.
	 /// </summary>
	 public GameObject[] Tabs = new GameObject[3]; 
	 public GameObject[] activeButtons = new GameObject[3]; 
	 public Image[] deActiveButtons = new Image[3]; 
 
	 private const int tabCount = 3; 
 
	 private int activeTabIndex = 0; 
 
	 private float buttonUp, buttonDown; 
	 /// <summary>
	 /// The x positions of the four columns in the selection grid. buttonUp and buttonDown give the
	 /// y of its two rows.
	 /// </summary>
	 private float[] buttonsList = new float[4]; 
	 public Transform catSelectBox, BGSelectBox; 
 
	 public Image catNamePlate, bgNamePlate; 
	 public Sprite[] catNameArray = new Sprite[10]; 
	 public Sprite[] BGNameArray = new Sprite[10]; 
 
	 private const int catCount = 10; 
 
		 // Cat 
	 public Text catFoodTextByCat; 
	 public Text catFoodTextByMap; 
	 public GameData gameData; 
	 public CatAnimatorSelector catAnimatorSelector; 
	 private DateTime lastAdViewTime; 
	 public Button adButton; 
	 public Image adButtonImage; 
	 public Sprite adButtonOn, adButtonOff; 
	 public bool ingameShop = false; 
 
	 // Inapp 
	 public Text[] inAppTexts = new Text[6]; 
	 public Text[] inappPriceText = new Text[6]; 
	 public Text freeCatFoodText; 
	 public Text noAdText, noAdPriceText; 
	 private const int inappCount = 6; 
	 public Scrollbar IconScrollbar; 
	 public Slider IconSlider; 
 
		 // CatBuy 
	 public Image[] buyCatButtonSprites = new Image[10]; 
	 /// <summary>
	 /// One entry per cat as reported by catAnimatorSelector. Entry 0 is always true.
	 /// </summary>
	 private bool[] buyCatList; 
	 public GameObject buyButton; 
	 public GameObject buyButtonDisable; 
	 public GameObject buyButtonGF; 
	 /// <summary>
	 /// The price in cat food per cat index. Cats 0 and 1 cost nothing, because SelectCat never
	 /// offers them for sale.
	 /// </summary>
	 private int[] catPrice = new int[10]; 
 
	 private int catSelectIndex; 
	 public GameObject catSelectButtonPage1, catSelectButtonPage2; 
	 public Text buyPriceText1, buyPriceText2; 
 
	 // Skill 
	 private bool[,] skillList = new bool[10, 5]; 
	 public GameObject[] skillIconList = new GameObject[5]; 
	 private string[] skillInfoText_KR = new string[5]; 
	 private string[] skillInfoText_EN = new string[5]; 
	 private string[] skillInfoText_JP = new string[5]; 
 
	 public TitleEventHandler titleEventHandler; 
 
	 public Transform[] shopItemLists = new Transform[7]; 
	 public ParticleSystem firework; 
 
	 public TitlePopupController titlePopupController; 
 
	 void Awake () { 
			// Only the title shop lays out the selection grid and loads cat ownership here. The
			// in-game shop jumps straight to the in-app tab.
			if (!ingameShop) { 
					buttonUp = -46.5F; 
					buttonDown = -74.5F; 
					buttonsList[0] = -49; 
					buttonsList[1] = -16; 
					buttonsList[2] = 17; 
					buttonsList[3] = 50; 
					ResetButtonPosition(); 
					RefreshCatImage(); 
			} else { 
					activeTabIndex = 2; 
			} 
			// Runs before the prices are filled in.
			ResetAllTabs(); 
			 
			SetInappText(); 
			buyButton.SetActive(false); 
			buyButtonDisable.SetActive(false); 
			catPrice[0] = 0; 
			catPrice[1] = 0; 
			catPrice[2] = 500; 
			catPrice[3] = 700; 
			catPrice[4] = 900; 
			catPrice[5] = 1500; 
			catPrice[6] = 2000; 
			catPrice[7] = 2300; 
			catPrice[8] = 2500; 
			catPrice[9] = 3000; 
 
			// Skill 
			for (int i = 0; i < catCount; i++) { 
					for (int j = 0; j < 5; j++) { 
							skillList[i, j] = false; 
					} 
			} 
			skillList[0, 0] = true; 
 
			skillList[1, 3] = true; 
 
			skillList[2, 1] = true; 
 
			skillList[3, 2] = true; 
 
			skillList[4, 0] = true; 
			skillList[4, 3] = true; 
 
			skillList[5, 0] = true; 
			skillList[5, 2] = true; 
 
			skillList[6, 1] = true; 
			skillList[6, 3] = true; 
 
			skillList[7, 2] = true; 
			skillList[7, 3] = true; 
 
			skillList[8, 2] = true; 
			skillList[8, 4] = true; 
 
			skillList[9, 0] = true; 
			skillList[9, 1] = true; 
			skillList[9, 2] = true; 
 
			SetSkillText(); 
	 } 
 
	 private void SetSkillText () { 
			skillInfoText_KR[0] = "빠르게 두번 터치하면 강력한 점프를 합니다."; 
			skillInfoText_KR[1] = "미끄러져 떨어지는 상태에서도 조작이 가능하며, 미끄러지는 속도를 줄입니다"; 
			skillInfoText_KR[2] = "장애물에 충돌하더라도 한번은 무사합니다."; 
			skillInfoText_KR[3] = "떨어지더라도 점프해서 올라옵니다."; 
			skillInfoText_KR[4] = "캣푸드 획득시 5배로 획득합니다.\n(게임오버시에도 쿨 타임이 초기화되지 않습니다.)"; 
			skillInfoText_EN[0] = "Touch twice quickly to make a powerful jump."; 
			skillInfoText_EN[1] = "Operation is possible even when slipping down, reducing slipping speed."; 
			skillInfoText_EN[2] = "Even if you hit an obstacle, it is safe once."; 
			skillInfoText_EN[3] = "Even if it falls, it jumps and comes up."; 
			skillInfoText_EN[4] = "You get 5 times when you get cat food.\n(Cooltime is not reset when game is over.)"; 
			skillInfoText_JP[0] = "高速回タッチすると、強力なジャンプをします。"; 
			skillInfoText_JP[1] = "滑り落ちる状態でも操作が可能であり、滑走速度を減らします。"; 
			skillInfoText_JP[2] = "障害物に衝突しても一度は無事です。"; 
			skillInfoText_JP[3] = "落ちてもジャンプして上がってきます。"; 
			skillInfoText_JP[4] = "キャットフード獲得時5倍獲得します。\n(ゲームオーバー時にもクールタイムが初期化されません)"; 
	 } 
 
	 /// <summary>
	 /// The free cat food offer shows 40 while AdController reports a first ad view, and 20
	 /// otherwise, in Korean, Japanese or English.
	 /// </summary>
	 private void SetReworedADText () { 
			switch (Application.systemLanguage) { 
					case SystemLanguage.Korean: 
									if (freeCatFoodText != null) { 
											if (AdController.instance.GetFirstAdView()) { 
													freeCatFoodText.text = "무료 캣푸드 40개"; 
											} else { 
													freeCatFoodText.text = "무료 캣푸드 20개"; 
											} 
									} 
									break; 
					case SystemLanguage.Japanese: 
									if (freeCatFoodText != null) { 
											if (AdController.instance.GetFirstAdView()) { 
													freeCatFoodText.text = "無料キャットフード40個"; 
											} else { 
													freeCatFoodText.text = "無料キャットフード20個";  
											} 
									} 
									break; 
					default: 
									if (freeCatFoodText != null) { 
											if (AdController.instance.GetFirstAdView()) { 
													freeCatFoodText.text = "40 free cat foods"; 
											} else { 
													freeCatFoodText.text = "20 free cat foods"; 
											} 
									} 
									break; 
			} 
	 } 
 
	 /// <summary>
	 /// Fills the six in-app labels and prices by system language. Korean uses won prices. Japanese
	 /// uses Japanese labels with the dollar prices. Every other language uses English and dollars.
	 /// </summary>
	 private void SetInappText () { 
			string[] _won = new string [inappCount]; 
			string[] _usd = new string [inappCount]; 
			string[] _jpy = new string [inappCount]; 
			string[] _KRprice = new string [inappCount]; 
			string[] _ENprice = new string [inappCount]; 
			_won[0] = "캣푸드\n200개"; 
			_won[1] = "캣푸드\n450개"; 
			_won[2] = "캣푸드\n800개"; 
			_won[3] = "캣푸드\n2400개"; 
			_won[4] = "캣푸드\n5000개"; 
			_won[5] = "캣푸드\n14000개"; 
			_jpy[0] = "キャットフード\n200個"; 
			_jpy[1] = "キャットフード\n450個"; 
			_jpy[2] = "キャットフード\n800個"; 
			_jpy[3] = "キャットフード\n2400個"; 
			_jpy[4] = "キャットフード\n5000個"; 
			_jpy[5] = "キャットフード\n14000個"; 
 
			_usd[0] = "200\ncat foods"; 
			_usd[1] = "450\ncat foods"; 
			_usd[2] = "800\ncat foods"; 
			_usd[3] = "2400\ncat foods"; 
			_usd[4] = "5000\ncat foods"; 
			_usd[5] = "14000\ncat foods"; 
 
			string _noADprice_KR = "₩4,000"; 
			_KRprice[0] = "₩1,000"; 
			_KRprice[1] = "₩2,000"; 
			_KRprice[2] = "₩3,000"; 
			_KRprice[3] = "₩5,000"; 
			_KRprice[4] = "₩8,000"; 
			_KRprice[5] = "₩10,000"; 
 
			string _noADprice_EN = "$3.99"; 
			_ENprice[0] = "$0.99"; 
			_ENprice[1] = "$1.99"; 
			_ENprice[2] = "$2.99"; 
			_ENprice[3] = "$4.99"; 
			_ENprice[4] = "$7.99"; 
			_ENprice[5] = "$9.99"; 
 
			string[] inAppStr = null, inAppPrice = null;  
			switch (Application.systemLanguage) { 
					case SystemLanguage.Korean: 
							inAppStr = _won; 
							inAppPrice = _KRprice; 
							// The free cat food text set here is overwritten by SetReworedADText
							// when RefreshShop runs.
							if (freeCatFoodText != null) { 
									freeCatFoodText.text = "무료 캣푸드 20개"; 
							} 
							if (noAdText != null) { 
									noAdText.text = "광고 제거"; 
									noAdPriceText.text = _noADprice_KR; 
							} 
							break; 
					case SystemLanguage.Japanese: 
							inAppStr = _jpy; 
							inAppPrice = _ENprice; 
							if (freeCatFoodText != null) { 
									freeCatFoodText.text = "無料キャットフード20個"; 
							} 
							if (noAdText != null) { 
									noAdText.text = "広告を削除"; 
									noAdPriceText.text = _noADprice_EN; 
							} 
							break; 
					default: 
							inAppStr = _usd; 
							inAppPrice = _ENprice; 
							if (freeCatFoodText != null) { 
									freeCatFoodText.text = "20 free cat foods"; 
							} 
							if (noAdText != null) { 
									noAdText.text = "NoAD"; 
									noAdPriceText.text = _noADprice_EN; 
							} 
							break; 
			} 
			// inAppTexts and inappPriceText each need at least six entries.
			for (int i = 0; i < inAppStr.Length; i++) { 
					inAppTexts[i].text = inAppStr[i]; 
					inappPriceText[i].text = inAppPrice[i]; 
			} 
	 } 
 
	 /// <summary>
	 /// Re-enabling keeps the last active tab in the title shop. The in-game shop always returns to
	 /// the in-app tab.
	 /// </summary>
	 void OnEnable () { 
			if (ingameShop) { 
					SelectTab(2); 
			} else { 
					ResetAllTabs(); 
			} 
	 } 
 
	 /// <summary>
	 /// Exactly one tab and its highlighted button are shown. The dimmed image is enabled on the
	 /// other tabs.
	 /// </summary>
	 private void ResetAllTabs () { 
			for (int i = 0; i < tabCount; i++) { 
					Tabs[i].SetActive(i == activeTabIndex); 
					activeButtons[i].SetActive(i == activeTabIndex); 
					deActiveButtons[i].enabled = (i != activeTabIndex); 
			} 
			SetInappText(); 
			switch (activeTabIndex) { 
					case 0: 
									// The cat tab re-reads the selected cat, the food count and
									// ownership, then selects the cat again so the buy buttons and
									// skill icons match. ResetPage then shows the grid page that
									// holds it.
									catSelectIndex = catAnimatorSelector.GetSelectedCatIndex(); 
									RefreshCatFood(); 
									RefreshCatImage(); 
									SelectCat(catSelectIndex); 
									ResetPage(); 
									break; 
					case 1: 
									RefreshCatFood(); 
									break; 
					case 2: 
									// The ad and shop layout refresh only applies to the title
									// shop, but both shops reset the icon scroll.
									if (!ingameShop) { 
											RefreshShop(); 
									} 
									ResetIconScrollbar(); 
									break; 
					default: 
									break; 
			} 
	 } 
 
	 public void SelectTab (int index) { 
			activeTabIndex = index; 
			ResetAllTabs(); 
	 } 
	  
	 /// <summary>
	 /// Places the cat and background selection boxes and name plates on the current choices from
	 /// catAnimatorSelector.
	 /// </summary>
	 private void ResetButtonPosition () { 
			int index = 0; 
 
			index = catAnimatorSelector.GetSelectedCatIndex(); 
			ResetSelectBox(index, catSelectBox); 
			ResetSelectName(index, ref catNameArray, catNamePlate); 
 
			index = catAnimatorSelector.GetSelectedBGIndex(); 
			ResetSelectBox(index, BGSelectBox); 
			ResetSelectName(index, ref BGNameArray, bgNamePlate); 
	 } 
 
		/// <summary>
		/// The grid holds eight cells per page: indices 0 to 3 go on the upper row, 4 to 7 on the
		/// lower, and 8 and up wrap onto the second page. For example, index 9 becomes 1 and lands
		/// at (-16, -46.5).
		/// </summary>
		private void ResetSelectBox (int index, Transform SelectBox) { 
					if (index >= 8) { index = index % 8; } 
					// Shows catSelectBox again, which RefreshSelectCatBox hides while the other
					// page is visible.
					if (!catSelectBox.gameObject.activeSelf) { catSelectBox.gameObject.SetActive(true); } 
					Vector3 Temp; 
					if (index < 4) { 
							Temp = new Vector3(buttonsList[index], buttonUp); 
					} else{ 
							Temp = new Vector3(buttonsList[index - 4], buttonDown); 
					} 
					SelectBox.localPosition = Temp; 
		} 
 
		/// <summary>
		/// The plate takes the sprite's texture width and a fixed height of 7. A null entry hides
		/// the plate.
		/// </summary>
		private void ResetSelectName (int index, ref Sprite[] nameArray, Image namePlate) { 
				if (nameArray[index] != null) { 
						namePlate.sprite = nameArray[index]; 
						namePlate.rectTransform.sizeDelta = new Vector2(nameArray[index].texture.width, 7); 
						namePlate.gameObject.SetActive(true); 
				} else { 
						namePlate.gameObject.SetActive(false); 
				} 
		} 
 
	 /// <summary>
	 /// Moves the highlight, tells catAnimatorSelector whether the cat is owned, and picks which
	 /// buy button to show.
	 /// </summary>
	 public void SelectCat (int index) { 
			ResetSelectBox(index, catSelectBox); 
			ResetSelectName(index, ref catNameArray, catNamePlate); 
			catSelectIndex = index; 
			catAnimatorSelector.SelectCat(index, buyCatList[index]); 
			buyButtonGF.SetActive(false); 
			// Cat 0 is never sold. For cat 1, when it is not owned, only the boss-mode button
			// appears, whose press explains how to get that cat.
			if (index == 0){ 
					buyButton.SetActive(false); 
					buyButtonDisable.SetActive(false); 
			} else if (index == 1) { 
					buyButton.SetActive(false); 
					buyButtonDisable.SetActive(false); 
					if (!buyCatList[index]) { 
							buyButtonGF.SetActive(true); 
					} 
			} else { 
					if (!buyCatList[index]) { 
							// For example, cat 3 costs 700. With 650 food, the disabled button
							// shows 700, and with 700 or more, the active buy button shows 700.
							if (gameData.CatFood() >= catPrice[index]) { 
									buyPriceText1.text = catPrice[index].ToString(); 
									buyButton.SetActive(true); 
									buyButtonDisable.SetActive(false); 
							} else { 
									buyPriceText2.text = catPrice[index].ToString(); 
									buyButton.SetActive(false); 
									buyButtonDisable.SetActive(true); 
							} 
					} else { 
							buyButton.SetActive(false); 
							buyButtonDisable.SetActive(false); 
					} 
			} 
			RefreshSkillIcon(); 
	 } 
 
	 public void SelectBG (int index) { 
			ResetSelectBox(index, BGSelectBox); 
			ResetSelectName(index, ref BGNameArray, bgNamePlate); 
	 } 
 
	 private void RefreshCatFood () { 
			int temp = gameData.CatFood(); 
			catFoodTextByCat.text = temp.ToString(); 
			catFoodTextByMap.text = temp.ToString(); 
	 } 
 
	 public void ShowAdAfter () { 
			// Stores the local time as a string in the invariant culture; RefreshShop reparses it
			// to enforce the 20 minute wait, whatever the device's language.
			PlayerPrefs.SetString("lastAdViewDate2", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
			adButton.interactable = false; 
			adButtonImage.sprite = adButtonOff; 
	 } 
 
	 /// <summary>
	 /// The ad button is enabled if no view time is stored or if more than 20 minutes have passed
	 /// since the stored time.
	 /// </summary>
	 public void RefreshShop () { 
			if (!ingameShop) { 
					string adTemp = PlayerPrefs.GetString("lastAdViewDate2", string.Empty); 
					if (adTemp == string.Empty) { 
						adButton.interactable = true; 
						adButtonImage.sprite = adButtonOn; 
					} else { 
						// Read in the invariant culture, as ShowAdAfter wrote the value.
						lastAdViewTime = Convert.ToDateTime(adTemp, System.Globalization.CultureInfo.InvariantCulture); 
						if ((System.DateTime.Now - lastAdViewTime).TotalMinutes > 20) { 
							adButton.interactable = true; 
							adButtonImage.sprite = adButtonOn; 
						} else { 
							adButton.interactable = false; 
							adButtonImage.sprite = adButtonOff; 
						} 
					} 
 
					SetReworedADText(); 
					// Shop items are stacked from (-75.75, -42) in steps of 40 downward. Item 0 is
					// hidden when the adView pref is 0 and takes no slot, so item 1 moves up to
					// -42.
					Vector2 initPosition = new Vector2(-75.75F, -42); 
					for (int i = 0; i < shopItemLists.Length; i++) { 
							if (i == 0) { 
									// The adView pref defaults to 1, so item 0 shows until it is
									// set to another value.
									bool adtemp = PlayerPrefs.GetInt("adView", 1) == 1; 
									shopItemLists[i].gameObject.SetActive(adtemp); 
									if (!adtemp) { continue; } 
							} 
							shopItemLists[i].localPosition = initPosition; 
							initPosition.y -= 40F; 
					} 
			} 
	 } 
 
	 /// <summary>
	 /// ScrollSynchro1 copies the slider into the scrollbar, and ScrollSynchro2 does the reverse.
	 /// Each writes only when the values differ.
	 /// </summary>
	 public void ScrollSynchro1 () { 
			if (IconScrollbar.value != IconSlider.value) { 
					IconScrollbar.value = IconSlider.value; 
			} 
	 } 
 
	 public void ScrollSynchro2 () { 
			if (IconScrollbar.value != IconSlider.value) { 
					IconSlider.value = IconScrollbar.value; 
			} 
	 } 
 
	 public void ResetIconScrollbar () { 
			IconSlider.value = 1; 
			IconScrollbar.value = 1; 
	 } 
 
	 /// <summary>
	 /// Rebuilds buyCatList from PlayerPrefs, then shows each owned cat's face or the shared
	 /// not-owned face. buyCatButtonSprites needs at least as many entries as there are cats.
	 /// </summary>
	 private void RefreshCatImage () { 
			ResetBuyFlag(out buyCatList); 
			for (int i = 0; i < buyCatList.Length; i++) { 
					if (buyCatList[i]) { 
							buyCatButtonSprites[i].sprite = catAnimatorSelector.GetCatFaceSprite(i); 
					} else { 
							buyCatButtonSprites[i].sprite = catAnimatorSelector.GetNoBuyCatFace(); 
					} 
			} 
	 } 
 
	 private void ResetBuyFlag (out bool[] buyArray) { 
			buyArray = new bool[catAnimatorSelector.GetCatCount()]; 
			for (int i = 0; i < buyArray.Length; i++) { 
					// Any non-zero stored value counts as owned. Cat 0 is forced to owned after
					// the loop.
					buyArray[i] = (PlayerPrefs.GetInt("isBuyCat" + i.ToString(), 0) != 0); 
			} 
			buyArray[0] = true; 
	 } 
 
	 public void BuyCat () { 
			// Ownership is checked again in PlayerPrefs and the price is re-checked here, rather
			// than trusting the current button state.
			if (PlayerPrefs.GetInt("isBuyCat" + catSelectIndex.ToString(), 0) == 0) { 
					if (gameData.CatFood() >= catPrice[catSelectIndex]) { 
							gameData.AddCatFood(catPrice[catSelectIndex] * -1); 
							PlayerPrefs.SetInt("isBuyCat" + catSelectIndex.ToString(), 1); 
							SoundController.instance.PlayTitleFoodEatSE(); 
							firework.Play(); 
							// The first purchase that finds infinityActive unset turns it on, sets
							// playNewButton, and has the title screen rearrange itself.
							if (PlayerPrefs.GetInt("infinityActive", 0) == 0) { 
									PlayerPrefs.SetInt("infinityActive", 1); 
									PlayerPrefs.SetInt("playNewButton", 1); 
									titleEventHandler.ResetTitlePosition(); 
									titleEventHandler.ResetIconSet(); 
							} 
							// Ownership is reloaded before SelectCat so the just-bought cat shows
							// as owned, which hides the buy buttons.
							RefreshCatImage(); 
							RefreshCatFood(); 
							SelectCat(catSelectIndex); 
					} 
			} 
	 } 
 
	 /// <summary>
	 /// Cats 0 to 7 are on page 1, and cats from 8 on are on page 2.
	 /// </summary>
	 private void ResetPage () { 
			if (catSelectIndex < 8) { 
					catSelectButtonPage1.SetActive(true); 
					catSelectButtonPage2.SetActive(false); 
			} else { 
					catSelectButtonPage1.SetActive(false); 
					catSelectButtonPage2.SetActive(true); 
			} 
	 } 
 
	 /// <summary>
	 /// Flips both pages, which assumes exactly one is active, then shows the highlight only if the
	 /// selected cat is on the page now visible.
	 /// </summary>
	 public void NextPage () { 
			catSelectButtonPage1.SetActive(!catSelectButtonPage1.activeSelf); 
			catSelectButtonPage2.SetActive(!catSelectButtonPage2.activeSelf); 
			RefreshSelectCatBox(); 
	 } 
 
	 private void RefreshSelectCatBox () { 
			if (catSelectIndex < 8) { 
					if (catSelectButtonPage1.activeSelf) { 
							ResetSelectBox(catSelectIndex, catSelectBox); 
					} else { 
							catSelectBox.gameObject.SetActive(false); 
					} 
			} else { 
					if (catSelectButtonPage2.activeSelf) { 
							ResetSelectBox(catSelectIndex, catSelectBox); 
					} else { 
							catSelectBox.gameObject.SetActive(false); 
					} 
			} 
	 } 
 
	 /// <summary>
	 /// With one or two skills, icons go in a row starting at (61, 12), each 26 to the left. With
	 /// three, the first goes above at (61, 39), the second at (61, 12) and the third at (35, 12).
	 /// For example, cat 9 puts skill 0 on top and skills 1 and 2 on the bottom row.
	 /// </summary>
	 private void RefreshSkillIcon () { 
			Vector2 temp = new Vector2(61, 12); 
			int tempCount = 0; 
			for (int i = 0; i < 5; i++) { 
					skillIconList[i].SetActive(skillList[catSelectIndex, i]); 
					if (skillList[catSelectIndex, i]) { 
							skillIconList[i].transform.localPosition = temp; 
							temp.x -= 26F; 
							tempCount++; 
					} 
			} 
			if (tempCount > 2) {	 
					tempCount = 0; 
					temp = new Vector2(61, 12); 
					temp.y += 27F; 
					for (int i = 0; i < 5; i++) { 
							if (skillList[catSelectIndex, i]) { 
									skillIconList[i].transform.localPosition = temp; 
									if (tempCount == 0) { 
											temp.y -= 27F; 
									} else { 
											temp.x -= 26F; 
									} 
									tempCount++; 
							} 
					} 
			} 
	 } 
 
	 /// <summary>
	 /// skillIndex must be 0 to 4. Korean and Japanese get their own text, and every other language
	 /// gets English.
	 /// </summary>
	 public void ShowSkillInfo (int skillIndex) { 
			string[] skillInfoList = null; 
			switch (Application.systemLanguage) { 
					case SystemLanguage.Korean: 
							skillInfoList = skillInfoText_KR; 
							break; 
					case SystemLanguage.Japanese: 
							skillInfoList = skillInfoText_JP; 
							break; 
					default: 
							skillInfoList = skillInfoText_EN; 
							break; 
			} 
			titlePopupController.ShowMessage(skillInfoList[skillIndex]); 
	 } 
 
	 /// <summary>
	 /// Flips infinityActive between 0 and 1 and re-lays out the title screen to match.
	 /// </summary>
	 public void ResetTitle () { 
			if (PlayerPrefs.GetInt("infinityActive", 0) == 0) { 
					PlayerPrefs.SetInt("infinityActive", 1); 
			} else { 
					PlayerPrefs.SetInt("infinityActive", 0); 
			} 
			titleEventHandler.ResetTitlePosition(); 
			titleEventHandler.ResetIconSet(); 
	 } 
 
	 /// <summary>
	 /// Explains in the system language how the boss-mode cat is obtained.
	 /// </summary>
	 public void TouchBossGFButton () { 
			string message = string.Empty; 
			switch (Application.systemLanguage) { 
					case SystemLanguage.Korean: 
							message = "보스모드 클리어시 획득"; 
							break; 
					case SystemLanguage.Japanese: 
							message = "ボスモードクリア時に獲得"; 
							break; 
					default: 
							message = "Obtained boss mode clear"; 
							break; 
			} 
			titlePopupController.ShowMessage(message); 
	 } 
} 
