/*
 * Fills the game-over popup with the run's distance, best distance and cat food, and lights up to
 * five footprint marks by distance. It also decides whether to offer a rewarded ad and whether to
 * play an interstitial. Two counters persist in PlayerPrefs across game overs: one gates the
 * rewarded-ad button, and the other makes an interstitial play on every third game over.
 * ShowAdAfter hides the button and zeroes its counter. GetFirstAdView picks the larger ad reward
 * when no view date is stored or a day has passed since it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopupController : MonoBehaviour {

    public Text nowScoreText;
    public Text bestScoreText;
    public Text oneTimeCatFoodText;
    public GameObject catFoodGetMark;
    public GameObject rewardedAdButton;
    public Text adCatfoodText;
    public GameObject[] catFootPrint = new GameObject[5];
    int catFootUnit1 = 300;
    int catFootUnit2 = 300;

    int gameoverCount2 = 0;

    public void SetGameoverPopup (int bestScore, int nowScore, int catFoodCount, bool isInfinity) {

        int gameoverCount = PlayerPrefs.GetInt("gameoverCount", 0);

        nowScoreText.text = nowScore.ToString() + " m";
        bestScoreText.text = bestScore.ToString() + " m";
        oneTimeCatFoodText.text = catFoodCount.ToString();
        catFoodGetMark.SetActive(catFoodCount > 0);

        int footActiveCount = 0;

        if (isInfinity)
        {
            // Integer division, so 650 m with a unit of 300 gives 2 footprints; the count is
            // capped at 5 below.
            footActiveCount = nowScore / catFootUnit2;
        }
        else
        {
            footActiveCount = nowScore / catFootUnit1;
        }
        if (footActiveCount > 5)
        {
            footActiveCount = 5;
        }

        for (int i = 0; i < 5; i++)
        {
            catFootPrint[i].SetActive(i < footActiveCount);
        }



        gameoverCount++;

        // +++ 광고 스킵 +++
        gameoverCount2 = PlayerPrefs.GetInt("gameoverCount2", 10);
        // The default of 10 means the first game over ever shows the button. After ShowAdAfter
        // zeroes the count, it takes ten more game overs to reach 10 again, and the clamp keeps it
        // there.
        gameoverCount2++;
        if (gameoverCount2 > 9)
        {
            gameoverCount2 = 10;
        }
        PlayerPrefs.SetInt("gameoverCount2", gameoverCount2);
        rewardedAdButton.SetActive(gameoverCount2 > 9);
        if (rewardedAdButton.activeSelf)
        {
            if (GetFirstAdView() == true)
            {
                adCatfoodText.text = "40";
            }
            else
            {
                adCatfoodText.text = "20";
            }
        }
        // --- 광고 스킵 ---



        // 전면 광고 3회 건너뛰기
        if (gameoverCount % 3 == 0)
        {
            // Reached on every third game over: a stored 2 becomes 3, and 3 % 3 == 0. The stored
            // count is reset to 0 whether or not the ad plays.
            if (UnDeadCode.instance.adView)
            {
			    AdController.instance.PlayAD(1);
            }
            PlayerPrefs.SetInt("gameoverCount", 0);
        }
        else
        {
            PlayerPrefs.SetInt("gameoverCount", gameoverCount);
        }


    }

    public void ShowAdAfter()
    {
        rewardedAdButton.SetActive(false);
        PlayerPrefs.SetInt("gameoverCount2", 0);
    }

    public bool GetFirstAdView()
    {
        bool isFirstAdView = false;

        string dateString;
        dateString = PlayerPrefs.GetString("lastAdViewDate", string.Empty);
        System.DateTime lastAdView;
        if (dateString == string.Empty)
        {
            isFirstAdView = true;
            lastAdView = System.DateTime.Today;
        }
        else
        {
            // The stored date is parsed with the invariant culture. A gap of at least one whole
            // day (TimeSpan.Days > 0) counts as a first view; an empty string skips parsing.
            lastAdView = System.Convert.ToDateTime(dateString, System.Globalization.CultureInfo.InvariantCulture);
            System.DateTime currDt = System.DateTime.UtcNow;
            System.TimeSpan diff = currDt - lastAdView;

            if (diff.Days > 0)
            {
                isFirstAdView = true;
            }
            else
            {
                isFirstAdView = false;
            }
        }

        return isFirstAdView;
    }
}
