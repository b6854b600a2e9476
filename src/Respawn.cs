/*
 * Tracks the player's lives, last checkpoint and death-and-respawn sequence. Touching an enemy, an
 * enemy bullet or spikes costs a life; at zero the body is frozen, input is locked through a
 * shared flag, and RespawnPlayer runs 0.8 seconds later. Falling below a height threshold refills
 * lives and respawns at once. Update mirrors the life count onto three UI objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Respawn : MonoBehaviour
{
    public float threshold; // Seuil pour déclencher le respawn
    public Vector2 defaultSpawnPosition = new Vector2(-13.48f, 1.39f); // Position par défaut
    /// <summary>
    /// Starts at the default spawn and is overwritten by each checkpoint touched; RespawnPlayer
    /// moves the player here.
    /// </summary>
    private Vector2 lastCheckpointPosition;
    public int lifes = 3;
    public GameObject affiVie3;
    public GameObject affiVie2;
    public GameObject affiVie1;

    public Animator PlayerAnimator;
    private Rigidbody2D rigidbody2;
    /// <summary>
    /// Gravity scale saved in Start so RespawnPlayer can restore it after death sets it to zero.
    /// </summary>
    private float gravity;

    /// <summary>
    /// Set true from death until RespawnPlayer finishes.
    /// </summary>
    public BoolReference inputLocked;

    /// <summary>
    /// Shared death counter, raised once per respawn, falls included.
    /// </summary>
    public IntReference nbMorts;
    private AudioManager audioManager;
    void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }
    void Start()
    {
        lastCheckpointPosition = defaultSpawnPosition;
        rigidbody2 = GetComponent<Rigidbody2D>();
        // Must run before any death, since RespawnPlayer writes this value back.
        gravity = rigidbody2.gravityScale;
    }

    void FixedUpdate()
    {
        // A fall skips the death animation and delay; lives are refilled first because
        // RespawnPlayer does not touch them.
        if (transform.position.y < threshold)
        {
            lifes = 3;
            RespawnPlayer();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "checkpoint")
        {
            // Mise à jour du dernier checkpoint
            audioManager.PlaySFX(audioManager.Checkpoint);
            // The checkpoint's z coordinate is dropped by the Vector2 conversion.
            lastCheckpointPosition = col.transform.position;
            Debug.Log("Checkpoint reached: " + lastCheckpointPosition);
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "enemy") // Respawn si on touche un ennemi
        {
            // Each hit removes one life, so three hits go 3, 2, 1, 0 and the third triggers death.
            lifes--;
            Debug.Log("Life lost! Remaining lives: " + lifes);
            if (lifes <= 0)
            {
                inputLocked.value = true;
                PlayerAnimator.SetBool("isDead", true);
                PlayerAnimator.SetBool("isAttacking", false);
                // Zero velocity and gravity hold the body in place while the death animation
                // plays.
                rigidbody2.velocity = Vector3.zero;
                rigidbody2.gravityScale = 0f;
                // Refilled in the same call that reached 0, so Update never sees 0 lives.
                lifes = 3;
                // Invoke calls RespawnPlayer by name after 0.8 seconds of scaled time, which lets
                // the death animation play.
                Invoke("RespawnPlayer", 0.8f);
            }
            
        }

        if (collision.gameObject.tag == "bulletE") // Respawn si on touche un projectile d'ennemi
        {
            lifes--;
            Debug.Log("Life lost! Remaining lives: " + lifes);
            if (lifes <= 0)
            {
                inputLocked.value = true;
                PlayerAnimator.SetBool("isDead", true);
                PlayerAnimator.SetBool("isAttacking", false);
                rigidbody2.velocity = Vector3.zero;
                rigidbody2.gravityScale = 0f;
                lifes = 3;
                Invoke("RespawnPlayer", 0.8f);
            }
            
        }

        if (collision.gameObject.tag == "pique") // Respawn si on touche des piques
        {
            lifes--;
            Debug.Log("Life lost! Remaining lives: " + lifes);
            if (lifes <= 0)
            {
                inputLocked.value = true;
                PlayerAnimator.SetBool("isDead", true);
                PlayerAnimator.SetBool("isAttacking", false);
                rigidbody2.velocity = Vector3.zero;
                rigidbody2.gravityScale = 0f;
                lifes = 3;
                Invoke("RespawnPlayer", 0.8f);
            }
            
        }
    }

    void RespawnPlayer()
    {
        // Restores the gravity zeroed on death; on the fall path it simply rewrites the unchanged
        // value.
        rigidbody2.gravityScale = gravity;
        transform.position = lastCheckpointPosition; // Replace le personnage au dernier checkpoint
        Debug.Log("Respawned at: " + lastCheckpointPosition);
        PlayerAnimator.SetBool("isDead", false);
        // Input is unlocked only once the player is back at the checkpoint.
        inputLocked.value = false;
        nbMorts.value += 1;
    }
    void Update()
    {
        // Only values 1 to 3 change the icons; at 3 all three show, at 1 only the last.
        if (lifes == 3)
        {
            affiVie3.SetActive(true);
            affiVie2.SetActive(true);
            affiVie1.SetActive(true);
        }
        else if (lifes == 2)
        {
            affiVie3.SetActive(false);
            affiVie2.SetActive(true);
            affiVie1.SetActive(true);
        }
        else if (lifes == 1)
        {
            affiVie3.SetActive(false);
            affiVie2.SetActive(false);
            affiVie1.SetActive(true);
        }
    }
}
