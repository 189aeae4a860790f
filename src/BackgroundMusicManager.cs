/*
 * Wraps one AudioSource so other code can start, stop or query background music through the static
 * Instance.
 */
using UnityEngine;

/// <summary>
/// Plays and stops the game's background music.
/// </summary>
public class BackgroundMusicManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so each newly awakened manager replaces the previous one.
    /// </summary>
    public static BackgroundMusicManager Instance;

    public AudioSource BackgroundMusic;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayBackgroundMusic()
    {
        BackgroundMusic.Play();
    }

    public void StopBackgroundMusic()
    {
        BackgroundMusic.Stop();
    }

    public bool IsBackgroundMusicOn()
    {
        return BackgroundMusic.isPlaying;
    }
}
