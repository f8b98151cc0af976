/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and the store review link behind one
 * persistent singleton. SocialServicesStart must run first to install Play Games as the Social
 * platform. Sign-in takes an optional callback, which the UI methods use to open their screen
 * after a successful login.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Callback run after a successful sign-in.
/// </summary>
public delegate void loginAfterAction();

public class SocialServices : MonoBehaviour {
    public Text testText1;
    public Text testText2;
    public static SocialServices instance;


	void Awake () {
        // Only the first instance becomes the static reference, while every instance is kept
        // across scene loads.
        if (instance == null)
            instance = this;
        DontDestroyOnLoad(this);
	}

    public void SocialServicesStart()
    {
        Debug.Log("SocialServicesStart");
        GooglePlayActive();
    }

    public void GooglePlayActive()
    {
        // Activate makes Social.* calls go to Play Games, so it must come before any login or UI
        // call.
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    void NoActionFunction()
    {
    }

    public void SocialServicesLogin()
    {
        SocialServicesLogin(NoActionFunction);
    }

    public void SocialServicesChackAndLogin()
    {

    }

    /// <summary>
    /// The callback runs only when a new sign-in succeeds. If the user is already authenticated it
    /// is not invoked, and a failed sign-in only logs.
    /// </summary>
    public void SocialServicesLogin(loginAfterAction loginAfterAction)
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Login Success");
                    if (loginAfterAction != null)
                        loginAfterAction();
                }
                else
                {
                    Debug.Log("Login fail");
                }
            });
        }
        else
        {
            Debug.Log("already Login");
        }
    }

    public void OpenAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // Social.ShowAchievementsUI matches the delegate's signature, so it can be passed
            // directly as the after-login action.
            SocialServicesLogin(Social.ShowAchievementsUI);
        }
    }

    public void OpenRank()
    {
        if (Social.localUser.authenticated)
        {
            OpenRank2();
        }
        else
        {
            SocialServicesLogin(OpenRank2);
        }
    }

    void OpenRank2()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportScore(int gameScore)
    {
        // The leaderboard id is a literal, and the report's success result is ignored.
        Social.ReportScore(gameScore, "LEADERBOARD_ID", (bool success) => { });
    }

    public void OpenGoogleReview()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void GPGSLogOut()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

}
