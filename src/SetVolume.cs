/*
 * Links a volume slider to one mixer parameter, music or sound effects. It loads the slider's
 * start value from PlayerPrefs and saves each change back.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider slider;
    public float vol;
    public bool MainMenu;
    public bool music = false;

    private float sliderVal;

    /// <summary>
    /// Both branches load the same key into the slider; outside the main menu the value is also
    /// kept in vol, and in it in sliderVal.
    /// </summary>
    void Start()
    {
        if (MainMenu == false)
        {
            if (music)
            {
                // A missing key reads as 1, full volume.
                vol = PlayerPrefs.GetFloat("Music", 1);
                slider.value = vol;
            }
            else
            {
                vol = PlayerPrefs.GetFloat("Audio", 1);
                slider.value = vol;
            }
        }
        else if (music)
        {
            sliderVal = PlayerPrefs.GetFloat("Music", 1);
            slider.value = sliderVal;
        }
        else
        {
            sliderVal = PlayerPrefs.GetFloat("Audio", 1);
            slider.value = sliderVal;
        }
    }
    public void SetLevel(float sliderValue)
    {
        if (music == true)
        {
            // The slider value becomes decibels: 1 gives 0 dB, 0.5 about -6 dB and 0.1 gives -20
            // dB, while 0 gives negative infinity from Log10; the raw slider value is what gets
            // saved.
            vol = Mathf.Log10(sliderValue) * 20;
            sliderVal = vol;
            mixer.SetFloat("MusicVol", vol);
            PlayerPrefs.SetFloat("Music", sliderValue);
        }
        else
        {
            vol = Mathf.Log10(sliderValue) * 20;
            sliderVal = vol;
            mixer.SetFloat("SoundFX", vol);
            PlayerPrefs.SetFloat("Audio", sliderValue);
        }
    }
}
