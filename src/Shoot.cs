using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public int speed; // Vitesse de déplacement de la bulle

    public Transform toto; // Tranform de où la première balle spawnera pour aller vers la droite le joueur:
    public Transform totoGros; // Tranform de où la deuxième balle spawnera pour aller vers la droite le joueur:
    public Transform totoLeft; // Tranform de où la première balle spawnera pour aller vers le gauche le joueur:
    public Transform totoGrosLeft; // Tranform de où la deuxième balle spawnera pour aller vers la gauche le joueur:
    private Transform bulletSpawnpoint; // Stockage de la position du toto en fonction de la direction du joueur
    private Transform bigBulletSpawnPoint; // Stockage de la position du totoGros en fonction de la direction du joueur

    public GameObject balle; // Tranform de la petite balle
    public GameObject balleGrosse;// Tranform de la grosse balle

    public float time = 1f; // Cadence de tir
    /// <summary>
    /// A float compared with 1, 2 and 3; any other value shows no icon and fires nothing.
    /// </summary>
    public float orderShoot = 1f; // Stockage de l'order du tir
    public float recharge = 1f; // Intervalle entre 2 tirs
    public float rechargeGrosseBulle = 1f; // Délai entre l'envoie de la grosse balle
    public Animator PlayerAnimator; // Stockage de l'anim du joueur

    private float horizontalInput;

    /// <summary>
    /// Multiplies the bullet velocity along x.
    /// </summary>
    private int direction; // 1 -> à droite ; -1 -> à gauche

    private bool shoottrue = true;   // Vrai -> le joueur peut shoot

    public GameObject Image1;
    public GameObject Image2;
    public GameObject Image3;

    private AudioManager audioManager;
    void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }
    void Update()
    {
        horizontalInput = Input.GetAxis("Horizontal");

        // SUIVI DE LA BALLE ENVOYEE POUR L'UI
        if (orderShoot == 1)
        {
            Image1.gameObject.SetActive(true);
            Image2.gameObject.SetActive(false);
            Image3.gameObject.SetActive(false);
        }
        else if (orderShoot == 2)
        {
            Image1.gameObject.SetActive(false);
            Image2.gameObject.SetActive(true);
            Image3.gameObject.SetActive(false);
        }
        else if (orderShoot == 3)
        {
            Image1.gameObject.SetActive(false);
            Image2.gameObject.SetActive(false);
            Image3.gameObject.SetActive(true);
        }

        // GESTION DES POSITIONS DE TIR EN FONCTION DU COTE
        if (horizontalInput >= 0)
        {
            direction = 1;
            bulletSpawnpoint = toto;
            bigBulletSpawnPoint = totoGros;
        }
        else
        {
            direction = -1;
            bulletSpawnpoint = totoLeft;
            bigBulletSpawnPoint = totoGrosLeft;
        }

        // Only scrolling up cycles 1, 2, 3, 1; scrolling down does nothing.
        if (Input.mouseScrollDelta.y > 0) // LORSQUE ON SCROLLE DE 1 ON PASSE D'UN TIR A L'AUTRE
        {
            if (orderShoot < 3)
            {
                orderShoot += 1;
            }
            else
            {
                orderShoot = 1;
            }
        }


        // GESTION DU TYPE DE TIR

        if (Input.GetKeyDown(KeyCode.Mouse0) && orderShoot == 1)
        {
            PlayerAnimator.SetBool("isAttacking", true); // On joue l'anim d'attaque
            StartCoroutine(Shooting1()); 

        }
        // Refills the single shot every frame outside a cooldown. A coroutine spends it and clears
        // shoottrue, so clicks during the cooldown start coroutines that exit at once.
        if (shoottrue)
        {
            time = 1;
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && orderShoot == 2)
        {
            PlayerAnimator.SetBool("isAttacking", true);
            StartCoroutine(Shooting2());

        }
        if (shoottrue)
        {
            time = 1;
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && orderShoot == 3)
        {
            PlayerAnimator.SetBool("isAttacking", true);
            StartCoroutine(Shooting3());

        }
        if (shoottrue)
        {
            time = 1;
        }
    }
    IEnumerator Shooting1() // Attaque Bleue
    {

        // No firing while the game is paused.
        if (time > 0 && Time.timeScale != 0)
        {
            shoottrue = false;
            // Instanciation de la balle d'attaque bleue
            GameObject Spawn_Balle = Instantiate(balle, bulletSpawnpoint.position, transform.rotation);
            Spawn_Balle.GetComponent<Rigidbody2D>().velocity = new Vector2(direction * 1, 0) * speed;
            time = time - 1;
            audioManager.PlaySFX(audioManager.bubbleshoot);
            // Scaled time, so the cooldown is frozen during a pause.
            yield return new WaitForSeconds(recharge);
            shoottrue = true;
            PlayerAnimator.SetBool("isAttacking", false);
        }
        else if (shoottrue)
        {
            PlayerAnimator.SetBool("isAttacking", false);
        }
    }

    IEnumerator Shooting2() // Attaque Orange
    {
        if (time > 0 && Time.timeScale != 0)
        {
            time = time - 1;
            shoottrue = false;
            audioManager.PlaySFX(audioManager.rechargebubbleshoot);
            // Direction and spawn point are read after this wait, so turning while charging
            // changes the shot's side. The lockout is rechargeGrosseBulle plus recharge, 2 s with
            // the defaults.
            yield return new WaitForSeconds(rechargeGrosseBulle);
            // Instanciation de la balle d'attaque orange
            GameObject Spawn_Balle = Instantiate(balleGrosse, bigBulletSpawnPoint.position, transform.rotation);
            Spawn_Balle.GetComponent<Rigidbody2D>().velocity = new Vector2(direction * 1, 0) * speed;
            audioManager.PlaySFX(audioManager.bubbleshoot);
            yield return new WaitForSeconds(recharge);
            shoottrue = true;
            PlayerAnimator.SetBool("isAttacking", false);
        }
        else if (shoottrue)
        {
            PlayerAnimator.SetBool("isAttacking", false);
        }
    }
    IEnumerator Shooting3() // Attaque Verte
    {
        if (time > 0 && Time.timeScale != 0)
        {
            time = time - 1;
            shoottrue = false;
            // Instanciation de la balle d'attaque verte
            GameObject Spawn_Balle = Instantiate(balle, bulletSpawnpoint.position, transform.rotation);
            // Diagonal shot: going right with speed 5 the velocity is (5, 5), about 7.07 units/s,
            // faster than the flat shots.
            Spawn_Balle.GetComponent<Rigidbody2D>().velocity = new Vector2(direction * 1, 1) * speed;
            audioManager.PlaySFX(audioManager.bubbleshoot);
            yield return new WaitForSeconds(recharge);
            shoottrue = true;
            PlayerAnimator.SetBool("isAttacking", false);
        }
        else if (shoottrue)
        {
            PlayerAnimator.SetBool("isAttacking", false);
        }
    }
}
