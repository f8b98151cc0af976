/*
 * Drives the save room's scene objects. RoomIn and SetFirstRoom set up the TV, the cat food bowl,
 * the bubble icons and the buttons. A save runs CallSave, then SaveAction, then SaveAction2, which
 * plays the cat animation; one second later, through Invoke, the life count bubble appears. A
 * counter decides whether the TV is on: each RoomIn raises it, an ad-backed save sets it to 0 and
 * RestorSaveFlag sets it back to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveRoomSupporter : MonoBehaviour
{
	public GameController gameController;
	public BubbleIcon[] bubbleIcons = new BubbleIcon[3];
	public Sprite[] lifeCountSprite;
	public SpriteRenderer lifeCountSR;
	public GameObject lifeCountBubbleIcon;
	public GameObject tvOff;
	public GameObject tvOn;
	public GameObject catfoodFill;
	public GameObject catfoodEmpty;
	public Animator saveCat;
	public GameObject mainButton;
	public GameObject[] invisibleButtons = new GameObject[3];
	public GameObject[] skillButtons = new GameObject[5];
	public GameObject saveRoomButtons;
	private float roomInsideHeight;
	/// <summary>
	/// Starts at 3, so the first RoomIn makes it 4 and shows the TV. After ShowAdAfter sets it to
	/// 0, the next visits make it 1 and then 2 with the TV off, and the third visit brings it back
	/// to 3.
	/// </summary>
	private int showADIndex = 3; // 광고 보기 제어 스위치

	public void RoomIn()
	{
		showADIndex++;
		tvOff.SetActive(false);
		tvOn.SetActive(true);
		catfoodFill.SetActive(false);
		catfoodEmpty.SetActive(true);
		lifeCountBubbleIcon.SetActive(false);
		mainButton.SetActive(false);
		saveRoomButtons.SetActive(true);

		for (int i = 0; i < 3; i++)
		{
			invisibleButtons[i].SetActive(false);
			bubbleIcons[i].gameObject.SetActive(true);
		}
		TvOnOff(showADIndex >= 3);
	}

	/// <summary>
	/// 투명 버튼의 활성화
	/// </summary>
	public void ActiveInvisibleButtons()
	{
		for (int i = 0; i < 3; i++)
		{
			invisibleButtons[i].SetActive(true);
		}
		// With buttonActive true, only the middle invisible button follows the counter; RoomIn has
		// already set the TV sprites.
		TvOnOff(showADIndex >= 3, true);
		// The first visit pauses time and shows the intro message once. Setting the PlayerPrefs
		// key means later visits only unpause.
		if (PlayerPrefs.GetInt("firstSaveroomVisit", 0) == 0)
		{
			MainController.instance.TimeStop(true);
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					MainController.instance.ShowMessage2("세이브룸입니다. 이곳에서 현재 진행상황을 저장할 수 있습니다.");
					break;
				case SystemLanguage.Japanese:
					MainController.instance.ShowMessage2("セーブルームです。ここで、現在の進行状況を保存することができます。");
					break;
				default:
					MainController.instance.ShowMessage2("Save room. Here you can save your current progress.");
					break;
			}
			PlayerPrefs.SetInt("firstSaveroomVisit", 1);
		}
		else
			MainController.instance.TimeStop(false);
	}

	// tv 제어
	public void TvOnOff(bool onoff, bool buttonActive = false)
	{
		if (buttonActive)
			invisibleButtons[1].SetActive(onoff);
		else
		{
			tvOff.SetActive(!onoff);
			tvOn.SetActive(onoff);
			bubbleIcons[1].gameObject.SetActive(onoff);
		}
	}

	public void RoomOut()
	{
		foreach (var item in bubbleIcons)
		{
			item.gameObject.SetActive(false);
		}
		IngameSoundController.instance.PlayWindowsInsideSE();
		mainButton.SetActive(true);
		gameController.SetTouchBlock(true);
		saveRoomButtons.SetActive(false);
	}

	// 광고 보고 저장
	public void ShowAdAfter()
	{
		SaveAction2();
		showADIndex = 0;
	}

	// 저장을 누르고
	public bool SaveAction()
	{
		// A save needs at least 10 cat food. With less, a purchase prompt appears and the false
		// result tells CallSave to skip saving.
		bool result = (MainController.instance.GetCatFoodCount(false) >= 10);
		if (result)
		{
			SaveAction2();
		}
		else
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					MainController.instance.ShowMessage("캣푸드가 10개 이하입니다. \n캣푸드를 구매하시겠습니까?");
					break;
				case SystemLanguage.Japanese:
					MainController.instance.ShowMessage("キャットフードが10個以下です。\nキャットフードを購入しますか？");
					break;

				default:
					MainController.instance.ShowMessage("There are 10 or fewer cat foods.\nWould you like to buy a cat food?");
					break;
			}
		}
		return result;
	}

	private void SaveAction2()
	{
		bubbleIcons[0].gameObject.SetActive(false);
		saveCat.SetTrigger("Action");
		catfoodFill.SetActive(true);
		catfoodEmpty.SetActive(false);
		invisibleButtons[0].SetActive(false);

		tvOff.SetActive(true);
		tvOn.SetActive(false);
		bubbleIcons[1].gameObject.SetActive(false);
		invisibleButtons[1].SetActive(false);
		// Invoke looks up the method by its string name at runtime, so renaming SaveAfterAction
		// breaks this delayed call without a compile error.
		Invoke("SaveAfterAction", 1f);
	}

	private void SaveAfterAction()
	{
		int lifeCount = gameController.GetLifeCount();
		if (lifeCount > 0)
		{
			// Sprites are indexed from zero, so a life count of 3 uses lifeCountSprite[2].
			lifeCountSR.sprite = lifeCountSprite[lifeCount - 1];
			lifeCountBubbleIcon.SetActive(true);
		}
	}

	public void CallSave()
	{
		if (SaveAction())
		{
			IngameSoundController.instance.PlayFoodEatSE();
			// roomInsideHeight is whatever UpdateSaveRoomHeight last stored, and it stays 0 if
			// that was never called.
			gameController.SaveAction(roomInsideHeight, true);

			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					MainController.instance.popupController.SetToastMessage("캣푸드를 소모하여 저장되었습니다.");
					break;
				case SystemLanguage.Japanese:
					MainController.instance.popupController.SetToastMessage("キャットフードを消費してセーブしました。");
					break;

				default:
					MainController.instance.popupController.SetToastMessage("It was saved by consuming cat food.");
					break;
			}
			MainController.instance.popupController.CallPopupOpen2("myToast");
			// Cancelling first restarts the timer, so repeated saves keep the toast open until 2
			// seconds after the latest one.
			CancelInvoke("CallCloseToastMessage");
			Invoke("CallCloseToastMessage", 2f);
		}
	}

	public void CallCloseToastMessage()
	{
		MainController.instance.popupController.CallPopupClose2("myToast");
	}

	/// <summary>
	/// Only the third button and bubble are shown and the TV is off. The life count bubble is shown
	/// even at a count of 0, but then its sprite is left unchanged.
	/// </summary>
	public void SetFirstRoom()
	{
		invisibleButtons[0].SetActive(false);
		invisibleButtons[1].SetActive(false);
		invisibleButtons[2].SetActive(true);
		bubbleIcons[0].gameObject.SetActive(false);
		bubbleIcons[1].gameObject.SetActive(false);
		bubbleIcons[2].gameObject.SetActive(true);
		
		tvOff.SetActive(true);
		tvOn.SetActive(false);

		catfoodFill.SetActive(false);
		catfoodEmpty.SetActive(true);
		mainButton.SetActive(false);
		saveRoomButtons.SetActive(true);
		lifeCountBubbleIcon.SetActive(true);
		int lifeCount = gameController.GetLifeCount();
		if (lifeCount > 0)
		{
			lifeCountSR.sprite = lifeCountSprite[lifeCount - 1];
		}
	}

	public void UpdateSaveRoomHeight(float roomInHeightvalue)
	{
		roomInsideHeight = roomInHeightvalue;
	}

	public void RestorSaveFlag()
	{
		showADIndex = 3;
	}
}
