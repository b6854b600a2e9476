/*
 * Destroys a projectile when it leaves every camera's view, or when it collides with anything
 * tagged enemy, bullet, bump, Player, plateforme, sol, bulletE, pique or bigbullet. Collisions
 * with any other tag leave it alive.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// OnBecameInvisible needs a renderer on this object; it fires once no camera sees it, and in
    /// the editor that includes the scene view camera.
    /// </summary>
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "enemy")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "bullet")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "bump")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "Player")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "plateforme")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag =="sol")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "bulletE")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "pique")

        {

            Destroy(this.gameObject);

        }

        if (collision.gameObject.tag == "bigbullet")

        {

            Destroy(this.gameObject);

        }
    }
}
