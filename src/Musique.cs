using UnityEngine;

public class Musique : MonoBehaviour
{
    public AudioSource musique_fond;
    // Update is called once per frame
    void Update()
    {
        // Follows timeScale every frame, so pausing via timeScale 0 also pauses the music.
        if(Time.timeScale != 0)
        {
            musique_fond.UnPause();
        }

        else
        {
            musique_fond.Pause();
        }
    }
}
