using UnityEngine;

/// <summary>
/// The example's sound button, standing for the game's UI that calls GUISoundManager.ToggleSound
/// (not among these scripts): a click on it toggles all sound and prints the listener's volume.
/// </summary>
public class SoundButton : MonoBehaviour
{
    void OnMouseUpAsButton()
    {
        GUISoundManager.ToggleSound();
        Debug.Log("Sound " + (GUISoundManager.isSoundOn ? "on" : "off") + ", AudioListener.volume " + AudioListener.volume);
    }
}
