/*
 * Backs a settings panel with two mute toggles. When the panel is enabled, it copies the current
 * state from SoundController. Presses only flip local flags and move the knobs. Nothing reaches
 * SoundController until ConfigConfirmEvent, so closing without confirming leaves sound unchanged,
 * and the next OnEnable reloads the stored state.
 */
using UnityEngine; 
 
public class ConfigController : MonoBehaviour { 
	 private bool isSFXMute = false; 
	 private bool isMusicMute = false; 
 
	 public Transform sfxMuteButton; 
	 public Transform musicMuteButton; 
 
	 /// <summary>
	 /// Knob x positions: -12 shows unmuted and 12 shows muted.
	 /// </summary>
	 private float buttonActivePosition = -12; 
	 private float buttoninActivePosition = 12; 
 
	 public GameObject restoreButton_KR, restoreButton_EN; 
 
	 /// <summary>
	 /// Reloads from SoundController each time the panel opens, which throws away toggles that were
	 /// never confirmed.
	 /// </summary>
	 void OnEnable () { 
			isSFXMute = SoundController.instance.GetSFXMute(); 
			isMusicMute = SoundController.instance.GetMusicMute(); 
			ResetMuteButtonPosition(); 
			if (Application.systemLanguage == SystemLanguage.Korean) { 
					restoreButton_KR.SetActive(true); 
					restoreButton_EN.SetActive(false); 
			} else { 
					restoreButton_KR.SetActive(false); 
					restoreButton_EN.SetActive(true); 
			} 
	 } 
 
	 /// <summary>
	 /// The setters store the flags in PlayerPrefs, and ResetMute applies them to the audio
	 /// sources. Skipping ResetMute would save the choice without it being heard.
	 /// </summary>
	 public void ConfigConfirmEvent () { 
			SoundController.instance.SetSFXMute(isSFXMute); 
			SoundController.instance.SetMusicMute(isMusicMute); 
			SoundController.instance.ResetMute(); 
	 } 
 
	 private void ResetMuteButtonPosition () { 
			Vector3 tempPosition = sfxMuteButton.localPosition; 
			tempPosition.x = isSFXMute ? buttoninActivePosition : buttonActivePosition; 
			sfxMuteButton.localPosition = tempPosition; 
 
			tempPosition = musicMuteButton.localPosition; 
			tempPosition.x = isMusicMute ? buttoninActivePosition : buttonActivePosition; 
			musicMuteButton.localPosition = tempPosition; 
	 } 
 
	 public void PressSFXMuteButton () { 
			isSFXMute = !isSFXMute; 
			ResetMuteButtonPosition(); 
	 } 
 
	 public void PressMusicMuteButton () { 
			isMusicMute = !isMusicMute; 
			ResetMuteButtonPosition(); 
	 } 
} 
