/*
 * Restores the saved sound setting on Awake and toggles it on demand. The toggle pauses the global
 * AudioListener, saves the choice in PlayerPrefs and swaps the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour{
    public Sprite soundOn;
    public Sprite SoundOf;
    public Button soundButton;

    private void Awake()
    {
        // A missing key defaults to 1, so sound is on at first launch.
        if (PlayerPrefs.GetInt("SoundOnOrOff", 1) == 0)
        {
            AudioListener.pause = true;
            soundButton.GetComponent<Image>().sprite = SoundOf;
        }
        else
        {

            AudioListener.pause = false;
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
    }

    public void SoundOnOffSprite()
    {
        // Decides from the live pause state rather than the saved value, so a pause set elsewhere
        // in the app also affects which way the toggle goes.
        if (AudioListener.pause == true)
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("SoundOnOrOff", 1);         
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("SoundOnOrOff", 0);
            AudioListener.pause = true;
            soundButton.GetComponent<Image>().sprite = SoundOf;
        }
    }
}
