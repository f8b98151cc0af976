/*
 * Runs a scripted first-play tutorial. WakeUp freezes time and starts a coroutine that prompts
 * five single touches, one double touch and a final touch, then records completion in PlayerPrefs
 * and destroys the tutorial objects. Each prompt leaves the time scale at 0, so the scaled
 * WaitForSeconds after it stays paused. The player's touch goes through TutorialTouch to
 * RequestTouch or RequestDoubleTouch, which sets the scale back to 1 and makes the cat act.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tutorial : MonoBehaviour
{
	public GameObject touchButton, doubleTouchButton;               // 터치 버튼, 더블 터치 버튼
	public GameObject tutorialSpriteMaskBottom, tutorialSpriteMaskTop;   // 튜토리얼 스프라이트 마스크 아래, 튜토리얼 스프라이트 마스크 위
	public GameObject tutorialSpriteMaskBottom2, tutorialSpriteMaskTop2;   // 튜토리얼 스프라이트 마스크 아래, 튜토리얼 스프라이트 마스크 위
	public InterfaceInput interfaceInput;                           // 인터페이스 인풋 객체

	bool callTouchFlag = false;                                     // 터치 콜 플래그
	bool callDoubleTouchFlag = false;                               // 더블 터치 콜 플레이그
	int beforeJumpTime = 0;

	public void WakeUp()
	{
		transform.parent.gameObject.SetActive(true);
		touchButton.SetActive(false);
		doubleTouchButton.SetActive(false);
		tutorialSpriteMaskBottom.SetActive(false);
		tutorialSpriteMaskBottom2.SetActive(false);
		tutorialSpriteMaskTop.SetActive(false);
		tutorialSpriteMaskTop2.SetActive(false);
		Time.timeScale = 0f;
		StartCoroutine(TutorialAction());
	}

	// 튜토리얼 시작의 코루틴
	private IEnumerator TutorialAction()
	{
		CallTouch();
		yield return new WaitForSeconds(1.4f);
		CallTouch();
		yield return new WaitForSeconds(0.5f);
		CallTouch();
		yield return new WaitForSeconds(0.7f);
		CallTouch();
		yield return new WaitForSeconds(0.7f);
		CallTouch();
		yield return new WaitForSeconds(0.7f);
		CallDoubleTouch();
		yield return new WaitForSeconds(1.4f);
		CallTouch(false);
		yield return new WaitForSeconds(0.1f);
		PlayerPrefs.SetInt("tutorialPlay", 1);
		SelfKill();
	}

	// 터치 후 마스크 벗기기
	public void CallTouch(bool useMask1 = true)
	{
		// The scale is 1 only while the prompt objects are switched on. It ends at 0, so play
		// stays frozen until RequestTouch.
		Time.timeScale = 1f;
		touchButton.SetActive(true);
		if (useMask1)
		{
			tutorialSpriteMaskBottom.SetActive(true);
			tutorialSpriteMaskTop.SetActive(true);
		}
		else
		{
			tutorialSpriteMaskBottom2.SetActive(true);
			tutorialSpriteMaskTop2.SetActive(true);
		}
		callTouchFlag = true;
		Time.timeScale = 0f;
	}

	// 더블 터치 후 마스크 벗기기
	public void CallDoubleTouch()
	{
		Time.timeScale = 0f;
		doubleTouchButton.SetActive(true);
		tutorialSpriteMaskBottom.SetActive(true);
		callDoubleTouchFlag = true;
	}

	// 터치 요청
	public void RequestTouch()
	{
		Time.timeScale = 1f;
		touchButton.SetActive(false);
		tutorialSpriteMaskBottom.SetActive(false);
		interfaceInput.TutorialConnect1();		// 터치버튼 대체용
	}

	// 더블 터치 요청
	public void RequestDoubleTouch()
	{
		Time.timeScale = 1f;
		doubleTouchButton.SetActive(false);
		tutorialSpriteMaskBottom.SetActive(false);
		interfaceInput.TutorialConnect2();      // 더블 터치 버튼을 대체 
	}

	// 이 함수를 계속 부름
	public void TutorialTouch()
	{
		if (callTouchFlag)
		{
			RequestTouch();
			callTouchFlag = false;
		}
		if (callDoubleTouchFlag)
		{
			if (CheckTouchTime())
			{
				RequestDoubleTouch();
				callDoubleTouchFlag = false;
			}
			// The stamp is renewed on every call while a double touch is pending, so the next call
			// within 0.2 seconds of the one before counts as the double touch.
			beforeJumpTime = DateTime.Now.Second * 100 + (int)Mathf.Floor(DateTime.Now.Millisecond * 0.1f);
		}
	}

	private void SelfKill()
	{
		Destroy(tutorialSpriteMaskBottom);
		Destroy(tutorialSpriteMaskTop);
		Destroy(tutorialSpriteMaskBottom2);
		Destroy(tutorialSpriteMaskTop2);
		Destroy(transform.parent.gameObject);
	}

	private bool CheckTouchTime()
	{
		bool boolResult = false;
		// Time in hundredths of a second within the current minute, from 0 to 5999; the gap may be
		// at most 20, which is 0.2 seconds.
		int touchTime = DateTime.Now.Second * 100 + (int)Mathf.Floor(DateTime.Now.Millisecond * 0.1f);
		if (touchTime >= beforeJumpTime)
			boolResult = ((touchTime - beforeJumpTime) <= 20);
		else
			boolResult = ((touchTime + 6000 - beforeJumpTime) <= 20);
		return boolResult;
	}
}
