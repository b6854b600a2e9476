/*
 * Wires a menu's Play button to load the scene named by Niveau and its quit button to exit the
 * game, both playing the button sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PassageGame : MonoBehaviour
{
    public Button Play;
    public Button Quitter_Jeu;
    AudioManager audioManager;
    public string Niveau;

    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    void Start()
    {
        Play.onClick.AddListener(() => changeniveau());
        Quitter_Jeu.onClick.AddListener(() => Quitter());
    }

    void changeniveau()
    {
        audioManager.PlaySFX(audioManager.bouton);
        Debug.Log("lol");
        SceneManager.LoadScene(Niveau);
    }

    public void Quitter()
    {
        audioManager.PlaySFX(audioManager.bouton);
        // Application.Quit has no effect in the editor, only in a built player.
        Application.Quit();
    }
}
