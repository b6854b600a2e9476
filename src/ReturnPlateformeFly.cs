/*
 * When the player enters this trigger, waits 2.2 seconds, then hides the platform and brings the
 * fly back; each entry starts its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReturnPlateformeFly : MonoBehaviour
{
    public GameObject Mouche;
    public GameObject Plateforme;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(Tempo());
        }
    }

    IEnumerator Tempo()
    {
        yield return new WaitForSeconds(2.2f);
        Plateforme.SetActive(false);
        Mouche.SetActive(true);
    }
}
