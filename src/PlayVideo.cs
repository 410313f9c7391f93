/*
 * Plays a MovieTexture on this object's RawImage with its sound through the required AudioSource,
 * then returns to the Menu scene when the movie ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour
{
    public MovieTexture movie;
    private AudioSource audio;


    private void Start()
    {
        GetComponent<RawImage>().texture = movie;
        audio = GetComponent<AudioSource>();
        audio.clip = movie.audioClip;
        movie.Play();
        audio.Play();
    }

    private void Update()
    {
        // Return skips to the menu only while the movie is playing; after it stops, the check
        // below does so anyway.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (movie.isPlaying == true)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        if(movie.isPlaying == false)
        {
            SceneManager.LoadScene("Menu");
        }
    }
}
