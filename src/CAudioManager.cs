/*
 * Gives static access to the scene's two audio sources and three clips. Muting acts on one source,
 * the menu track replaces the music clip and plays it, and clicks and the cheat sound play as
 * one-shots on the sound source.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects, reached statically through the scene's instance.
/// </summary>
public class CAudioManager : MonoBehaviour
{
    public AudioSource _Music;
    public AudioSource _Sound;
    public AudioClip _MenuTrack;
    public AudioClip _MenuClick;
    public AudioClip _Cheat;

    /// <summary>
    /// Set by the most recent Awake and used by every static method, so none of them may run before
    /// an Awake.
    /// </summary>
    private static CAudioManager instance;

    void Awake()
    {
        instance = this;
    }

    public static void EnableMusic()
    {
        instance._Music.mute = false;
    }

    public static void MuteMusic()
    {
        instance._Music.mute = true;
    }

    public static void EnableSound()
    {
        instance._Sound.mute = false;
    }

    public static void MuteSound()
    {
        instance._Sound.mute = true;
    }

    public static void PlayMenuTrack()
    {
        instance._Music.clip = instance._MenuTrack;
        instance._Music.Play();
    }

    /// <summary>
    /// PlayOneShot leaves the source's own clip alone, so clicks can overlap.
    /// </summary>
    public static void PlayMenuClick()
    {
        instance._Sound.PlayOneShot(instance._MenuClick);
    }

    public static void PlayCheat()
    {
        instance._Sound.PlayOneShot(instance._Cheat);
    }
}
