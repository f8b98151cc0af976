using UnityEngine;

/// <summary>
/// Turns ad results and purchases into saved game data; lives on the persistent UnDeadCode object
/// beside AdController and GameData.
/// </summary>
public class ADToGameData : MonoBehaviour
{
	public GameData gameData;
	public TitlePopupController titlePopupController;

	public void ManualStart()
	{
		if (gameData == null)
		{
			gameData = GetComponent<GameData>();
		}
	}

	/// <summary>
	/// The title's popups are gone after a scene load, so each title visit hands over its own.
	/// </summary>
	public void SetTitlePopupController(TitlePopupController controller)
	{
		titlePopupController = controller;
	}

	public void AddCatFood(int count)
	{
		gameData.AddCatFood(count);
	}

	//테스트 버튼
	public void AddCatFood2(int count)
	{
		gameData.AddCatFood(count);
	}

	public void BuyCatFood(int count)
	{
		gameData.AddCatFood(count);
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Korean:
				ShowMessage("캣푸드를 " + count + "개 받았습니다.");
				break;
			case SystemLanguage.Japanese:
				ShowMessage("キャットフードを" + count + "個獲得した。");
				break;
			default:
				ShowMessage("You got " + count + " cat food.");
				break;
		}
	}

	/// <summary>
	/// The banner is hidden first, since HideBanner does nothing once adView is off.
	/// </summary>
	public void NoAD(bool useMessage)
	{
		AdController.instance.HideBanner();
		PlayerPrefs.SetInt("adView", 0);
		AdController.instance.ResetAdView(false);
		UnDeadCode.instance.adView = false;

		if (useMessage)
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					ShowMessage("광고가 제거되었습니다.");
					break;
				case SystemLanguage.Japanese:
					ShowMessage("広告が削除されました。");
					break;
				default:
					ShowMessage("Your ad has been removed.");
					break;
			}
		}
	}

	/// <summary>
	/// 0: finished, 40 cat food for the first ad in a day and 20 after, then the offering popup
	/// closes its offer; 1: skipped; 2: failed.
	/// </summary>
	public void ShowRewardedAdAfeter(int type)
	{
		switch (type)
		{
			case 0:
				if (GetFirstAdView())
				{
					// UTC, as GetFirstAdView compares it with UtcNow, in the invariant culture it is read in.
					PlayerPrefs.SetString("lastAdViewDate", System.DateTime.UtcNow.ToString(System.Globalization.CultureInfo.InvariantCulture));
					gameData.AddCatFood(40);
				}
				else
				{
					gameData.AddCatFood(20);
				}
				// The game over popup offers the ad in the game scene, the shop on the title.
				var gameOverPopup = FindObjectOfType<GameOverPopupController>();
				if (gameOverPopup != null)
				{
					gameOverPopup.ShowAdAfter();
				}
				else
				{
					var shop = FindObjectOfType<ShopController>();
					if (shop != null)
					{
						shop.ShowAdAfter();
					}
				}
				break;
			case 1:
				ShowMessage("The ad was skipped, so no cat food was given.");
				break;
			case 2:
				ShowMessage("The ad could not be shown.");
				break;
		}
	}

	/// <summary>
	/// True when no ad date is kept or a whole day has passed since it, as
	/// GameOverPopupController.GetFirstAdView reads it.
	/// </summary>
	public bool GetFirstAdView()
	{
		string dateString = PlayerPrefs.GetString("lastAdViewDate", string.Empty);
		if (dateString == string.Empty)
		{
			return true;
		}
		return (System.DateTime.UtcNow - System.Convert.ToDateTime(dateString, System.Globalization.CultureInfo.InvariantCulture)).Days > 0;
	}

	// The title's popups on the title, the game scene's otherwise.
	void ShowMessage(string message)
	{
		if (titlePopupController != null)
		{
			titlePopupController.ShowMessage(message);
		}
		else if (MainController.instance != null)
		{
			MainController.instance.ShowMessage(message);
		}
	}
}
