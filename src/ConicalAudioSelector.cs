using UnityEngine;
using UnityEngine.Events;

public class ConicalAudioSelector : MonoBehaviour
{
    AudioSource aSource;
    // Start is called before the first frame update
    void Start()
    {
        aSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Replaces whatever is playing, so it relies on Start having cached the AudioSource on this
    /// object.
    /// </summary>
    public void SelectAndPlayAudio(AudioClip aClip)
    {
        aSource.Stop();
        aSource.clip = aClip;

        aSource.Play();
    }
}
