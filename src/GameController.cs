using System.Collections;
using UnityEngine;

/// <summary>
/// Runs one round: start, camera and score, cat food, rooms and portals, saves and continue, the
/// boss battle and the end. roomControllers[0] is the root room, the last one the save room, and
/// the ones between are portal rooms; room i sits at x = -30 * i with its floor at y = 0.
/// </summary>
public class GameController : MonoBehaviour
{
	public CatClass cat;
	public GameObject mainCameraContainer;					// 카메라, 마커, DeadLine
	public bool bossmodeEndflag;

	public RoomController[] roomControllers;
	public PortalController portalController;
	public SaveRoomSupporter saveRoomSupporter;
	public CharacterSelector characterSelector;
	public InterfaceInput interfaceInput;
	public InterfaceOutput interfaceOutput;
	public PopupController popupController;
	public GameOverPopupController gameOverPopupController;
	public GameEndPopup gameEndPopup;
	public SubMissionController subMissionController;
	public Tutorial tutorial;
	public BossBattleController bossBattleController;
	public ParticleSystem jumpFX, wallJumpFX, deadFX;

	public int roundCatFood;								// 이번 판 캣푸드

	const float cameraOffset = 10f;							// 카메라는 고양이 10 위
	bool isInfinity;
	bool isGamePlay;
	float addedScore;
	float cameraMaxHeight = float.MaxValue;
	int roomIndex;
	int nextRoomIndex;
	float rootCameraHeight;									// 루트 방을 떠날 때 카메라 높이
	float saveRoomHeight;									// 세이브룸 입구 높이
	float savedHeight;										// 저장된 높이
	int lifeCount;
	int bossRoomHeight;
	bool bossStart;

	// Waits one frame so every spawner and the interface have run their own Start.
	IEnumerator Start()
	{
		yield return null;
		isInfinity = UnDeadCode.instance.gameMode == UnDeadCode.GameMode.Infinity;
		bossRoomHeight = PlayerPrefs.GetInt("BossRoomHeight", 1500);

		characterSelector.ResetCat(isInfinity);
		interfaceInput.SelectCat(cat);
		popupController.PopupControllerReady();
		// The camera is placed first so the spawners' markers start at the cat.
		SetCameraPosition(new Vector3(0, cat.GetDefaultCatPosY() + cameraOffset, 0));
		if (isInfinity)
			roomControllers[0].SetInfinity(true, int.MaxValue);
		roomControllers[0].MakeRoom();
		cat.CatInit();
		subMissionController.GameReady();
		interfaceOutput.RefreshIngameInterface();
		if (PlayerPrefs.GetInt("tutorialPlay", 0) == 0)
			tutorial.WakeUp();

		cat.GameStart();
		subMissionController.GameStart();
		isGamePlay = true;
	}

	// 카메라가 고양이를 따라 올라가고 올라간 만큼 점수
	void Update()
	{
		if (isGamePlay)
		{
			Vector3 camPosition = mainCameraContainer.transform.position;
			float targetY = cat.GetCatPosition().y + cameraOffset;
			if (targetY > cameraMaxHeight)
				targetY = cameraMaxHeight;
			if (targetY > camPosition.y)
			{
				addedScore += targetY - camPosition.y;
				camPosition.y = targetY;
				mainCameraContainer.transform.position = camPosition;
				interfaceOutput.UpdateScore();

				if (!isInfinity && !bossStart && roomIndex == 0 && GetAddedScore() >= bossRoomHeight)
					StartBossBattle();
			}
		}
	}

	public Vector3 GetCatPosition() { return cat.GetCatPosition(); }
	public void SetCatPosition(Vector3 position) { cat.SetCatPosition(position); }
	public void SetCameraPosition(Vector3 position) { mainCameraContainer.transform.position = position; }
	public void WaterEffectActive(bool active) { cat.WaterEffectActive(active); }
	public void SetTouchBlock(bool value) { interfaceInput.SetTouchBlock(value); }
	public void SetGamePlay(bool value) { isGamePlay = value; }
	public int GetRoomIndex() { return roomIndex; }
	public int GetAddedScore() { return Mathf.FloorToInt(addedScore); }
	public int GetLifeCount() { return lifeCount; }

	public void RefreshSkillIcon(ref bool[] skillList) { interfaceOutput.RefreshSkillIcon(ref skillList); }
	public void RefreshSuperCatTimer(float value) { interfaceOutput.RefreshSuperCatTimer(value); }
	public void RefreshSkillCoolTimer(int skillIndex, float value) { interfaceOutput.RefreshSkillCoolTimer(skillIndex, value); }

	// isLanding: jump from the floor, else a wall kick
	public void CallJumpFX(bool isLanding, bool isRight, Vector3 position)
	{
		ParticleSystem fx = isLanding ? jumpFX : wallJumpFX;
		fx.transform.position = position;
		fx.transform.localScale = new Vector3(isRight ? 1 : -1, 1, 1);
		fx.Play();
	}

	public void CallDeadFx(Vector3 position)
	{
		deadFX.transform.position = position;
		deadFX.Play();
	}

	public void AddCatFood(int count)
	{
		roundCatFood += count;
		UnDeadCode.instance.GetComponent<GameData>().AddCatFood(count);
		interfaceOutput.SetCatfoodString(MainController.instance.GetCatFoodCount(false));
	}

	#region 포탈
	// From the root a random portal room, from any other room back to the root.
	public void UsePortal(Vector3 position)
	{
		UsePortal(position, roomIndex == 0 ? Random.Range(1, roomControllers.Length - 1) : 0);
	}

