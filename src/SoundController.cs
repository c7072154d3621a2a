/*
 * Plays named sound effects. Awake builds a name-to-clip dictionary from the inspector list, and
 * Play looks a name up and plays that clip as a one-shot on the shared AudioSource. SoundSwitch
 * toggles the global volume between 1 and 0 and saves the choice in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SoundStruct {
    public string name;
    public AudioClip sound;
}    

public class SoundController : MonoBehaviour
{
    public static SoundController myAddress;
    [SerializeField] List<SoundStruct> listSound;        //инспекторный список
    Dictionary<string, AudioClip> dataSound;        //внутренний массив
    [SerializeField] AudioSource audioSource;

    void Awake()
    {
        myAddress = this;
        LoadSound();
    }

    void LoadSound() {
        dataSound = new Dictionary<string, AudioClip>();
        if (listSound.Count == 0) {
            Debug.LogError("Error!!! Sound Controller 0 AudioClip");
            return;
        }
        foreach (var sound in listSound) {
            // Entries without a clip are skipped with an error. A repeated name makes
            // Dictionary.Add throw, which stops the loading loop.
            if (sound.sound != null)
                dataSound.Add(sound.name, sound.sound);
            else
                Debug.LogError(string.Format("Error!!! Sound Controller LoadSound {0} no", sound.name));
        }

    }

    public void Play(string nameAudio) {
        if(dataSound.ContainsKey(nameAudio))
            audioSource.PlayOneShot(dataSound[nameAudio]);
        else
            Debug.LogError(string.Format("Error!!! Sound Play {0} no", nameAudio));
    }

    public void PlayButton() {
        Play("Button");
    }

    public void SoundSwitch() {
        // Any volume other than exactly 1 switches sound on, not only 0.
        if (AudioListener.volume == 1) {
            AudioListener.volume = 0;
            PlayerPrefs.SetFloat("AudioVolume", 0);
        }
        else {
            AudioListener.volume = 1;
            PlayerPrefs.SetFloat("AudioVolume", 1);
        }
    }
}
