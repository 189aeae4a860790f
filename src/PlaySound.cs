/*
 * A scene-wide sound hub: other scripts reach it through the static Instance set in Awake and call
 * a Play method for a game event. Most events own an array of AudioSources; one of them is picked
 * at random and plays its own clip as a one-shot. Button events each use a single source. Every
 * Play method is gated by AreEffectsOn, which is read from player prefs at wake-up. The lightning
 * and shield players also remember the source they used, so the matching Stop method can cut that
 * sound off.
 */
using System;
using UnityEngine;

/// <summary>
/// This class holds all sounds for the game. If the clip was defined as random, additional PlayRandom[...] method was created that goes with it.
/// </summary>
public class PlaySound : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null for any caller that runs before this component wakes, and a
    /// later waking instance replaces it.
    /// </summary>
    public static PlaySound Instance;

    public AudioSource[] HitAudioSources;
    public AudioSource[] SideMoveAudioSources;
    public AudioSource[] StepsAudioSources;
    public AudioSource[] KidsAudioSources;
    public AudioSource[] WhooshAudioSources;

    //Weapons
    public AudioSource[] RocketLauncherWeaponSources;
    public AudioSource[] LightningWeaponSources;
    public AudioSource[] ForceFieldWeaponSources;
    public AudioSource[] ShieldWeaponSources;
    public AudioSource[] MultiRocketLauncherWeaponSources;
    public AudioSource[] LaserWeaponSources;

    //Explostions
    public AudioSource[] ExplosionByRocketSources;
    public AudioSource[] ExplosionByShield;
    public AudioSource[] ExplosionByLaser;
    public AudioSource[] CollectCoinSources;

    public AudioSource ButtonSwitchRobotChoose;
    public AudioSource ButtonBuyRobot;
    public AudioSource ButtonAccept;
    public AudioSource ButtonClick;

    /// <summary>
    /// Last source picked by the shield player, and below it the lightning player. Each is null
    /// until its first play, and the Stop methods do nothing while it is null.
    /// </summary>
    private AudioSource shield;
    private AudioSource lightning;

    /// <summary>
    /// Whether effect sounds play at all. Every Play method checks it; the Stop methods do not.
    /// </summary>
    public bool AreEffectsOn { get; set; }


    private void Awake()
    {
        Instance = this;
        // The key defaults to 1 when it was never saved, so effects start on. Only a stored 1
        // counts as on.
        AreEffectsOn = ToBool(PlayerPrefs.GetInt("MusicEffects", 1));
    }

    /// <summary>
    /// Picks one source at random and plays its clip over whatever that source is already playing.
    /// Random.Range with ints excludes the upper bound, so three sources give index 0, 1 or 2. An
    /// empty array gives index 0 and throws.
    /// </summary>
    private void PlayRandomSource(AudioSource[] audioSources)
    {
        if (AreEffectsOn)
        {
            int randomIndex = UnityEngine.Random.Range(0, audioSources.Length);

            audioSources[randomIndex].PlayOneShot(audioSources[randomIndex].clip);
        }
    }

    #region NOT Weapons
    public void PlayRandomWhooshSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(WhooshAudioSources);
    }

    public void PlayRandomHitSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(HitAudioSources);
    }

    public void PlayRandomKidSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(KidsAudioSources);
    }

    public void PlayRandomSideMoveSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(SideMoveAudioSources);
    }

    public void PlayRandomStepsSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(StepsAudioSources);
    }
    #endregion

    #region Weapons



    public void PlayRandomRocketLauncherWeaponSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(RocketLauncherWeaponSources);
    }

    public void PlayRandomLightningWeaponSound()
    {
        if (AreEffectsOn)
        {
            int randomIndex = UnityEngine.Random.Range(0, LightningWeaponSources.Length);

            LightningWeaponSources[randomIndex].PlayOneShot(LightningWeaponSources[randomIndex].clip);
            // Kept so StopLightningWeaponSound can silence this same source later.
            lightning = LightningWeaponSources[randomIndex];
        }
    }

    public void StopLightningWeaponSound()
    {
        // Stops only the source remembered from the last lightning play; other lightning sources
        // keep playing.
        if (lightning != null && lightning.isPlaying)
        {
            lightning.Stop();
        }
    }

    public void PlayRandomForceFieldWeaponSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(ForceFieldWeaponSources);
        }
    }

    public void PlayRandomShieldWeaponSound()
    {
        if (AreEffectsOn)
        {
            int randomIndex = UnityEngine.Random.Range(0, ShieldWeaponSources.Length);
            ShieldWeaponSources[randomIndex].PlayOneShot(ShieldWeaponSources[randomIndex].clip);
            shield = ShieldWeaponSources[randomIndex];
        }
    }

    public void StopShieldWeaponSound()
    {
        if (shield != null && shield.isPlaying)
        {
            shield.Stop();
        }
    }

    public void PlayRandomMultiRocketLauncherSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(MultiRocketLauncherWeaponSources);
        }
    }

    public void PlayRandomLaserWeaponSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(LaserWeaponSources);
        }
    }

    public void PlayRandomExplosionByRocketSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(ExplosionByRocketSources);
        }
    }

    public void PlayRandomExplosionByShieldSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(ExplosionByShield);
        }
    }

    public void PlayRandomExplosionByLaserSound()
    {
        if (AreEffectsOn)
        {
            PlayRandomSource(ExplosionByLaser);
        }
    }
    #endregion

    #region Button sounds

    public void PlayButtonClickSound()
    {
        if (AreEffectsOn)
            ButtonClick.PlayOneShot(ButtonClick.clip);
    }

    public void PlayButtonAcceptSound()
    {
        if (AreEffectsOn)
            ButtonAccept.PlayOneShot(ButtonAccept.clip);
    }

    public void PlayButtonBuyRobotSound()
    {
        if (AreEffectsOn)
            ButtonBuyRobot.PlayOneShot(ButtonBuyRobot.clip);
    }

    public void PlayButtonSwitchRobotChooseSound()
    {
        if (AreEffectsOn)
            ButtonSwitchRobotChoose.PlayOneShot(ButtonSwitchRobotChoose.clip);
    }

    #endregion Button sounds

    #region Collect Items

    public void PlayCollectCoinRandomSound()
    {
        if (AreEffectsOn)
            PlayRandomSource(CollectCoinSources);
    }
    #endregion

    /// <summary>
    /// Maps the stored int to a flag: 1 is true, while 0 or any other value, such as 2, is false.
    /// </summary>
    private bool ToBool(int number)
    {
        return number == 1;
    }
}
