/*
 * Drives the pause menu's SFX and music mute toggles. It reads the mute flags from
 * IngameSoundController on enable and writes them back on each press. Each toggle is a knob whose
 * local x is set to 12 when muted and -12 when not.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    public Transform sfxMuteButton;
    public Transform musicMuteButton;
    float buttonActivePosition = -12f;
    float buttoninActivePosition = 12f;
    bool isSFXMute;
    bool isMusicMute;

    void OnEnable()
    {
        isSFXMute = IngameSoundController.instance.GetSFXMute();
        isMusicMute = IngameSoundController.instance.GetMusicMute();

        ResetMuteButtonPosition();
    }

    void ResetMuteButtonPosition()
    {
        Vector3 scale;

        scale = sfxMuteButton.localPosition;
        scale.x = isSFXMute ? buttoninActivePosition : buttonActivePosition;
        sfxMuteButton.localPosition = scale;

        scale = musicMuteButton.localPosition;
        scale.x = isMusicMute ? buttoninActivePosition : buttonActivePosition;
        musicMuteButton.localPosition = scale;
    }

    /// <summary>
    /// Flips the local flag, stores it in the sound controller, asks it to reapply mute, then moves
    /// the knob to match.
    /// </summary>
    public void PressSFXMuteButton()
    {
        isSFXMute = !isSFXMute;
        IngameSoundController.instance.SetSFXMute(isSFXMute);
        IngameSoundController.instance.ResetMute();
        ResetMuteButtonPosition();
    }

    public void PressMusicMuteButton()
    {
        isMusicMute = !isMusicMute;
        IngameSoundController.instance.SetMusicMute(isMusicMute);
        IngameSoundController.instance.ResetMute();
        ResetMuteButtonPosition();
    }
}
