/*
 * Makes a collectible that, when the player enters its trigger, plays a sound, adds one to the
 * shared firefly counter and removes itself.
 */
using UnityEngine;

public class Lucioles : MonoBehaviour
{
    public IntReference _Lucioles;

    AudioManager audioManager;

    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            audioManager.PlaySFX(audioManager.luciole);
            _Lucioles.value++;
            Destroy(gameObject);
        }
    }
}
