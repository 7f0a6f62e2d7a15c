using UnityEngine;

/// <summary>
/// Plays the game's sounds, loaded from Resources, on its own AudioSources.
/// </summary>
public class SoundManager : MonoBehaviour
{
    internal static SoundManager instance;
    internal AudioSource fx_source;
    internal AudioSource long_source;

    void Awake()
    {
        instance = this;
        fx_source = gameObject.AddComponent<AudioSource>();
        long_source = gameObject.AddComponent<AudioSource>();
        long_source.loop = true;
    }

    /// <summary>
    /// A one-shot sound plays over the one before; otherwise it replaces it.
    /// </summary>
    public static void PlayFX(string name, bool one_shot = false)
    {
        AudioSource source = instance.fx_source;
        source.clip = Resources.Load<AudioClip>("Sounds/" + name);
        if (one_shot)
        {
            source.PlayOneShot(source.clip);
        }
        else
        {
            source.Play();
        }
    }

    /// <summary>
    /// Loops until StopLongFX.
    /// </summary>
    public static void PlayLongFX(string name)
    {
        instance.long_source.clip = Resources.Load<AudioClip>("Sounds/" + name);
        instance.long_source.Play();
    }

    public static void StopLongFX()
    {
        instance.long_source.Stop();
    }
}
