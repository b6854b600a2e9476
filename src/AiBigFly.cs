using UnityEngine;

public class AiBigFly : MonoBehaviour
{
    public GameObject smallEnemyPrefab; // Prefab des petits ennemis
    public IntReference Monstretuee;
    public float spawnRadius = 0.5f;




    /// <summary>
    /// Only a bigbullet splits this enemy; other hits are ignored.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Collision détectée avec : " + collision.gameObject.name);

        if (collision.collider.CompareTag("bigbullet"))
        {
            Debug.Log("Collision avec le joueur détectée !");
            Monstretuee.value++;
            Destroy(this.gameObject); // Détruire cet ennemi
            Debug.Log("Ennemi principal détruit.");
            // Destroy takes effect at frame end, so transform is still valid while spawning.
            SpawnSmallEnemies(); // Faire apparaître les petits ennemis
        }
    }

    void SpawnSmallEnemies()
    {
        if (smallEnemyPrefab == null)
        {
            Debug.LogError("Small Enemy Prefab n'est pas assigné dans l'inspecteur !");
            return;
        }

        float yOffset = 1.75f; // Décalage de 1.75 unités sur l'axe y pour les petits ennemis

        // Three small enemies stacked upward: offsets 0, 1.75 and 3.5 units above this one.
        for (int i = 0; i < 3; i++)
        {
            Vector2 spawnPosition = new Vector2(transform.position.x, transform.position.y + (i * yOffset));
            Instantiate(smallEnemyPrefab, spawnPosition, Quaternion.identity); // Créer un petit ennemi à cette position
            Debug.Log($"Petit ennemi créé à la position : {spawnPosition}");
        }
    }
}
