/*
 * Loads, applies and saves the game's settings (quality level, master volume, background music and
 * sound effects) through PlayerPrefs. Saved values are read in `Awake` and again on each enable,
 * where the sliders are then aligned with what the engine really uses. Volume and both music
 * switches are saved as soon as they change, while quality takes effect only through `Apply`,
 * which also writes every value. Background music goes through `BackgroundMusicManager` and
 * effects through the `PlaySound` singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

	public Slider VideoQuality;
	public Slider AudioVolume;
    public GameObject MusicOn;
    public GameObject MusicOff;
    public GameObject MusicEffectsOn;
    public GameObject MusicEffectsOff;
    public Toggle BackgroundMusic;
	public Toggle SoundEffects;

    private const string PlayerPrefsVideoQuality = "VideoQuality";
    private const string PlayerPrefsAudioVolume = "AudioVolume";
    private const string PlayerPrefsBackgroundMusic = "BackgroundMusic";
    private const string PlayerPrefsMusicEffects = "MusicEffects";

    void SetQuality()
	{
		// The slider value is truncated to an int, e.g. 2.7 selects quality level 2.
		QualitySettings.SetQualityLevel ((int)VideoQuality.value);
	}

	public void SetAudio()
	{
		AudioListener.volume = AudioVolume.value;
		PlayerPrefs.SetFloat (PlayerPrefsAudioVolume, AudioVolume.value);
		PlayerPrefs.Save ();
	}

	private void SetSliders()
	{
		// Prefs are applied to the engine first so the sliders below show the stored values rather
		// than earlier unsaved slider positions.
		ReadPlayerPrefs ();

		AudioVolume.value = AudioListener.volume;
		VideoQuality.value = QualitySettings.GetQualityLevel ();
	}

	private void ReadPlayerPrefs()
	{
		// If no volume is saved, the current listener volume is the fallback, so the first run
		// leaves volume unchanged.
		AudioListener.volume = PlayerPrefs.GetFloat (PlayerPrefsAudioVolume, AudioListener.volume);
		QualitySettings.SetQualityLevel (PlayerPrefs.GetInt (PlayerPrefsVideoQuality, QualitySettings.GetQualityLevel ()));

        // A missing key defaults to 1, so music and effects start on for a new player.
        if (PlayerPrefs.GetInt(PlayerPrefsBackgroundMusic, 1) == 1)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
            BackgroundMusic.isOn = true;

            // Music is started only when it isn't already playing, so enabling the menu doesn't
            // restart the track.
            if (BackgroundMusicManager.Instance != null && !BackgroundMusicManager.Instance.IsBackgroundMusicOn())
            {
                BackgroundMusicManager.Instance.PlayBackgroundMusic();
            }
        }
        else
        {
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
            BackgroundMusic.isOn = false;
            // Unlike the on branch, stopping needs no playing check; a missing manager is just
            // skipped.
            if (BackgroundMusicManager.Instance != null)
            {
                BackgroundMusicManager.Instance.StopBackgroundMusic();
            }
        }

        if (PlayerPrefs.GetInt(PlayerPrefsMusicEffects, 1) == 1)
        {
            MusicEffectsOff.SetActive(false);
            MusicEffectsOn.SetActive(true);
            SoundEffects.isOn = true;
            PlaySound.Instance.AreEffectsOn = true;
        }
        else
        {
            MusicEffectsOff.SetActive(true);
            MusicEffectsOn.SetActive(false);
            SoundEffects.isOn = false;
            PlaySound.Instance.AreEffectsOn = false;
        }
    }



    private void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt(PlayerPrefsVideoQuality, QualitySettings.GetQualityLevel());
        PlayerPrefs.SetFloat(PlayerPrefsAudioVolume, AudioVolume.value);
        // Effects are saved from which icon is active and music from the manager's real state, not
        // from the toggles.
        PlayerPrefs.SetInt(PlayerPrefsMusicEffects, MusicEffectsOn.activeSelf ? 1 : 0);
        // Expects `BackgroundMusicManager.Instance` to exist; this call has no null check.
        PlayerPrefs.SetInt(PlayerPrefsBackgroundMusic, BackgroundMusicManager.Instance.IsBackgroundMusicOn() ? 1 : 0);

        PlayerPrefs.Save();
    }

    public void SetBackgroundMusicOn()
    {
        BackgroundMusicManager.Instance.PlayBackgroundMusic();
        PlayerPrefs.SetInt(PlayerPrefsBackgroundMusic, 1);
        PlayerPrefs.Save();
    }

    public void SetBackgroundMusicOff()
    {
        BackgroundMusicManager.Instance.StopBackgroundMusic();
        PlayerPrefs.SetInt(PlayerPrefsBackgroundMusic, 0);
        PlayerPrefs.Save();
    }

    public void SetMusicEffectOn()
    {
        PlaySound.Instance.AreEffectsOn = true;
        PlayerPrefs.SetInt(PlayerPrefsMusicEffects, 1);
        PlayerPrefs.Save();
    }

    public void SetMusicEffectOff()
    {
        PlaySound.Instance.AreEffectsOn = false;
        PlayerPrefs.SetInt(PlayerPrefsMusicEffects, 0);
        PlayerPrefs.Save();
    }

    public void Revert()
    {
    }

    public void Apply()
    {
        // Quality is applied before saving so `SavePlayerPrefs` stores the newly selected level.
        SetQuality();
        SetAudio();
        SavePlayerPrefs();
    }

    void OnEnable()
    {
        SetSliders();
    }

    void Awake()
    {
        ReadPlayerPrefs();
    }
}
