/*
 * Ties an AudioSource's looping to whether this object's Renderer is on screen: becoming visible
 * starts playback, and becoming invisible only clears loop, so the current pass still finishes.
 */
using UnityEngine;

public class CheckVisibility : MonoBehaviour 
{
    public AudioSource audioSourceRef;
	// Use this for initialization
    void Awake()
    {
        if (audioSourceRef == null)
        {
            // Falls back to the parent's AudioSource when none is assigned.
            audioSourceRef = transform.parent.GetComponent<AudioSource>();
        }

        if (transform.GetComponent<Renderer>().isVisible)
        {
            audioSourceRef.Play();
            audioSourceRef.loop = true;
        }
    }

    void OnBecameVisible()
    {
        if (!audioSourceRef.isPlaying)
        {
            audioSourceRef.Play();
        }
        audioSourceRef.loop = true;
    }

    void OnBecameInvisible()
    {
        audioSourceRef.loop = false;
    }
}
