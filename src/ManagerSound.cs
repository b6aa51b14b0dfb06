/*
 * Keeps one sound-effects player alive across scenes and plays button sounds through it. Awake
 * lets a newly loaded duplicate remove itself, and Start keeps the survivor alive and creates its
 * audio source. Each play method checks the sound setting before firing a one-shot.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerSound : MonoBehaviour
{
    public AudioClip btnClick;
    public AudioClip btnGameStart;

    private AudioSource soundManagerAS;

    public virtual void Awake()
    {
        var destroySoundObjects = GameObject.FindGameObjectsWithTag("GameSound");


        // Exactly two tagged objects means this is the copy from a reloaded scene, so it removes
        // itself.
        if (destroySoundObjects.Length == 2)
        {
            print("----------------------====== DELETE Sound ======-------------");
            Destroy(gameObject);
            return;
        }

        print("----------------------====== Sound ======-------------");
    }

    public virtual void Start()
    {
        print("----------------------====== START Sound ======-------------");
        DontDestroyOnLoad(gameObject);
        InitializeSound();
    }

    public virtual void InitializeSound()
    {
        print("----------------------====== INITIALIZING Sound ======-------------");
        PlayBackgroundSound();
    }

    public virtual void Update()
    {
    }

    public virtual void PlayBackgroundSound()
    {
        // Clips are only fired on this source with PlayOneShot, so it needs no clip of its own.
        soundManagerAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
        soundManagerAS.loop = true;
        soundManagerAS.volume = SettingsGame.GetSoundVolume();
    }

    public virtual void BtnClickSoundPlay()
    {
        if (SettingsGame.GetIsSound()) soundManagerAS.PlayOneShot(btnClick);
    }

    public virtual void BtnGameStartSoundPlay()
    {
        if (SettingsGame.GetIsSound()) soundManagerAS.PlayOneShot(btnGameStart);
    }
}
