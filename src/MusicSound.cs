/*
 * Mutes or unmutes the attached AudioSource by setting its volume to 0 or 1.
 */
using UnityEngine;

public class MusicSound : MonoBehaviour
{
    public void SetMusicOnOff(bool on)
    {
        GetComponent<AudioSource>().volume = on ? 1 : 0;
    }
}
