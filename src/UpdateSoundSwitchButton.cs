/*
 * Sound toggle that restores the saved AudioVolume on Awake and switches the global AudioListener
 * volume between 0 and 1. It shows the on or off sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateSoundSwitchButton : MonoBehaviour
{
    public Image spr;
    public Sprite SoundON;
    public Sprite SoundOFF;

    void Awake()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("AudioVolume",1);
        UpdateButton();

    }

    public void UpdateButton()
    {
        // Only exactly 1 counts as on. A saved value such as 0.5 shows the off sprite, and Switch
        // then sets the volume to 1.
        if(AudioListener.volume ==1)
        {
            spr.sprite = SoundON;
        }
        else
        {
            spr.sprite = SoundOFF;
        }
    }
    public void Switch()
    {
        if (AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
        }
        else
        {

            AudioListener.volume = 1;
        }
        UpdateButton();

    }
}