	// room -1: the save room
	public void UsePortal(Vector3 position, int room)
	{
		if (room < 0)
		{
			room = roomControllers.Length - 1;
			saveRoomHeight = position.y;
			saveRoomSupporter.UpdateSaveRoomHeight(saveRoomHeight);
			roomControllers[0].obsicleSponer.AddSaveRoomIndex();
		}
		if (roomControllers[roomIndex].isADRoom)
			saveRoomSupporter.RoomOut();
		if (roomIndex == 0)
			rootCameraHeight = mainCameraContainer.transform.position.y;

		nextRoomIndex = room;
		portalController.roomInsideController = roomControllers[room];
		if (room == 0)
		{
			// PortalController puts the exit near the camera's bottom and snaps x to a lane.
			portalController.UpdateDestination(new Vector3(position.x + roomIndex * 30, rootCameraHeight - cameraOffset, 0), new Vector3(0, rootCameraHeight, 0));
		}
		else
		{
			float catY = cat.GetDefaultCatPosY();
			portalController.UpdateDestination(new Vector3(room * -30, catY, 0), new Vector3(room * -30, catY + cameraOffset, 0));
		}
		portalController.UsePortal(position);
	}

	// 마스크가 화면을 덮었을 때: 떠나는 방 정리
	public void UsePortalBegine()
	{
		roomControllers[roomIndex].LeaveRoom();
		roomIndex = nextRoomIndex;
	}

	// 카메라 천장 (루트 방은 끝이 없음)
	public void UsePortalEnd(float height)
	{
		cameraMaxHeight = roomControllers[roomIndex].isRootRoom ? float.MaxValue : height;
		SetTouchBlock(false);
	}
	#endregion

	#region 저장, 이어하기
	public void SaveAction(float height, bool useCatFood)
	{
		if (useCatFood)
			UnDeadCode.instance.GetComponent<GameData>().AddCatFood(-10);
		savedHeight = height;
		lifeCount++;
		interfaceOutput.SetCatfoodString(MainController.instance.GetCatFoodCount(false));
	}

	public void SaveActionForAd()
	{
		saveRoomSupporter.ShowAdAfter();
		SaveAction(saveRoomHeight, false);
	}

	// 게임오버 팝업의 이어하기 버튼: 목숨 하나로 세이브룸에서 다시 시작
	public void ContinueGame()
	{
		lifeCount--;
		popupController.CallPopupClose("GameOver");

		roomControllers[roomIndex].LeaveRoom();
		roomControllers[0].UpdateSpawner(savedHeight);
		roomControllers[0].obsicleSponer.ResetSaveRoomIndex(savedHeight);
		rootCameraHeight = savedHeight + cameraOffset;
		bossStart = false;

		roomIndex = roomControllers.Length - 1;
		portalController.roomInsideController = roomControllers[roomIndex];
		roomControllers[roomIndex].ResetRoom();
		saveRoomHeight = savedHeight;
		saveRoomSupporter.UpdateSaveRoomHeight(savedHeight);
		saveRoomSupporter.SetFirstRoom();
		saveRoomSupporter.RestorSaveFlag();

		cat.gameObject.layer = LayerMask.NameToLayer("Player");
		cat.CatInit();
		float catY = cat.GetDefaultCatPosY();
		SetCatPosition(new Vector3(roomIndex * -30, catY, 0));
		SetCameraPosition(new Vector3(roomIndex * -30, catY + cameraOffset, 0));
		UsePortalEnd(roomControllers[roomIndex].GetRoomMaxHeight() - 16);

		cat.GameStart();
		subMissionController.GameReady();
		subMissionController.GameStart();
		isGamePlay = true;
	}
	#endregion

	#region 게임 오버
	public void GameOver(bool isDelay)
	{
		if (isDelay)
			Invoke("GameOverAction", 1f);
		else
			GameOverAction();
	}

	void GameOverAction()
	{
		StopRound();
		roomControllers[roomIndex].StopRoom();

		int nowScore = GetAddedScore();
		int bestScore = PlayerPrefs.GetInt("bestScore", 0);
		if (nowScore > bestScore)
		{
			bestScore = nowScore;
			PlayerPrefs.SetInt("bestScore", bestScore);
		}
		SocialServices.instance.ReportScore(nowScore);

		popupController.CallPopupOpen("GameOver");
		gameOverPopupController.SetGameoverPopup(bestScore, nowScore, roundCatFood, isInfinity);
		popupController.ActiveContinueButton(lifeCount > 0);
	}

	void StopRound()
	{
		isGamePlay = false;
		cat.SetGamePlayFlag(false);
		cat.SetCatSimulated(false);
		SetTouchBlock(true);
		subMissionController.GameEnd();
		if (bossStart)
			bossBattleController.StopBossBattle();
	}
	#endregion

	#region 보스전
	// The climb ends and the boss room is set where the camera stands; the camera stays there.
	void StartBossBattle()
	{
		bossStart = true;
		bossmodeEndflag = false;
		roomControllers[0].LeaveRoom();
		cameraMaxHeight = mainCameraContainer.transform.position.y;
		bossBattleController.WakeUp(mainCameraContainer.transform.position);
		bossBattleController.StartBossBattle();
	}

	public void AddHeart()
	{
		bossBattleController.AddHeart();
	}

	// 하트 8개 이후 히로인 터치: 게임 클리어
	public void HappyEnd()
	{
		if (bossmodeEndflag)
		{
			StopRound();
			bossBattleController.HappyEnd();
			PlayerPrefs.SetInt("infinityActive", 1);
			PlayerPrefs.SetInt("playNewButton", 1);
			PlayerPrefs.SetInt("isBuyCat1", 1);
			popupController.CallPopupOpen("GameEnd");
			gameEndPopup.SetGameEndPopup(roundCatFood);
		}
	}
	#endregion
}
