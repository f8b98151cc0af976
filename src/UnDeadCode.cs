/*
 * Holds state that must survive scene loads: the game mode, the ad flag and the cat food cool
 * time. It also keeps the screen awake and sizes the camera from the aspect ratio.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class UnDeadCode : MonoBehaviour
{
	public static UnDeadCode instance;
	public GameMode gameMode;

	public enum GameMode
	{
		Normal,
		Infinity
	}

	/// <summary>
	/// ResetCatfoodX5CoolTime sets it to 300 (5 * 60).
	/// </summary>
	private float catfoodX5CoolTime;

	#region Ad

	public bool adView = true;

	#endregion

	private void Awake()
	{
		// Only the first instance becomes the static instance and is kept alive across loads; a
		// later copy is destroyed.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
	}

	void Start()
	{
		// Stops the screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ResetNoAD();
	}

	public void ShowRewardedAdAfeter(int type)
	{
		switch (type)
		{
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
		}
	}

	public float GetCatfoodX5CoolTime()
	{
		return catfoodX5CoolTime;
	}

	public void ResetCatfoodX5CoolTime()
	{
		catfoodX5CoolTime = 5 * 60;
	}

	public void SetCatfoodX5CoolTime(float value)
	{
		catfoodX5CoolTime = value;
	}

	public void ResetNoAD()
	{
		// A missing key reads as 1, so ads are on.
		adView = PlayerPrefs.GetInt("adView", 1) == 1;
    }
    
	public void ResizeCamera()
	{
		Camera.main.orthographicSize = GetNearHeightRatio();
	}

	float GetNearHeightRatio()
	{
		// Multiplies height/width by 9 and rounds to one decimal. Example: 2960×1440 gives 2.0556
		// × 9 = 18.5.
		float result = (float)Screen.height / (float)Screen.width * 9;
		result = Mathf.Round(result * 10) * 0.1f;
		//예제) 1920 / 1080 * 9 = 16
		return result;
	}

	public void SetGameEndCount(int value)
	{
		PlayerPrefs.SetInt("gameEndCount", value);
	}
}
