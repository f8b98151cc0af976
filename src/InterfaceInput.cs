/*
 * Passes jump input to the selected CatClass. JumpCat does nothing while touch is blocked, but the
 * tutorial hooks call the cat directly and skip that block.
 */
using UnityEngine;

public class InterfaceInput : MonoBehaviour
{
	// 인터페이스 인풋 객체
	bool touchBlock = false;							// 터치블록

	public CatClass cat;								// 고양이

	public void JumpCat()
	{
		if (!touchBlock)
		{
			cat.JumpCat();
		}
	}

	public void SelectCat(CatClass catData)
	{
		cat = catData;
	}

	public void SetTouchBlock(bool value)
	{
		touchBlock = value;
	}

	// ================ 튜토리얼 연결 ============ 
	public void TutorialConnect1()
	{
		cat.JumpCat();
	}

	public void TutorialConnect2()
	{
		cat.SuperJump(true);
	}
}
