using UnityEngine;
using UnityEngine.UI;

public class InterfaceOutput : MonoBehaviour
{
	public Text nowScoreText;											// 넘어온 장애물 점수
	public CanvasScaler[] canvasScalerArray = new CanvasScaler[3];      // 캔버스 스케일 객체 배열
	public Text catFoodText;												// 고양이 밥 갯 수
	private float superCatTimerSize;                                    // 슈퍼캣 타이머
	private float skillCoolTimerSize;                                   // 스킬 쿨타임 타이머
	public SpriteMask superCatTimer;                                    // 슈퍼캣 스프라이트 마스크
	public SpriteMask skillCoolTimer;                                   // 스킬 쿨타임 스프라이트 마스크
	public GameObject[] skillIconSet = new GameObject[5];               // 스킬 아이콘 배열
	public RectTransform[] skillIconMask = new RectTransform[5];        // 스킬 아이콘 마스크 배열
	private float defaultIconSize = 25f;                                // 스킬 아이콘 사이즈

	private void Start()
	{
		superCatTimerSize = superCatTimer.size.x;
		// Both bars use the super cat mask's width as their full size.
		skillCoolTimerSize = superCatTimer.size.x;
		UiScaleResize();
	}

	// 화면 사이즈에 맞게 확대 축소
	public void UiScaleResize()
	{
		float scaleValue = 1f;
		float scaleValue1 = (float)Screen.width;
		// Against a 1080 by 1920 reference the smaller ratio wins so the UI fits; a 1440 by 2560
		// screen gives 1.333.
		scaleValue1 /= 1080;
		float scaleValue2 = (float)Screen.height;
		scaleValue2 /= 1920;
		if (scaleValue1 > scaleValue2)
			scaleValue = scaleValue2;
		else
			scaleValue = scaleValue1;
		for (int i = 0; i < canvasScalerArray.Length; i++)
		{
			canvasScalerArray[i].scaleFactor = scaleValue;
		}
		UnDeadCode.instance.ResizeCamera();
	}

	// 캣푸드 갯 수 출력
	public void SetCatfoodString(int catFood)
	{
		catFoodText.text = catFood.ToString();
	}

	// 현재 스코어 출력
	public void UpdateScore()
	{
		UpdateScore(MainController.instance.GetNowScore());
	}

	public void UpdateScore(int score)
	{
		nowScoreText.text = score.ToString();
	}

	// 인게임 정보창 갱신
	public void RefreshIngameInterface()
	{
		UpdateScore(MainController.instance.GetNowScore());
		SetCatfoodString(MainController.instance.GetCatFoodCount(false));
	}

	// 코루틴으로 텀을 두어 시간 표시 (슈퍼 캣 점수 표시)
	public void RefreshSuperCatTimer(float value)
	{
		Vector2 tempSize = superCatTimer.size;
		// value is the remaining fraction from 0 to 1 of the full bar width.
		tempSize.x = value * superCatTimerSize;
		superCatTimer.size = tempSize;
	}

	// 스킬 쿨다운 갱신
	public void RefreshSkillCoolTimer(int skillIdex, float value)
	{
		// value is the cooldown fraction; 0 shows the full 25 unit mask, 1 hides it.
		skillIconMask[skillIdex].sizeDelta = new Vector2(24, defaultIconSize * (1 - value));
	}

	// 스킬 아이콘 갱신
	public void RefreshSkillIcon(ref bool[] skillList)
	{
		Vector2 tempVector = Vector2.zero;
		tempVector.x = 433;
		tempVector.y = 588;
		int onCount = 0;

		// Active icons go right to left in a single row, 184 units apart, starting at (433, 588).
		for (int initCount = 0; initCount < skillList.Length; initCount++)
		{
			skillIconSet[initCount].SetActive(skillList[initCount]);
			if (skillList[initCount])
			{
				skillIconSet[initCount].transform.localPosition = tempVector;
				tempVector.x -= 184;
				onCount++;
			}
		}

		// 스킬이 3 개 이상인 경우 2줄
		if (onCount > 2)
		{
			onCount = 0;
			tempVector.x = 433;
			tempVector.y = 588;
			tempVector.y -= 184;
			for (int initCount = 0; initCount < skillList.Length; initCount++)
			{
				if (skillList[initCount])
				{
					skillIconSet[initCount].transform.localPosition = tempVector;
					if (onCount == 0)
						tempVector.y += 184;
					else
						tempVector.x -= 184;
					onCount++;
				}
			}
		}
	}
}
