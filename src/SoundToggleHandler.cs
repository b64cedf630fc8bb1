/*
 * Shows the saved sound preference in a Toggle, where checked means muted, and on change sets the
 * global volume and saves 0 for muted or 1 for sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleHandler : MonoBehaviour
{
    void Start()
    {
        GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("SoundSetting", 1) == 0; //default = 1 thus on
    }

    public void SetAudio(bool state)
    {
        if (state) //means volume 0
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("SoundSetting", 0);
        }
        else //means volume 1
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("SoundSetting", 1);
        }
    }
}
