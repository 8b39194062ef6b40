using UnityEngine;

/// <summary>
/// Plays the looping music and the one-shot sounds, each through its own AudioSource.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private AudioSource _music;
    private AudioSource _sound;

    void Awake()
    {
        _music = gameObject.AddComponent<AudioSource>();
        _music.loop = true;
        _sound = gameObject.AddComponent<AudioSource>();
    }

    // The music already playing is not restarted.
    public void PlayMusic(AudioClip clip)
    {
        if (_music.isPlaying && _music.clip == clip) return;
        _music.clip = clip;
        _music.Play();
    }

    public void PlaySound(AudioClip clip)
    {
        if (clip == null) return;
        _sound.PlayOneShot(clip);
    }

    public void SetMusicMute(bool mute)
    {
        _music.mute = mute;
    }

    public void SetSoundMute(bool mute)
    {
        _sound.mute = mute;
    }
}
