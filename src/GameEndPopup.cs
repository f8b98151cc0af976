using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the cat food earned this run and the fixed amount offered for a rewarded ad.
/// </summary>
public class GameEndPopup : MonoBehaviour
{
	public Text oneTimeCatFoodText;         // 되풀이 빼고
	public GameObject catFoodGetMark;       // 획득했다 표시
	public Text bonusCatFoodText;           // + 가산점
	public GameObject rewardedAdButton;     // 보상형 광고 버튼

	int bonusCatFoodCount = 200;            // 보상형 광고시 얻는 CatFood

	public void SetGameEndPopup(int catFoodCount)
	{
		// 광고 보기가 활성인 경우 비활성화
		int getGameoverCount = PlayerPrefs.GetInt("gameoverCount", 0);
		// The incremented count is never saved back, and the ad button is always hidden here.
		getGameoverCount++;
		rewardedAdButton.SetActive(false);

		oneTimeCatFoodText.text = catFoodCount.ToString();
		catFoodGetMark.SetActive(catFoodCount > 0);
		bonusCatFoodText.text = bonusCatFoodCount.ToString();
	}

	public int GetBonusCatFood()
	{
		return bonusCatFoodCount;
	}

}
