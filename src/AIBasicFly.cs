/*
 * Makes a flying enemy that watches a box trigger for an object tagged detectionTag, turns to face
 * it and fires projectiles at it on a timer while it stays inside. OnTriggerEnter2D and
 * OnTriggerExit2D set and clear player. Update reacts to that field: it starts a delayed,
 * repeating fire when the field is set and cancels the scheduled calls when it is cleared.
 * isShooting keeps the fire from being scheduled twice. A hit from a "bullet" or "bigbullet" adds
 * one to the shared kill counter and destroys the enemy.
 */
using UnityEngine;

public class AIBasicFly : MonoBehaviour
{
    public int speed = 5;
    public float shootInterval = 1f;
    public Transform posShoot;
    public GameObject balle;
    public string detectionTag = "Player";
    public Vector2 detectZoneSize = new Vector2(15f, 15f);
    public Vector2 detectZoneOffset = new Vector2(0f, 0f);
    public float shootDelay = 2f;

    private GameObject player;
    /// <summary>
    /// Must be a BoxCollider2D, because Start overwrites its size and offset from detectZoneSize
    /// and detectZoneOffset; with the defaults that is a 15 by 15 unit box centred on the enemy.
    /// </summary>
    public Collider2D detectZone;
    private bool isShooting = false;
    /// <summary>
    /// Starts false, so the first frame with the target to the right of the enemy triggers a flip.
    /// </summary>
    private bool isFacingRight = false;

    public IntReference Monstretuee;

    void Awake()
    {
        if (detectZone == null)
        {
            Debug.LogError("La zone de détection (detectZone) n'est pas assignée !");
        }
    }

    private void Start()
    {
      
        if (detectZone != null)
        {
            BoxCollider2D boxCollider = detectZone as BoxCollider2D;
            if (boxCollider != null)
            {
                boxCollider.size = detectZoneSize;
                boxCollider.offset = detectZoneOffset;
                Debug.Log("DetectZone size and offset set.");
            }
            else
            {
                Debug.LogError("DetectZone is not a BoxCollider2D!");
            }
        }
        else
        {
            Debug.LogError("DetectZone is not assigned!");
        }

        if (posShoot == null)
        {
            Debug.LogError("La position de tir (posShoot) n'est pas assignée !");
        }
    }

    private void Update()
    {
        if (player != null)
        {
            UpdateFacingDirection();

            // isShooting stays true from the first scheduling until StopShooting or a failed
            // delayed start, so this branch runs once per detection rather than every frame.
            if (!isShooting)
            {
                StartShooting();
            }
        }
        else
        {
            if (isShooting)
            {
                StopShooting();
            }
        }
    }

    private void UpdateFacingDirection()
    {
        if (player.transform.position.x > transform.position.x && !isFacingRight)
        {
            Flip();
        }
        else if (player.transform.position.x < transform.position.x && isFacingRight)
        {
            Flip();
        }
    }

    private void Flip()
    {
        isFacingRight = !isFacingRight;

        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors the sprite and its children, and the muzzle is also turned
        // 180 degrees about y so its orientation follows.
        theScale.x *= -1;
        transform.localScale = theScale;

        

        if (posShoot != null)
        {
            posShoot.Rotate(0f, 180f, 0f);
        }

        Debug.Log("Enemy flipped. Facing right: " + isFacingRight);
    }

    private void StartShooting()
    {
        isShooting = true;
        // Firing begins only shootDelay seconds after detection (2 s by default), and StopShooting
        // cancels this pending call if the target leaves first.
        Invoke(nameof(StartShootingAfterDelay), shootDelay);
    }

    private void StartShootingAfterDelay()
    {
        if (player != null)
        {
            // The first shot fires at once, then one every shootInterval seconds until
            // CancelInvoke.
            InvokeRepeating("Shooting", 0f, shootInterval);
        }
        else
        {
            // The target left during the delay, so the flag is cleared to allow a fresh start on
            // the next detection.
            isShooting = false;
        }
    }

    private void StopShooting()
    {
        if (isShooting)
        {
            Debug.Log("Stopped shooting.");
            isShooting = false;
            CancelInvoke(nameof(StartShootingAfterDelay));
            CancelInvoke("Shooting");
        }
    }

    private void Shooting()
    {
        if (posShoot == null)
        {
            Debug.LogError("La position de tir (posShoot) n'est pas assignée !");
            return;
        }

        // A zero time scale skips the shot, so nothing is spawned while time is stopped.
        if (player != null && Time.timeScale != 0f)
        {
            GameObject bullet = Instantiate(balle, posShoot.position, Quaternion.identity);
            // Aim is recomputed for each shot, from the muzzle to the target's current position;
            // normalizing and then multiplying by speed gives, for example, 5 units per second
            // toward it.
            Vector2 direction = (player.transform.position - posShoot.position).normalized;
            bullet.GetComponent<Rigidbody2D>().velocity = direction * speed;

        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Either projectile tag counts as a kill.
        if (collision.gameObject.tag == "bullet")
        {
            Monstretuee.value += 1;
            Destroy(this.gameObject);
        }

        if (collision.gameObject.tag == "bigbullet")
        {
            Monstretuee.value += 1;
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(detectionTag))
        {
            player = collision.gameObject;
            Debug.Log("Player detected: " + player.name);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag(detectionTag))
        {
            Debug.Log("Player exited: " + player.name);
            player = null;
        }
    }
}
