/*
 * Plays a fixed song picked by index at start, or, without selectSong, steps through songs on each
 * ChangeSong call.
 */
using UnityEngine;

public class MusicSwapper : MonoBehaviour
{
    public AudioSource aSource;
    public AudioClip[] songs;
    public bool selectSong;
    int currentIndex = 0;
    public int selectedSong;
    // Start is called before the first frame update
    void Start()
    {
        if(selectSong)
        {
         
                aSource.clip = songs[selectedSong];

            aSource.Play();
        }
    }

    public void ChangeSong()
    {
        if(selectSong)
        {
            return;
        }

        aSource.Stop();

        // Plays the current index, then advances it; the check below wraps past the last song to
        // the first.
        aSource.clip = songs[currentIndex++];

        aSource.Play();

        if(currentIndex >= songs.Length)
        {
            currentIndex = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
