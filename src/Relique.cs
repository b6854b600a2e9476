/*
 * Adds one to a shared relic count and removes itself when the player touches it.
 */
using UnityEngine;

public class Relique : MonoBehaviour
{
    public IntReference _Relique;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            _Relique.value++;
            Destroy(gameObject);
        }
    }
}
