/*
 * When hit by a "bullet", hides the fly object and shows the platform object in its place.
 */
using UnityEngine;

public class PlateformeFly : MonoBehaviour
{
    public GameObject Plateforme;
    public GameObject Mouche;


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "bullet")
        {
            Mouche.SetActive(false);
            Plateforme.SetActive(true);
        }
    }
}
