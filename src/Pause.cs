/*
 * Runs an in-game pause menu: Escape opens it and freezes time, and its buttons resume play, load
 * a named scene, or stop and restart the background music. Every action first plays a button sound
 * through the AudioManager found in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Pour la mise en pause des boutons 
public class Pause : MonoBehaviour
{
    public GameObject pause_menu;
    public GameObject StopSounds;
    public GameObject GoSounds;
    public Button Play;
    public Button StopSound;
    public Button GoSound;
    public Button Quitter;
    public AudioSource MusiqueDeFond;
    public String Niveau;
    private AudioManager audioManager;
    void Awake()
    {
        // If no object carries the AudioManager tag, this line throws, and every handler depends
        // on the reference it sets.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    void Start()
    {
        pause_menu.SetActive(false);
        Play.onClick.AddListener(() => continuer());
        StopSound.onClick.AddListener(() => stop());
        GoSound.onClick.AddListener(() => play());
        Quitter.onClick.AddListener(() => quitter());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EnPause();
        }
    }

    void continuer()
    {
        audioManager.PlaySFX(audioManager.bouton);
        pause_menu.SetActive(false);
        // Undoes the zero time scale set by EnPause.
        Time.timeScale = 1f;
    }

    void quitter()
    {
        audioManager.PlaySFX(audioManager.bouton);
        pause_menu.SetActive(false);
        // Time.timeScale is global and survives scene loads, so it is reset before loading to keep
        // the next scene from starting frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(Niveau);
    }

    void stop()
    {
        audioManager.PlaySFX(audioManager.bouton);
        MusiqueDeFond.Stop();
        // The two objects swap, so only the control matching the music's current state is shown.
        StopSounds.SetActive(false);
        GoSounds.SetActive(true);
    }

    void play()
    {
        audioManager.PlaySFX(audioManager.bouton);
        MusiqueDeFond.Play();
        GoSounds.SetActive(false);
        StopSounds.SetActive(true);
    }

    void EnPause()
    {
        audioManager.PlaySFX(audioManager.bouton);
        pause_menu.SetActive(true);
        // A scale of 0 halts physics and scaled time, but Update still runs, so Escape keeps being
        // read.
        Time.timeScale = 0f;
    }
}
