/*
 * Plays clips loaded by name from Resources/Sounds on one AudioSource made on first use. PlaySound
 * replaces the source's clip, so a new sound cuts off the one playing, while the click is a
 * one-shot layered over it.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, AudioClips under Resources/Sounds, on one AudioSource kept across level
/// loads.
/// </summary>
public static class SoundManager
{
    private static AudioSource source;

    private static AudioSource Source
    {
        get
        {
            // Unity's null check is also true for a destroyed object, so the source is made again
            // then.
            if (source == null)
            {
                GameObject go = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(go);
                source = go.AddComponent<AudioSource>();
            }
            return source;
        }
    }

    public static void PlayBtnClick()
    {
        Source.PlayOneShot(Resources.Load("Sounds/btn_click", typeof(AudioClip)) as AudioClip);
    }

    public static void PlaySound(string name)
    {
        Source.clip = Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip;
        Source.Play();
    }

    public static void StopEverythingVoice()
    {
        Source.Stop();
    }

    public static void StopSequencePlay()
    {
        Source.Stop();
    }
}
