/*
 * Holds the game's audio clips and two sources. Start picks the background music by the active
 * scene's name, and other scripts find this object by its tag and call PlaySFX with one of its
 * public clips.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioSource SfxSource;


    public AudioClip Checkpoint;
    public AudioClip background;
    public AudioClip bubbleshoot;
    public AudioClip rechargebubbleshoot;
    public AudioClip bumper;
    public AudioClip luciole;
    public AudioClip frogJump;
    public AudioClip esquiveDroite;
    public AudioClip esquiveGauche;
    public AudioClip ouch;
    public AudioClip punch;
    public AudioClip backgroundBoss;
    public AudioClip bouton;

    private void Start()
    {
        // Scenes other than these two leave musicSource as it was set in the inspector.
        if (SceneManager.GetActiveScene().name == "BossFight")
        {
            musicSource.clip = backgroundBoss;
            musicSource.Play();
        }

        else if (SceneManager.GetActiveScene().name == "LD_GameJam")
        {
            musicSource.clip = background;
            musicSource.Play();
        }    
    }

    public void PlaySFX(AudioClip clip)
    {
        // PlayOneShot lets several effects overlap on one source without cutting each other off.
        SfxSource.PlayOneShot(clip);
    }
}
