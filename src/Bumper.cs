/*
 * Bounces the player upward with an impulse when it touches this object, and plays the bumper
 * sound.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
    public float BounceForce = 5f;

    AudioManager audioManager;

    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Rigidbody2D playerRb = collision.gameObject.GetComponent<Rigidbody2D>();

            if (playerRb != null)
            {
                audioManager.PlaySFX(audioManager.bumper);
                // Impulse mode changes velocity at once by BounceForce divided by mass, for
                // example 5 units per second for a body of mass 1.
                playerRb.AddForce(Vector2.up * BounceForce, ForceMode2D.Impulse);
            }
        }
    }
}
