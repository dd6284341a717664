/*
 * Plays audioClips in order on the attached AudioSource, starting the next clip whenever playback
 * stops while audioReady is true. After a part with fireEvent set finishes, LateUpdate clears
 * audioReady and fires its eventName through the sibling CustomEventHolder, which pauses playback
 * until SetAudioReady(true) is called.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour
{
    private bool audioReady = false;
    private CustomEventHolder customEventHolder;
    private AudioSource aSource;
    public AudioPart[] audioClips;
    private AudioPart currentAudiopart;
    private int currentIndex;

    public void PlayAudio()
    {
        if (audioClips == null || currentIndex >= audioClips.Length) {
            return;
        }
        aSource.clip = audioClips[currentIndex].audioClip;
        aSource.Play();
        // Keeps the part just started, then advances the index, so past the last clip PlayAudio
        // does nothing.
        currentAudiopart = audioClips[currentIndex++];
    }


    private void LateUpdate()
    {
        if (!aSource.isPlaying && currentAudiopart.fireEvent && audioReady)
        {
            audioReady = false;
            customEventHolder.FireEvent(currentAudiopart.eventName);
            // Clears the flag only on this struct copy, not on the audioClips entry.
            currentAudiopart.fireEvent = false;
        } else if (audioReady && !aSource.isPlaying) {
            PlayAudio();
        }
    }

    public void SetAudioReady(bool value) {
        audioReady = value;
    }

    void Start()
    {
        aSource = GetComponent<AudioSource>();
        customEventHolder = GetComponent<CustomEventHolder>();
    }

    void Update()
    {

    }

    [System.Serializable]
    public struct AudioPart
    {
        public string audioName;
        public AudioClip audioClip;
        public bool fireEvent;
        public string eventName;
    }
}
