using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game scene's entry point for other scripts: score, cat food, time, messages and camera shake.
/// </summary>
public class MainController : MonoBehaviour
{
	public static MainController instance;

	public GameController gameController;
	public PopupController popupController;

	void Awake()
	{
		instance = this;
	}

	public int GetNowScore()
	{
		return gameController.GetAddedScore();
	}

	// true: this round's cat food, false: the saved total
	public int GetCatFoodCount(bool isRound)
	{
		if (isRound)
			return gameController.roundCatFood;
		return UnDeadCode.instance.GetComponent<GameData>().CatFood();
	}

	public void TimeStop(bool stop)
	{
		Time.timeScale = stop ? 0f : 1f;
	}

	public void ShowMessage(string message)
	{
		popupController.ShowMessage(0, message);
	}

	public void ShowMessage2(string message)
	{
		popupController.ShowMessage2(0, message);
	}

	// 카메라 흔들기 후 실행
	public void CameraShakeCall2(float seconds, Action then)
	{
		StartCoroutine(CameraShake(seconds, then));
	}

	IEnumerator CameraShake(float seconds, Action then)
	{
		Transform cam = Camera.main.transform;
		Vector3 origin = cam.localPosition;
		while (seconds > 0)
		{
			cam.localPosition = origin + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f), 0);
			seconds -= Time.deltaTime;
			yield return null;
		}
		cam.localPosition = origin;
		then();
	}

	public void IAPSuccess()
	{
		popupController.ShowMessage(0, "Your purchase has been completed.");
	}

	public void IAPFail(string reason)
	{
		popupController.ShowMessage(0, "The purchase failed. (" + reason + ")");
	}
}
