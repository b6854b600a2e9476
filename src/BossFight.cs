/*
 * Runs a timing-based boss duel: a coroutine makes the boss attack from a random side every few
 * seconds, and the player must press the dodge key that matches the shown arrow within 0.4 seconds
 * or lose a life. Pressing W makes an uppercut, which damages the boss only when canDealDamage is
 * true, outside an attack's wind-up. Update polls input, shows the game-over UI when life runs out
 * and copies both life values into sliders. Delayed Invoke calls and a coroutine clear the dodge,
 * attack and hit flags, so these timers set the rhythm of the fight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BossFight : MonoBehaviour
{
    private enum BossAttack { Left, Right };
    private BossAttack bossAttack;

    public Animator BossAnimator;
    public Animator PlayerAnimator;
    private bool isDodgingLeft = false;
    private bool isDodgingRight = false;
    private bool bossDead = false;

    public GameObject rightArrow;
    public GameObject leftArrow;

    public GameObject GameOverUI;

    public Slider VieLulu;
    public Slider VieMouche;

    private AudioManager audioManager;

    private bool canDealDamage = true;
    private bool canAttack = true;
    private bool canDodge = true;
    /// <summary>
    /// Player life: each missed dodge costs one, and at zero or below CheckDeath shows GameOverUI.
    /// </summary>
    private int life = 10;
    /// <summary>
    /// Thirty uppercuts landed outside a wind-up defeat the boss.
    /// </summary>
    private int bossLife = 30;


    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    private void Start()
    {
        StartCoroutine(TriggerAttack());
    }

    void RandomAttack()
    {
        // Integer Random.Range excludes its upper bound, so this yields 1 or 2, an even chance for
        // each side.
        if (Random.Range(1, 3) == 1)
        {
            bossAttack = BossAttack.Left;
            audioManager.PlaySFX(audioManager.punch);
        }
        else
        {
            bossAttack = BossAttack.Right;
            audioManager.PlaySFX(audioManager.punch);
        }
    }

    private void Update()
    {
        PlayerInput();
        CheckDeath();

        VieLulu.value = life;
        VieMouche.value = bossLife;

        if(Input.GetKeyDown(KeyCode.Space))
        {
            cheat();
        }
    }

    IEnumerator TriggerAttack()
    {
        while (true)
        {
            // The integer form again: the wait between attacks is 2, 3 or 4 seconds.
            yield return new WaitForSeconds(Random.Range(2, 5));
            RandomAttack();

            // This is checked after the wait, so the loop ends at the first attack after the boss
            // dies, and RandomAttack has already played its sound by then.
            if (bossDead)
            {
                break;
            }

            if (bossAttack == BossAttack.Left)
            {
                // A left attack shows the right arrow and is checked against a right dodge, so the
                // player must dodge toward the side the arrow shows.
                rightArrow.SetActive(true);
                BossAnimator.SetTrigger("LeftAttack");
                canDealDamage = false;
                Debug.Log("ATTAQUE GAUCHE");
                // The dodge is judged 0.4 s after the wind-up starts, and a dodge stays set for
                // 0.5 s after its key press.
                Invoke(nameof(CheckDodgeRight), 0.4f);
            }
            else
            {
                leftArrow.SetActive(true);
                BossAnimator.SetTrigger("RightAttack");
                canDealDamage = false;
                Debug.Log("ATTAQUE DROITE");
                Invoke(nameof(CheckDodgeLeft), 0.4f);
            }
        }
    }

    void cheat()
    {
        bossLife -= 10;
    }

    private void PlayerInput()
    {
        if (canDodge)
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                audioManager.PlaySFX(audioManager.esquiveDroite);
                isDodgingRight = true;
                isDodgingLeft = false;
                PlayerAnimator.SetBool("isDodgingRight", true);
                PlayerAnimator.SetBool("isDodgingLeft", false);
                Invoke(nameof(ResetDodge), 0.5f);
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                audioManager.PlaySFX(audioManager.esquiveGauche);
                isDodgingLeft = true;
                isDodgingRight = false;
                PlayerAnimator.SetBool("isDodgingLeft", true);
                PlayerAnimator.SetBool("isDodgingRight", false);
                Invoke(nameof(ResetDodge), 0.5f);
            }
        }

        // An uppercut is only possible while not dodging, and it blocks dodging for one second
        // through ResetCanDodge.
        if (Input.GetKeyDown(KeyCode.W) && !isDodgingRight && !isDodgingLeft)
        {
            canDodge = false;
            Uppercut();
            audioManager.PlaySFX(audioManager.punch);
            StartCoroutine(ResetCanDodge());
        }
    }

    void CheckDodgeLeft()
    {
        if (!isDodgingLeft)
        {
            audioManager.PlaySFX(audioManager.ouch);
            life--;
            PlayerAnimator.SetBool("isHit", true);
            Debug.Log("VIE RETIREE");
        }
        else
        {
            Debug.Log("ESQUIVE");
        }

        // Reopens the damage window after every attack, whether it was dodged or not.
        canDealDamage = true;
        leftArrow.SetActive(false);
        Invoke(nameof(ResetIsHit), 0.3f);
    }

    void CheckDodgeRight()
    {
        if (!isDodgingRight)
        {
            audioManager.PlaySFX(audioManager.ouch);
            life--;
            PlayerAnimator.SetBool("isHit", true);
            Debug.Log("VIE RETIREE");
        }
        else
        {
            Debug.Log("ESQUIVE");
        }

        canDealDamage = true;
        rightArrow.SetActive(false);
        Invoke(nameof(ResetIsHit), 0.3f);
    }

    void ResetDodge()
    {
        if(isDodgingLeft == true)
        {
            isDodgingLeft = false;
            PlayerAnimator.SetBool("isDodgingLeft", false);
            Debug.Log("DODGE RESET");
        }

        if(isDodgingRight == true)
        {
            isDodgingRight = false;
            PlayerAnimator.SetBool("isDodgingRight", false);
            Debug.Log("DODGE RESET");
        }
    }

    void Uppercut()
    {
        if (canAttack)
        {
            PlayerAnimator.SetBool("isAttacking", true);
            canAttack = false;

            // The wind-up sets this to false until the dodge check, so a punch in those 0.4 s
            // plays no hit and costs the boss no life.
            if (canDealDamage)
            {
                audioManager.PlaySFX(audioManager.ouch);
                bossLife--;
                BossAnimator.SetTrigger("isHit");
                Debug.Log("TOUCHE");
            }
            // Sets a one-second cooldown before the next uppercut can land.
            Invoke(nameof(ResetCanAttack), 1);
        }

        // This runs on every W press that reaches Uppercut, even during the cooldown.
        if (bossLife <= 0)
        {
            bossDead = true;
            BossAnimator.SetTrigger("isDead");
            Debug.Log("BOSS DEAD");
            // Loading Credits replaces this scene, which ends the fight.
            SceneManager.LoadScene("Credits");
        }
    }

    void ResetCanAttack()
    {
        PlayerAnimator.SetBool("isAttacking", false);
        canAttack = true;
    }

    IEnumerator ResetCanDodge()
    {
        yield return new WaitForSeconds(1);
        canDodge = true;
    }

    void ResetIsHit()
    {
        PlayerAnimator.SetBool("isHit", false);
    }

    void CheckDeath()
    {
        if(life <= 0)
        {
            GameOverUI.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts the fight by reloading its scene, which resets every field to its initial value.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene("BossFight");
    }
}
