using UnityEngine;

/// <summary>
/// Plays the background music; the sound button turns music and sound off and on together.
/// </summary>
public class SoundManager : Singleton<SoundManager> {

    AudioSource musicSource;

    bool soundOpen = true;
    public bool SoundOpen {
        get {
            return soundOpen;
        }
    }

    /// <summary>
    /// Plays the clip Resources/Sound/name.
    /// </summary>
    public void PlayMusic(string name, bool loop, float volume) {
        if (null == musicSource) {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        musicSource.clip = Resources.Load<AudioClip>("Sound/" + name);
        musicSource.loop = loop;
        musicSource.volume = volume;
        musicSource.Play();
    }

    public void StopMusic() {
        musicSource.Stop();
    }

    public void ResumeMusic() {
        musicSource.Play();
    }

    public void StopSound() {
        soundOpen = false;
    }

    public void ResumeSound() {
        soundOpen = true;
    }
}
