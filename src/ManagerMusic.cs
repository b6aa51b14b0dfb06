/*
 * Keeps one music player alive across scenes and drives the menu, gameplay, engine-linked and skid
 * audio. Awake lets a newly loaded duplicate remove itself. Start keeps the survivor alive through
 * scene loads and builds its audio sources. Later calls switch, pause or reshape what those
 * sources play. Each method that starts a clip checks the sound setting first, and the main
 * source's volume and pitch follow the car's engine through ChangeBgMusicVolume.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerMusic : MonoBehaviour
{
    public AudioClip backgroundMusic;
    public AudioClip backgroundMusicGamePlay;

    public AudioClip carMusic;
    public AudioClip skidMusic;
    private AudioSource backgroundMusicAS;
    private AudioSource backgroundMusicGamePlayAS;
    private AudioSource carMusicAS;
    private AudioSource skidMusicAS;
    [NonSerialized] public static float carSoundPitch;

    public virtual void Awake()
    {
        // A copy carried over from an earlier scene plus the one just loaded gives a count of
        // exactly two. The object running Awake is then the new one, so it removes itself and the
        // older one keeps playing. Any other count keeps this object.
        var destroyMusicObjects = GameObject.FindGameObjectsWithTag("GameMusic");


        if (destroyMusicObjects.Length == 2)
        {
            print("----------------------====== DELETE Music ======-------------");
            Destroy(gameObject);
            return;
        }

        print("----------------------====== Music ======-------------");
    }

    public virtual void Start()
    {
        print("----------------------====== START Music ======-------------");
        // Keeps this object, and the audio sources later added to it, alive through scene loads.
        DontDestroyOnLoad(gameObject);
        InitializeMusic();
    }

    public virtual void Update()
    {
    }

    public virtual void InitializeMusic()
    {
        print("----------------------====== INITIALIZING Music ======-------------");
        carSoundPitch = 0;
        PlayBackgroundMusic();
        PlaySkiddingSound();
    }

    public virtual void PlayBackgroundMusic()
    {
        // Adds two looping sources to this object: the main one for menu or engine-linked music,
        // and a second one for gameplay music. Both take the music volume from settings, and
        // nothing is played here.
        backgroundMusicAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
        backgroundMusicAS.loop = true;
        backgroundMusicAS.clip = backgroundMusic;
        backgroundMusicAS.playOnAwake = true;
        backgroundMusicAS.volume = 1;

        backgroundMusicGamePlayAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
        backgroundMusicGamePlayAS.loop = true;

        backgroundMusicGamePlayAS.playOnAwake = true;
        backgroundMusicGamePlayAS.volume = backgroundMusicAS.volume;

        backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
        backgroundMusicGamePlayAS.volume = backgroundMusicAS.volume;
    }

    public virtual void PlayBgMusic()
    {
        // Skips when sound is off or the track is already playing, so repeated calls don't restart
        // it.
        if (SettingsGame.GetIsSound() && !backgroundMusicAS.isPlaying)
        {
            backgroundMusicAS.clip = backgroundMusic;
            backgroundMusicAS.Play();
        }
    }

    public virtual void StopBgMusic()
    {
        if (backgroundMusicAS.isPlaying)
        {
            backgroundMusicAS.Pause();
            backgroundMusicGamePlayAS.Pause();
        }
    }

    public virtual bool IsPlayingMusic()
    {
        return backgroundMusicAS.isPlaying;
    }

    public virtual void ChangeBgMusic(int flag)
    {
        // Flag 1 restores menu music at normal pitch and the settings volume. Flag 2 puts the car
        // clip on the main source, silent at pitch 0.65 until ChangeBgMusicVolume shapes it, and
        // starts the gameplay track on the second source. Other flags, or sound off, change
        // nothing.
        if (SettingsGame.GetIsSound())
            if (flag == 1)
            {
                backgroundMusicGamePlayAS.Stop();
                backgroundMusicAS.Stop();
                backgroundMusicAS.clip = backgroundMusic;
                backgroundMusicAS.pitch = 1;
                backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
                backgroundMusicAS.Play();
            }
            else if (flag == 2)
            {
                backgroundMusicAS.Stop();
                backgroundMusicAS.volume = 0;
                backgroundMusicAS.pitch = .65f;
                backgroundMusicAS.clip = carMusic;
                backgroundMusicAS.Play();
                backgroundMusicGamePlayAS.Stop();
                backgroundMusicGamePlayAS.clip = backgroundMusicGamePlay;
                backgroundMusicGamePlayAS.Play();
            }
    }

    public virtual void ChangeBgMusicVolume(float carPitch)
    {
        // PlayerCar_Script keeps the incoming value between 1 and 2. A value of 1.5 gives volume
        // 0.8 and pitch 0.7.
        backgroundMusicAS.volume = carPitch - .7f;
        backgroundMusicAS.pitch = carPitch - .8f;
    }

    public virtual void PlaySkiddingSound()
    {
        skidMusicAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
        skidMusicAS.loop = true;
        skidMusicAS.pitch = .7f;
        skidMusicAS.clip = skidMusic;
        skidMusicAS.volume = .1f;
    }

    public virtual void PlaySkidSound()
    {
        // The 0.03 is a scale on top of the source's own 0.1 volume.
        if (SettingsGame.GetIsSound()) skidMusicAS.PlayOneShot(skidMusic, 0.03f);
    }
}
