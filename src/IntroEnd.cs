using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the Intro scene's animation; its last frame's event marks the intro as seen and starts
/// the game.
/// </summary>
public class IntroEnd : MonoBehaviour
{
	public void OnIntroEnd()
	{
		PlayerPrefs.SetInt("IntroView", 1);
		SceneManager.LoadScene("DefaultGame");
	}
}
