/*
 * Runs timed side missions during a game. A selector coroutine rolls every 15 seconds with a
 * rising chance and picks one of five mission types. The chosen mission is shown in a speech
 * bubble while a checker polls progress four times a second. Per-type data sits in parallel
 * arrays: targets, text and font sizes chosen by system language, and a reward tier mapping to cat
 * food and an icon. Success pays cat food and restarts the selector; timing out plays the failure
 * effect and restarts it too. GameReady resets state, GameStart starts the selector and GameEnd
 * stops this component's coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SubMissionController : MonoBehaviour {
    public GameController gameController;
    public CatClass catClass;
    public ObsicleSpawner mainObsicleSponer;
    public Transform fxParent;
    public ParticleSystem successFX;
    public ParticleSystem failFX;

    /// <summary>
    /// Chance in percent that the next roll starts a mission; it grows by 5 per roll and drops to 0
    /// when a mission starts.
    /// </summary>
    int subMissionPercentage;
    int subMissionType;
    /// <summary>
    /// Reward tier per mission type; the tier indexes both indexToCatfood and
    /// resultCatfoodIconSprite.
    /// </summary>
    int[] rewardArray = new int[5];
    const int missionCount = 5;
    int[] indexToCatfood = new int[4];
    string[] requestTextArrayKR = new string[5];
    string[] requestTextArrayEN = new string[5];
    string[] requestTextArrayJP = new string[5];
    public Text missionText;
    public Text progressText;
    string[] realUseTextArray;
    int[] requestFontSizeKR = new int[5];
    int[] requestFontSizeEN = new int[5];
    int[] requestFontSizeJP = new int[5];
    int[] realUseFontSize;
    /// <summary>
    /// Target per mission type, shown as the progress denominator and used as the cap on displayed
    /// progress.
    /// </summary>
    int[] resultCheckValue = new int[5];
    public Sprite[] resultCatfoodIconSprite = new Sprite[5];
    public Image resultCatfoodIcon;
    /// <summary>
    /// The selector and checker handles are kept so each can be stopped on its own.
    /// </summary>
    Coroutine submissionSelector;
    Coroutine submissionCheckor;
    /// <summary>
    /// Set while a mission is shown and checked, so SubmitMission cannot start a second checker.
    /// </summary>
    bool isSubmit;
    /// <summary>
    /// Whether the speech bubble is showing; PressInvisbleButton toggles on it.
    /// </summary>
    bool missionActive;
    public GameObject subMissionPopup;

    public GameObject spinText;
    public GameObject exclamationMark;

    public GameObject speechBubble;
    public Animator speechBubbleAni;
    Coroutine delayCloseMission;

    /// <summary>
    /// Score when a distance mission started; progress is the score gained since then.
    /// </summary>
    int MissionStartScore;
    int hitCount;
    int hairballCount;

	// Use this for initialization
	void Start ()
    {
        
        // Types 0 and 4 get tier 1 (20 cat food), type 1 gets tier 3 (50), and types 2 and 3 get
        // tier 0 (10).
        rewardArray[0] = 1;
        rewardArray[1] = 3;
        rewardArray[2] = 0;
        rewardArray[3] = 0;
        rewardArray[4] = 1;

        indexToCatfood[0] = 10;
        indexToCatfood[1] = 20;
        indexToCatfood[2] = 30;
        indexToCatfood[3] = 50;

        requestFontSizeKR[0] = 52;
        requestFontSizeKR[1] = 52;
        requestFontSizeKR[2] = 48;
        requestFontSizeKR[3] = 52;
        requestFontSizeKR[4] = 48;

        requestFontSizeEN[0] = 52;
        requestFontSizeEN[1] = 52;
        requestFontSizeEN[2] = 52;
        requestFontSizeEN[3] = 52;
        requestFontSizeEN[4] = 52;

        requestFontSizeJP[0] = 52;
        requestFontSizeJP[1] = 52;
        requestFontSizeJP[2] = 52;
        requestFontSizeJP[3] = 52;
        requestFontSizeJP[4] = 52;
        


        // Request text per type in each language; the entries must stay in step with
        // resultCheckValue and CheckMissionSuccess.
        requestTextArrayKR[0] = "100미터 올라가기";
        requestTextArrayKR[1] = "200미터 올라가기";
        requestTextArrayKR[2] = "흰 고양이 터치 5번";
        requestTextArrayKR[3] = "벽 터치 30번";
        requestTextArrayKR[4] = "헤어볼 피하기 10번";

        requestTextArrayEN[0] = "Go up 100 meters";
        requestTextArrayEN[1] = "Go up 200 meters";
        requestTextArrayEN[2] = "White Cat Touch 5 times";
        requestTextArrayEN[3] = "30 times touch the wall";
        requestTextArrayEN[4] = "Avoid hairball 10 times";


        requestTextArrayJP[0] = "100メートル上がる";
        requestTextArrayJP[1] = "200メートル上がる";
        requestTextArrayJP[2] = "白猫タッチ5回";
        requestTextArrayJP[3] = "壁タッチ30回";
        requestTextArrayJP[4] = "猫の毛玉 避ける10回";

        resultCheckValue[0] = 100;
        resultCheckValue[1] = 200;
        resultCheckValue[2] = 5;
        resultCheckValue[3] = 30;
        resultCheckValue[4] = 10;

        // Korean and Japanese get their own text and sizes; any other language falls back to
        // English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                realUseTextArray = requestTextArrayKR;
                realUseFontSize = requestFontSizeKR;
                break;
            case SystemLanguage.Japanese:
                realUseTextArray = requestTextArrayJP;
                realUseFontSize = requestFontSizeJP;
                break;
            default:
                realUseTextArray = requestTextArrayEN;
                realUseFontSize = requestFontSizeEN;
                break;
        }
    }

    /// <summary>
    /// Must run before GameStart. It takes the cat from gameController and sets the chance to 60,
    /// so the first roll succeeds 65 times in 100.
    /// </summary>
    public void GameReady()
    {
        catClass = gameController.cat;
        subMissionPercentage = 60;
        subMissionPopup.SetActive(false);
        isSubmit = false;
    }

    public void GameStart()
    {
        submissionSelector = StartCoroutine(MissionSelector());
    }

    public void GameEnd()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Waits 15 seconds before each roll. Starting at 60, the first roll passes when
    /// Random.Range(0, 100) is below 65, the next below 70, and so on; at 100 a roll always passes.
    /// </summary>
    IEnumerator MissionSelector()
    {
        yield return new WaitForSeconds(15f);
        
        while (true)
        {
            subMissionPercentage += 5;
            if (Random.Range(0, 100) < subMissionPercentage)
            {
                subMissionPercentage = 0;

                CallActiveSubMission();


            }

            yield return new WaitForSeconds(15f);
        }

    }

    /// <summary>
    /// Stops the selector so no second mission starts during this one; the checker restarts the
    /// selector when it ends.
    /// </summary>
    void CallActiveSubMission()
    {
        if (submissionSelector != null)
        {
            Debug.Log("stop Corutine");
            StopCoroutine(submissionSelector);
        }
        else
        {
            Debug.Log("null Corutine");
        }

        subMissionType = Random.Range(0, 5);
        // Resets the bubble to its closed state first, so the toggle below opens it.
        CallCloseMissionAnimation();


        subMissionPopup.SetActive(true);
        // Fills the texts and starts the checker only when no mission is already submitted.
        SubmitMission();
        PressInvisbleButton();

    }

    /// <summary>
    /// Shows the request, a (0/target) counter such as (0/30) for type 3, and the reward icon, then
    /// starts the checker coroutine.
    /// </summary>
    void ActiveSubMission()
    {

        missionText.text = realUseTextArray[subMissionType];
        progressText.text = "(0/" + resultCheckValue[subMissionType].ToString() + ")";
        missionText.fontSize = realUseFontSize[subMissionType];
        resultCatfoodIcon.sprite = resultCatfoodIconSprite[rewardArray[subMissionType]];

        submissionCheckor = StartCoroutine(MissionSuccessChecker());
    }

    /// <summary>
    /// Caps the shown value at the target, so 230 m gained on a 200 m mission displays (200/200).
    /// </summary>
    void RefreshMissionText(int nowValue)
    {
        if (nowValue > resultCheckValue[subMissionType])
        {
            nowValue = resultCheckValue[subMissionType];
        }
        missionText.text = realUseTextArray[subMissionType];
        progressText.text = "(" + nowValue.ToString() + "/" + resultCheckValue[subMissionType].ToString() + ")";
    }

    /// <summary>
    /// Forces mission type 1 through the same steps CallActiveSubMission uses.
    /// </summary>
    public void Test2()
    {
        if (submissionSelector != null)
        {
            Debug.Log("stop Corutine");
            StopCoroutine(submissionSelector);
        }
        else
        {
            Debug.Log("null Corutine");
        }


        subMissionType = 1;

        CallCloseMissionAnimation();

        subMissionPopup.SetActive(true);
        SubmitMission();
        PressInvisbleButton();
    }

    public void Test()
    {
        // A running checker or selector stops first, so the reward is paid once and one selector
        // runs.
        if (submissionCheckor != null)
        {
            StopCoroutine(submissionCheckor);
        }
        if (submissionSelector != null)
        {
            StopCoroutine(submissionSelector);
        }
        // Completes the current mission at once: reads progress, shows it, plays the success
        // effect, pays the reward and restarts the selector.
        int resultCount = 0;
        CheckMissionSuccess(out resultCount);

        RefreshMissionText(resultCount);
        PlayFX(true);

        subMissionPopup.SetActive(false);
        MissionSuccess();
        subMissionPercentage = 0;


        submissionSelector = StartCoroutine(MissionSelector());
    }

    /// <summary>
    /// Polls every 0.25 seconds. On success it pays once and restarts the selector. After 241 polls
    /// without success, about 60 seconds, it plays the failure effect and restarts the selector
    /// with no reward. Both endings clear isSubmit so a later mission can be submitted.
    /// </summary>
    IEnumerator MissionSuccessChecker()
    {
        int timeflag = 0;
        int resultCount = 0;

        // Records the baseline, or resets the counter, for the chosen type before the first check.
        MissionCheckStart();


        while (true)
        {
            if (CheckMissionSuccess(out resultCount))
            {


                RefreshMissionText(resultCount);
                PlayFX(true);

                subMissionPopup.SetActive(false);
                MissionSuccess();
                subMissionPercentage = 0;


                submissionSelector = StartCoroutine(MissionSelector());

                isSubmit = false;
                break;
            }

            RefreshMissionText(resultCount);
            timeflag++;
            if (timeflag > 240)
            {
                submissionSelector = StartCoroutine(MissionSelector());

                PlayFX(false);

                subMissionPopup.SetActive(false);
                isSubmit = false;

                break;
            }



            yield return new WaitForSeconds(0.25f);


        }


    }

    /// <summary>
    /// Looks up the amount through the type's tier, for example type 1 → tier 3 → 50 cat food.
    /// </summary>
    void MissionSuccess()
    {
        gameController.AddCatFood(indexToCatfood[rewardArray[subMissionType]]);

    }

    /// <summary>
    /// Types 0 and 1 measure score gained since MissionCheckStart, types 2 and 3 read the cat's hit
    /// check 1 and 0, and type 4 reads the hairball counter. Each is compared against the same
    /// target as resultCheckValue; any other type reports false with 0.
    /// </summary>
    bool CheckMissionSuccess(out int missionCount)
    {
        bool missionSuccess = false;
        missionCount = 0;

        switch (subMissionType)
        {
            case 0:
                missionCount = gameController.GetAddedScore() - MissionStartScore;
                return missionCount >= 100 ? true : false;
            case 1:
                missionCount = gameController.GetAddedScore() - MissionStartScore;
                return missionCount >= 200 ? true : false;
            case 2:
                missionCount = catClass.GetHitCheck(1);
                return missionCount >= 5 ? true : false;
            case 3:
                missionCount = catClass.GetHitCheck(0);
                return missionCount >= 30 ? true : false;
            case 4:
                missionCount = hairballCount;
                return missionCount >= 10 ? true : false;
        }


        return missionSuccess;

    }

    /// <summary>
    /// Must match CheckMissionSuccess case by case, so each type's progress starts from zero.
    /// </summary>
    void MissionCheckStart()
    {
        switch (subMissionType)
        {
            case 0:
                MissionStartScore = gameController.GetAddedScore();
                break;
            case 1:
                MissionStartScore = gameController.GetAddedScore();
                break;
            case 2:
                catClass.ResetHitCheck(1);
                break;
            case 3:
                catClass.ResetHitCheck(0);
                break;
            case 4:
                hairballCount = 0;
                break;
        }
    }

    public void SubmitMission()
    {
        if (isSubmit == false)
        {
            ActiveSubMission();
            isSubmit = true;
        }
    }

    /// <summary>
    /// Opens the bubble when it is closed; otherwise starts its close animation.
    /// </summary>
    public void PressInvisbleButton()
    {
        if (missionActive == true)
        {
            CloseMission();
        }
        else
        {
            OpenMission();
        }
    }

    /// <summary>
    /// Hides the idle marks, shows the bubble and restarts the 3-second auto-close, replacing any
    /// pending one.
    /// </summary>
    public void OpenMission()
    {
        missionActive = true;
        spinText.SetActive(false);
        exclamationMark.SetActive(false);
        speechBubble.SetActive(true);


        if (delayCloseMission != null)
        {
            StopCoroutine(delayCloseMission);
            delayCloseMission = null;
        }

        delayCloseMission = StartCoroutine(DelayCloseMission());
    }

    IEnumerator DelayCloseMission()
    {
        yield return new WaitForSeconds(3f);

        CloseMission();
    }

    /// <summary>
    /// Only triggers the close animation; bubble state resets when CallCloseMissionAnimation runs,
    /// for example through AnimatorEvent.
    /// </summary>
    public void CloseMission()
    {
        speechBubbleAni.SetTrigger("close");
    }

    /// <summary>
    /// Returns the bubble to its closed state and cancels a pending auto-close, so that auto-close
    /// cannot fire the close trigger later.
    /// </summary>
    public void CallCloseMissionAnimation()
    {
        missionActive = false;
        spinText.SetActive(true);
        exclamationMark.SetActive(true);
        speechBubble.SetActive(false);

        if (delayCloseMission != null)
        {
            StopCoroutine(delayCloseMission);
            delayCloseMission = null;
        }
    }

    /// <summary>
    /// Feeds the type 4 mission; MissionCheckStart zeroes the counter when that mission begins.
    /// </summary>
    public void AddHairballCount()
    {
        hairballCount++;
    }

    /// <summary>
    /// Success plays successFX with the celebration sound; failure plays failFX with the ghost
    /// sound.
    /// </summary>
    void PlayFX(bool isSuccess)
    {
        if (isSuccess)
        {
            successFX.Play();
            IngameSoundController.instance.PlayCelebrationSE();
        }
        else
        {
            failFX.Play();
            IngameSoundController.instance.PlayGhostSoundSE();
        }
    }

    public void SubMissionTerminator()
    {

    }

    public void SubMissionStarter()
    {

    }


}
