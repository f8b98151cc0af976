/*
 * Drives the title scene. Start switches on the persistent canvas and masks, scales the UI and
 * looks for the persistent "UnDeadCode" object. If it is missing, this is the first visit, so the
 * object is created and social services start; otherwise SecondVisit skips the intro animation and
 * shows the buttons at once. Starting a game runs GameStart, then TitleStartMask.OnMaskClose, then
 * NextEventCheck. That check either loads DefaultGame directly, plays the cat jump (whose end
 * calls RealGameStart through TitleCatAfter), or sends the player to the Intro scene. The
 * "infinityActive" preference switches the play sprite, the white cat and the replay button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class TitleEventHandler : MonoBehaviour
{
    public TitleAnimatorController titleAnimatorController;
    public GameObject undeadCodePrefab;
    public GameObject undeadCode;
    public GameObject LogoObject;
    public Transform TitleObject;
    public Animator bgAnimator;
    public Animator buttonAnimator;
    public Transform uiButtonParent;
    public bool importLogo;
    public GameObject latterbox;
    public SpriteRenderer Title;
    public GameObject skipButton;
    public bool firstVisit;

    public AudioSource titleMusic;

    public CatAnimatorSelector catAnimatorSelector;
    public SpriteRenderer selectedCatSR;
    public Animator selectedCatAni;
    public Animator startMask;

    public GameObject whiteCat;
    
    private bool exitTrigger;
    private Coroutine exitTriggerCorutine;
    /// <summary>
    /// Set through SetPhase and read by SkipTitle. Phases 0 and 1 ignore a skip.
    /// </summary>
    private short titlePhase;
	private int gameType;			// 0: normal, 1: infinity
	public GameObject playNewButton;
	/// <summary>
	/// Every entry receives the same scaleFactor in UiScaleResize, so each slot must be assigned.
	/// </summary>
	public CanvasScaler[] canvasScalerArray = new CanvasScaler[3];
	public GameObject[] uiButtons = new GameObject[5];
	public GameObject[] uiButtonMarkers = new GameObject[5];
	public Image playButton;
	public Sprite playSprite;
	public Sprite playEXSprite;
	public ADToGameData adToGameData;
	public TitlePopupController titlePopupController;

	public GameObject toast;

	public GameObject ingameCanvas;			//dontDestroy
	public GameObject maskTop;				//dontDestroy
	public GameObject maskBottom;				//dontDestroy
	
	private void Start()
	{
		// Switched on at the start of every title visit.
		ingameCanvas.SetActive(true);
		maskTop.SetActive(true);
		maskBottom.SetActive(true);

		UiScaleResize();
		
		// Looked up by exact name. The name is set just below, so later visits find the object.
		undeadCode = GameObject.Find("UnDeadCode");
		if (undeadCode == null)
		{
			//첫 방문
			undeadCode = Instantiate(undeadCodePrefab, null);
			undeadCode.name = "UnDeadCode";
			// Runs only on the first visit: the social services login starts and the cool time is
			// reset to 300.
			SocialServices.instance.SocialServicesStart();
			UnDeadCode.instance.ResetCatfoodX5CoolTime();
		}
		else
		{
			SecondVisit();
		}

		// Runs after UnDeadCode exists, because instantiating the prefab runs its Awake, which
		// sets the instance.
		UnDeadCode.instance.ResizeCamera();
		ResetTitlePosition();

		// Shown when the preference is 1. RealGameStart clears it when an infinity game starts.
		playNewButton.SetActive(PlayerPrefs.GetInt("playNewButton", 0) == 1);
		// Replaces any inspector value with AdController's object, so AdController.instance must
		// already exist.
		adToGameData = AdController.instance.adToGameData;

		if (importLogo)
		{
			// The title animation starts after 2 s only when importLogo is set. SecondVisit clears
			// it earlier in Start, so return visits never wait.
			Invoke("StartTitleAnimation", 2.0f);
		}

		adToGameData.ManualStart();
		adToGameData.SetTitlePopupController(titlePopupController);
		catAnimatorSelector.RefreshSelectedCat();
		titlePopupController.CloseAllPopup();
	}

	public void ResetTitlePosition()
	{
		if (PlayerPrefs.GetInt("infinityActive", 0) == 1)
		{
			whiteCat.SetActive(true);
			playButton.sprite = playEXSprite;
		}
		else
		{
			whiteCat.SetActive(false);
			playButton.sprite = playSprite;
		}
	}

	/// <summary>
	/// Turns the button animator off so the scales set here stay. replay_button gets scale 0 unless
	/// infinity is active, and every other button except SkipButton gets scale 6.
	/// </summary>
	public void ResetIconSet()
	{
		buttonAnimator.enabled = false;
		var exActive = PlayerPrefs.GetInt("infinityActive", 0) == 1;
		for (var i = 0; i < uiButtonParent.childCount; i++)
		{
			if(uiButtonParent.GetChild(i).name != "SkipButton")
			{
				if (uiButtonParent.GetChild(i).name == "replay_button")
				{
					if (exActive)
					{
						uiButtonParent.GetChild(i).localScale = new Vector3(6, 6, 6);
					}
					else
					{
						uiButtonParent.GetChild(i).localScale = new Vector3(0, 0, 0);
					}
				}
				else
				{
					uiButtonParent.GetChild(i).localScale = new Vector3(6, 6, 6);
				}
			}
		}

		titleAnimatorController.AllActiveBubbleIconDeily();
    }

	/// <summary>
	/// Shows the title in its finished state without animation. Unlike ResetIconSet, a
	/// replay_button without infinity keeps its current scale instead of being set to 0.
	/// </summary>
	private void SecondVisit()
	{
		importLogo = false;
		bgAnimator.enabled = false;
		TitleObject.position = Vector3.zero;
		LogoObject.SetActive(false);
		buttonAnimator.enabled = false;

		var exActive = PlayerPrefs.GetInt("infinityActive", 0) == 1;
		for (var i = 0; i < uiButtonParent.childCount; i++)
		{
			if (uiButtonParent.GetChild(i).name != "SkipButton")
			{
				if (exActive || uiButtonParent.GetChild(i).name != "replay_button")
				{
					uiButtonParent.GetChild(i).localScale = new Vector3(6, 6, 6);
				}
			}
		}

		// Fully opaque, since the fade-in is skipped.
		Title.color = new Color(1, 1, 1, 1);
		latterbox.SetActive(false);
		skipButton.SetActive(false);
		titleMusic.Play();

		TitlePageAllReady();
		titleAnimatorController.AllActiveBubbleIconDeily();
	}

	public void PlayButtonAnimation()
	{
		// isClear selects the animation branch used when infinity is active.
		buttonAnimator.SetBool("isClear", PlayerPrefs.GetInt("infinityActive", 0) == 1);
		buttonAnimator.SetTrigger("Play");
	}

	/// <summary>
	/// Each press moves forward by one phase. Phase 2 skips the background animation and becomes 3;
	/// phase 3 skips the buttons, becomes 4 and runs the ready step. Phase 4 and above do nothing.
	/// </summary>
	public void SkipTitle()
	{
		if(titlePhase == 0)
		{

		}
		else if(titlePhase == 1)
		{

		}
		else if(titlePhase == 2)
		{
			bgAnimator.SetTrigger("SkipTitle");
			titlePhase = 3;
		}
		else if (titlePhase == 3)
		{
			buttonAnimator.SetTrigger("Skip");
			titlePhase = 4;
			TitlePageAllReady();
		}
	}

	public void StartTitleAnimation()
	{
		bgAnimator.SetTrigger("Play");
		// Music starts only if it is not already playing, so a second call does not restart it.
		if (!titleMusic.isPlaying)
		{
			titleMusic.Play();
		}
	}

	private bool backKeyBlock;
	bool exitFlag;
	/// <summary>
	/// The first back press shows a toast in the device language and arms exitFlag for 1 s. It also
	/// blocks the key for 0.2 s, so one press is not read twice. Example: a press at 0 s shows the
	/// toast, a press at 0.5 s quits, and a press at 1.2 s would show the toast again.
	/// </summary>
	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// 안드로이드            
			if (!backKeyBlock && Input.GetKeyDown(KeyCode.Escape))
			{
				//종료 팝업 띄우기   // 뒤로가기
				if (exitFlag)
				{
					Application.Quit();
				}
				else
				{
					switch (Application.systemLanguage)
					{
						case SystemLanguage.Korean:
							titlePopupController.SetToastMessage("한번 더 '뒤로' 버튼을 누르면 종료합니다.");
							break;
						case SystemLanguage.Japanese:
							titlePopupController.SetToastMessage("もう一度押すとアプリが終了します");
							break;
						default:
							titlePopupController.SetToastMessage("press 'back' Button again to exit");
							break;
					}
					toast.SetActive(true);
					backKeyBlock = true;
					Invoke("StayBackKey", 0.2f);
					exitFlag = true;
					Invoke("ResetExitTrigger", 1f);
				}
			}
		}
	}

	void StayBackKey()
	{
		backKeyBlock = false;
	}
	
	void ResetExitTrigger()
	{
		exitFlag = false;
		toast.SetActive(false);
	}

	IEnumerator ActiveExitTrigger()
	{
		exitTrigger = false;
		yield return new WaitForSeconds(0.1f);
		exitTrigger = true;
		yield return new WaitForSeconds(0.9f);
		exitTrigger = false;
		exitTriggerCorutine = null;
	}

    /// <summary>
    /// An infinity start clears the playNewButton preference, so that button is hidden on the next
    /// title visit.
    /// </summary>
    public void RealGameStart()
    {
		switch (gameType)
		{
			case 0:       //normal
				UnDeadCode.instance.gameMode = UnDeadCode.GameMode.Normal;
				break;
			case 1:       //Infinity
				UnDeadCode.instance.gameMode = UnDeadCode.GameMode.Infinity;
				PlayerPrefs.SetInt("playNewButton", 0);
				break;
		}
		SceneManager.LoadScene("DefaultGame");
    }

	/// <summary>
	/// Example: IntroView is 1, SelectCatIndex is 3 and gameType is 0, so DefaultGame loads at
	/// once. SelectCatIndex 0 or gameType 1 plays the jump, and its end event calls RealGameStart.
	/// IntroView 0 sends the player to Intro in Normal mode, whatever gameType is.
	/// </summary>
	public void NextEventCheck()
	{
		if (PlayerPrefs.GetInt("IntroView", 0) == 1)
		{
			var selectCatIndex = PlayerPrefs.GetInt("SelectCatIndex", 0);
			if (selectCatIndex != 0 && gameType == 0)						//인트로를 본 상태이면서 feet를 선택하지 않았고 인피니티 모드가 아닐경우
			{
				RealGameStart();
			}
			else																			//인트로를 본 상태이면서 feet를 선택하거나 인피니티 모드
			{
				if(selectCatIndex == 1)
                {
					catAnimatorSelector.UpdateCenter();
				}
				StartCatAnimation();
			}
		}
		else
		{
			UnDeadCode.instance.gameMode = UnDeadCode.GameMode.Normal;
			SceneManager.LoadScene("Intro");
		}
	}

	/// <summary>
	/// The requested type is ignored until infinity is active. It is forced to 0 before that.
	/// </summary>
	public void GameStart(int _gameType)
	{
		if (PlayerPrefs.GetInt("infinityActive", 0) == 1)
		{
			gameType = _gameType;
		}
		else
		{
			gameType = 0;
		}

		startMask.enabled = true;
		uiButtonParent.gameObject.SetActive(false);

		if (PlayerPrefs.GetInt("IntroView", 0) == 1)
		{
			// Uses the same condition under which NextEventCheck plays the jump, so the cat moves
			// to the SpecialFX layer exactly when it will animate.
			if(PlayerPrefs.GetInt("SelectCatIndex", 0) == 0 || gameType != 0)//인트로를 본 상태이면서 feet를 선택하거나 인피니티 모드일 경우
			{
				selectedCatSR.sortingLayerName = "SpecialFX";
			}
		}
	}

	public void StartCatAnimation()
	{
		SoundController.instance.PlayTitleJumpSE();
		selectedCatAni.SetTrigger("startAction");
	}

	//화면비율에 따른 ui 스케일 조절
	public void UiScaleResize()
	{
		float result = 1;
		float uiSizeWitdh = Screen.width;
		uiSizeWitdh /= 1080;

		float uiSizeHeight = Screen.height;
		uiSizeHeight /= 1920;

		if (uiSizeWitdh > uiSizeHeight)
		{
			result = uiSizeHeight;
		}
		else
		{
			result = uiSizeWitdh;
		}

		for (var i = 0; i < canvasScalerArray.Length; i++)
		{
			canvasScalerArray[i].scaleFactor = result;
		}
	}

	public void OpenRank()
	{
		SocialServices.instance.OpenRank();
	}

	public void OpenGoogleReview()
	{
		SocialServices.instance.OpenGoogleReview();
	}

	public void OpenAchievements()
	{
		SocialServices.instance.OpenAchievements();
	}

	public void LoginTest()
	{
		SocialServices.instance.SocialServicesLogin();
	}

	public void GPGSLogOut()
	{
		SocialServices.instance.GPGSLogOut();
	}

	/// <summary>
	/// Checks UnDeadCode's adView flag, which is separate from AdController's own adView.
	/// </summary>
	public void ShowBanner()
	{
		Debug.Log("ShowBanner");
		if (UnDeadCode.instance.adView)
		{
			AdController.instance.ShowBanner();
		}
	}

	public void HideBanner()
	{
		if (UnDeadCode.instance.adView)
		{
			Debug.Log("HideBanner");
			AdController.instance.HideBanner();
		}
	}

    public void SetPhase(int phaseIndex)
    {
        titlePhase = (short)phaseIndex;
    }

    public void IntroReplay()
    {
        SceneManager.LoadScene("Intro");
    }

	public void TitlePageAllReady()
	{
		SocialServices.instance.SocialServicesLogin();
	}

	/// <summary>
	/// The value comes from the UI. Only 0 shows an ad.
	/// </summary>
	public void ShowADCall(int CallType)
    {
		AdController.instance.ShopShowRewardedAd(CallType);
	}

	public void TestAddCatfood()
    {
		adToGameData.AddCatFood2(50000);
    }

	public void CallNoAD(bool useMessage)
    {
		adToGameData.NoAD(useMessage);
	}

	public void CallBuyCatfood(int CatFoodCount)
    {
		adToGameData.BuyCatFood(CatFoodCount);
	}

	public void CallRestoreMessage()
    {
		titlePopupController.OpenRestoreMessage();
	}

}
