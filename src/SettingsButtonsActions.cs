using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This class handles settings buttons inputs
/// </summary>
public class SettingsButtonsActions : MonoBehaviour
{
	public Image muteMusicImage;
    public Image muteSoundImage;
    public Texture musicTexture;
    public Texture mutedMusicTexture;
    public Texture soundTexture;
    public Texture mutedSoundTexture;
	// Use this for initialization
	void Start ()
    {
        // Sync both icons with the current volumes so the panel shows the right state before any
        // toggle.
        UpdateMusicImageSprite();
        UpdateSoundImageSprite();
    }

    #region Event Functions

    /// <summary>
    /// shows the settings dialog
    /// </summary>
    public void ShowSettingsDialog()
    {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// This function toggles the music mute
    /// </summary>
    public void ToggleMusicVolume()
    {
        // Assumes the volume is either 0 or 1: 1 becomes 0 (muted) and 0 becomes 1 (full).
        float volume = 1f - MusicBase.GetVolume();
        MusicBase.SetVolume(volume);
        UpdateMusicImageSprite();
    }

    /// <summary>
    /// This function toggles the sound effects mute
    /// </summary>
    public void ToggleSoundVolume()
    {
        float volume = 1f - SoundBase.GetVolume();
        SoundBase.SetVolume(volume);
        UpdateSoundImageSprite();
    }

    #endregion

    #region Event Utility Functions
    /// <summary>
    /// this updates the image sprite on the music image based off the current music volume
    /// </summary>
    void UpdateMusicImageSprite()
    {
        // Only an exact 0 counts as muted; any other volume shows the unmuted icon.
        if (MusicBase.GetVolume() == 0)
        {
            // The cast needs a Texture2D assigned; another Texture type throws
            // InvalidCastException.
            muteMusicImage.overrideSprite = UtilsUnity.CreateSpriteFromTexture((Texture2D)mutedMusicTexture);
        }
        else
        {
            muteMusicImage.overrideSprite = UtilsUnity.CreateSpriteFromTexture((Texture2D)musicTexture);
        }
    }

    /// <summary>
    /// this updates the image sprite on the sound image based off the current sound volume
    /// </summary>
    void UpdateSoundImageSprite()
    {
        if (SoundBase.GetVolume() == 0)
        {
            muteSoundImage.overrideSprite = UtilsUnity.CreateSpriteFromTexture((Texture2D)mutedSoundTexture);
        }
        else
        {
            muteSoundImage.overrideSprite = UtilsUnity.CreateSpriteFromTexture((Texture2D)soundTexture);
        }
    }
    #endregion
}
