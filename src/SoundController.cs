/*
 * Holds music and sound-effect mute flags stored in PlayerPrefs and reachable through the static
 * instance. Each Set method stores a flag, and ResetMute applies both flags to the two audio
 * sources. Start applies the stored state once.
 */
using UnityEngine; 
 
public class SoundController : MonoBehaviour { 
		public static SoundController instance; 
	 protected bool sfxMute = false; 
	 protected bool musicMute = false; 
 
	 public AudioSource mainMusic; 
	 public AudioSource seAudio; 
	 public AudioClip titleFoodEatSE, titleJumpSE; 
 
	 public void PlayTitleFoodEatSE () { 
			 seAudio.PlayOneShot(titleFoodEatSE); 
	 } 
 
	 public void PlayTitleJumpSE () { 
			 seAudio.PlayOneShot(titleJumpSE); 
	 } 
 
	 /// <summary>
	 /// The first SoundController to wake up becomes instance, and later ones leave it as is. Every
	 /// instance still loads the stored flags.
	 /// </summary>
	 protected void Awake () { 
			if (instance == null) {  
					instance = this;  
			} 
			AwakeAfterAction(); 
	 } 
 
	 protected void AwakeAfterAction () { 
			// A missing key reads as 0, so sound starts unmuted.
			sfxMute = PlayerPrefs.GetInt("sfxMute", 0) == 1; 
			musicMute = PlayerPrefs.GetInt("musicMute", 0) == 1; 
	 } 
 
	 void Start () { 
			ResetMute(); 
	 } 
 
	 public bool GetSFXMute () { 
			return sfxMute; 
	 } 
 
	 public bool GetMusicMute () { 
			return musicMute; 
	 } 
 
	 /// <summary>
	 /// Stores the flag but leaves the audio source unchanged until ResetMute runs.
	 /// </summary>
	 public void SetSFXMute (bool _sfxMute) { 
			sfxMute = _sfxMute; 
			PlayerPrefs.SetInt("sfxMute", sfxMute ? 1 : 0); 
	 } 
 
	 public void SetMusicMute (bool _musicMute) { 
			musicMute = _musicMute; 
			PlayerPrefs.SetInt("musicMute", musicMute ? 1 : 0); 
	 } 
 
	 /// <summary>
	 /// Virtual so a subclass can mute additional sources.
	 /// </summary>
	 public virtual void ResetMute () { 
			mainMusic.mute = musicMute; 
			seAudio.mute = sfxMute; 
	 } 
} 
