using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ConicalAudioEventSystem : ConicalEventSystem
{


    [Header(" Audio Properties ")]
    public AudioSource aSource;
    public AudioClip aClip;
    public AudioClip[] aClips;
    public bool hasMultipleAudioClips;
    bool clipStarted;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(hasMultipleAudioClips)
        {
            foreach(AudioClip aClip in aClips)
            {
                CheckAudioPlaying(aClip);
            }
        }
        else
        {
            CheckAudioPlaying(aClip);
        }
    }

    public void CheckAudioPlaying(AudioClip aClipTemp)
    {
        // Matches once the source has been seen playing this clip and has stopped, so not before
        // playback has started.
        if ((aSource.clip == aClipTemp) && aSource.isPlaying)
        {
            clipStarted = true;
        }
        if ((aSource.clip == aClipTemp) && (!eventInvoked) && (!aSource.isPlaying) && clipStarted)
        {
            eventInvoked = true;
            StartCoroutine(WaitAndPlay());
            // Disabling the component stops the Update polling, but the coroutine already started
            // keeps running.
            enabled = false;
        }
    }

    IEnumerator WaitAndPlay()
    {
        // Waits one second after the clip ends before the follow-up event.
        yield return new WaitForSeconds(1);
        animEvent.Invoke();
    }
}
