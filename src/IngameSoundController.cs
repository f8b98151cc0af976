using UnityEngine;

/// <summary>
/// The game scene's sound effects; music, effect source and mute come from SoundController.
/// </summary>
public class IngameSoundController : SoundController
{
	public static IngameSoundController instance;

	public AudioClip jumpcatSE, hitSE, foodEatSE, windowsInsideSE, shockSE, dogAttackSE;
	public AudioClip catBallOutSE, boomSE, bigBoomSE, bossCatDieSE, celebrationSE, ghostSoundSE;

	// The base Awake also takes SoundController.instance when the title's is gone (for the
	// config popup) and loads the mute flags through AwakeAfterAction.
	void Awake()
	{
		instance = this;
		base.Awake();
	}

	public void PlayJumpcatSE() { seAudio.PlayOneShot(jumpcatSE); }
	public void PlayHitSE() { seAudio.PlayOneShot(hitSE); }
	public void PlayFoodEatSE() { seAudio.PlayOneShot(foodEatSE); }
	public void PlayWindowsInsideSE() { seAudio.PlayOneShot(windowsInsideSE); }
	public void PlayShockSE() { seAudio.PlayOneShot(shockSE); }
	public void PlayDogAttackSE() { seAudio.PlayOneShot(dogAttackSE); }
	public void PlayCatBallOutSE() { seAudio.PlayOneShot(catBallOutSE); }
	public void PlayBoomSE() { seAudio.PlayOneShot(boomSE); }
	public void PlayBigBoomSE() { seAudio.PlayOneShot(bigBoomSE); }
	public void PlayBossCatDieSE() { seAudio.PlayOneShot(bossCatDieSE); }
	public void PlayCelebrationSE() { seAudio.PlayOneShot(celebrationSE); }
	public void PlayGhostSoundSE() { seAudio.PlayOneShot(ghostSoundSE); }
}
