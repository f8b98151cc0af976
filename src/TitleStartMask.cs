/*
 * Receives the start mask's animation events: closing moves on to NextEventCheck, and opening
 * hides this mask and the bottom mask.
 */
using UnityEngine;

public class TitleStartMask : MonoBehaviour
{
	public TitleEventHandler titleEventHandler;
	public GameObject bottomMask;

	public void OnMaskClose()
	{
		titleEventHandler.NextEventCheck();
	}

	public void OnMaskOpen()
	{
		gameObject.SetActive(false);
		bottomMask.SetActive(false);
	}
}
