/*
 * Plays the assigned clip each time this object is enabled, keeping a preview image shown until
 * one second after playback starts. When the clip ends or the close button is pressed, playback
 * pauses and rewinds one frame later, and two frames after that the video canvas hides and the
 * next step shows. With no clip assigned, Awake switches straight to the next step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;
using UnityEngine.UI;

public class VideoStartControl : MonoBehaviour
{
    public VideoPlayer videoPlayerRef;
    public VideoClip videoClipRef;
    public GameObject canvas;
    public GameObject nextStep;
    public Image preview;
	
    void Awake()
    {
        if(videoClipRef == null)
        {
            canvas.SetActive(false);
            nextStep.SetActive(true);
        }

        videoPlayerRef.clip = videoClipRef;
        videoPlayerRef.loopPointReached += OnVideoDone;
    }

    void OnEnable()
    {
        preview.enabled = true;
        StartCoroutine(StartVideo());
    }

    IEnumerator StartVideo()
    {
        videoPlayerRef.Prepare();
        while (!videoPlayerRef.isPrepared)
            yield return null;
        videoPlayerRef.Play();
        yield return new WaitForSeconds(1f);
        preview.enabled = false;
    }

    void OnVideoDone(VideoPlayer source)
    {
        OnCloseButton();
    }

    public void OnCloseButton()
    {
        StartCoroutine(DelayStop());
    }

    IEnumerator DelayStop()
    {
        yield return null;
        videoPlayerRef.Pause();

        videoPlayerRef.time = 0;
        yield return null;
        yield return null;
        canvas.SetActive(false);
        nextStep.SetActive(true);
    }
}
