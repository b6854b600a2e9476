/*
 * Drives the player character. FixedUpdate checks the ground and eases horizontal velocity toward
 * the input, and Update handles jumping, animator flags, teleport keys, the HUD counters and the
 * running score. Shared IntReference counters are read every frame, copied into their Save twins
 * and combined into a score that Highscore later compares with the stored best. Movement and
 * jumping are both skipped while inputLocked is true.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Deplacement : MonoBehaviour
{
    public float moveSpeed;
    /// <summary>
    /// Holds the state for Vector3.SmoothDamp, which must persist between steps for the smoothing
    /// to stay continuous.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private bool isJumping;
    private bool isGrounded;

    public Transform groundCheckLeft;
    public Transform groundCheckRight;
    public Rigidbody2D rb;

    private Vector2 maposition;
    public int JumpForce;


    public Animator PlayerAnimator;

    public IntReference _Highscore;
    public IntReference Monstrestuees;
    public IntReference Reliques;
    public IntReference Lucioles;
    public IntReference nbMorts;

    public IntReference nbMortsSave;
    public IntReference _HighscoreSave;
    public IntReference MonstrestueesSave;
    public IntReference ReliquesSave;
    public IntReference LuciolesSave;

    public TMP_Text MonstresMorts;
    public TMP_Text _Lucioles;
    public TMP_Text _relique;

    public BoolReference inputLocked;


    AudioManager audioManager;

    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    private void FixedUpdate()
    {
        // Grounded means a ray of length 1 cast straight down from the pivot hits the Ground
        // layer.
        isGrounded = Physics2D.Raycast(transform.position, Vector2.down, 1, LayerMask.GetMask("Ground"));

        // Time.deltaTime inside FixedUpdate equals the fixed step, so for example moveSpeed 300
        // with a 0.02 s step gives a target of 6 units per second at full input.
        float horizontalMovement = Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            isJumping = true;
        }

        if (inputLocked.value == false)
        {
            MovePlayer(horizontalMovement);
        }
    }

    void Teleportation()
    {
        this.gameObject.transform.position = new Vector2(62.9f, 9.98f);
    }

    void Teleportation2()
    {
        this.gameObject.transform.position = new Vector2(163.92f, 18.64f);
    }

    void Teleportation3()
    {
        this.gameObject.transform.position = new Vector2(378.01f, 18.64f);
    }

    void Teleportation4()
    {
        this.gameObject.transform.position = new Vector2(440.01f, 28.43f);
    }

    private void MovePlayer(float _horizontalMovement)
    {
        Vector3 targetVelo = new Vector2(_horizontalMovement, rb.velocity.y);
        // Vertical velocity comes from the body, so gravity and jumps are untouched; only x eases
        // toward the target, over about 0.05 s.
        rb.velocity = Vector3.SmoothDamp(rb.velocity, targetVelo, ref velocity, 0.05f);

        if (isJumping)
        {
            isJumping = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        MonstresMorts.text = Monstrestuees.value.ToString();
        _Lucioles.text = Lucioles.value.ToString();
        _relique.text = Reliques.value.ToString();


        float moveInput = Input.GetAxis("Horizontal");
        float moveVerti = Input.GetAxis("Vertical");

        // The U, I, O and P keys place the player at four fixed world positions.
        if (Input.GetKeyDown(KeyCode.U))
        {
            Teleportation();
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            Teleportation2();
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            Teleportation3();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            Teleportation4();
        }

        if (moveInput > 0)
        {
            PlayerAnimator.SetBool("isWalking", true);
            PlayerAnimator.SetBool("isFacingRight", true);
            PlayerAnimator.SetBool("isFacingLeft", false);
        }

        else if (moveInput < 0)
        {
            PlayerAnimator.SetBool("isWalking", true);
            PlayerAnimator.SetBool("isFacingLeft", true);
            PlayerAnimator.SetBool("isFacingRight", false);
        }

        else if (moveInput == 0)
        {
            // Standing still falls back to the right-facing flag.
            PlayerAnimator.SetBool("isWalking", false);
            PlayerAnimator.SetBool("isFacingLeft", false);
            PlayerAnimator.SetBool("isFacingRight", true);
        }
        

        maposition.x = maposition.x + moveInput * Time.deltaTime;
        maposition.y = maposition.y + moveVerti * Time.deltaTime;




        if (Input.GetKeyDown(KeyCode.Space) &&isGrounded == true && inputLocked.value == false)
        {
            PlayerAnimator.SetBool("isJumping", true);
            PlayerAnimator.SetBool("isWalking", false);
            audioManager.PlaySFX(audioManager.frogJump);
            // AddForce defaults to Force mode, so this single call changes velocity by JumpForce
            // times the fixed step, divided by mass.
            rb.AddForce(Vector3.up * JumpForce);
            if(moveInput > 0)
            {
                PlayerAnimator.SetBool("isFacingRight", true);
                PlayerAnimator.SetBool("isFacingLeft", false);
            }

            else if(moveInput < 0)
            {
                PlayerAnimator.SetBool("isFacingLeft", true);
                PlayerAnimator.SetBool("isFacingRight", false);
            }
            // The jump animation flag is cleared after 1.5 s, whether or not the player has
            // landed.
            Invoke(nameof(StopJump), 1.5f);
        }

        MonstrestueesSave.value = Monstrestuees.value;
        ReliquesSave.value = Reliques.value;
        LuciolesSave.value = Lucioles.value;
        nbMortsSave.value = nbMorts.value;

        // The score is 5 per monster, 250 per relic and 1 per firefly, minus 10 per death; for
        // example 4, 1, 30 and 2 give 20 + 250 + 30 - 20 = 280.
        _Highscore.value = ((MonstrestueesSave.value * 5) + (ReliquesSave.value * 250) + (LuciolesSave.value) - (nbMortsSave.value * 10));

        _HighscoreSave.value = _Highscore.value;



        // Stores a best score of 0 on the first run, so the key exists for later reads.
        if (!PlayerPrefs.HasKey("highScore"))
        {
            PlayerPrefs.SetInt("highScore", 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "TP")
        {
            // Touching a "TP" trigger loads the Cinématique2 scene.
            SceneManager.LoadScene("Cinématique2");
        } 
    }

    void StopJump()
    {
        PlayerAnimator.SetBool("isJumping", false);
    }
}
