/*
 * Sets this object's AudioSource volume once, at Start, from SettingsPanel.SoundVolume.
 */
using UnityEngine;


public class ControlableAudioSource : MonoBehaviour
{
    private AudioSource audioRef;

    void Start()
    {
        audioRef = transform.GetComponent<AudioSource>();
        audioRef.volume = GameGUI.SettingsPanel.SoundVolume;
    }
}
