/*
 * Moves an enemy back and forth between two points by setting its Rigidbody2D velocity toward the
 * current target at each physics step, then swaps the target and mirrors the sprite when it gets
 * close.
 */
using UnityEngine;

public class AISpineFly : MonoBehaviour
{
    public GameObject pointA;
    public GameObject pointB;
    private Rigidbody2D rb;
    private Transform currentPoint;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The patrol starts by heading to pointB.
        currentPoint = pointB.transform;
    }

    void FixedUpdate()
    {
        Vector2 direction = (currentPoint.position - transform.position).normalized;
        rb.velocity = direction * speed;

        // The switch happens within 0.5 units, the same radius as the gizmo spheres drawn below.
        if (Vector2.Distance(transform.position, currentPoint.position) < 0.5f)
        {
            if (currentPoint == pointB.transform)
            {
                flip();
                currentPoint = pointA.transform;
            }
            else
            {
                flip();
                currentPoint = pointB.transform;
            }
        }
    }

    void flip()
    {
        Vector3 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;
    }

    /// <summary>
    /// Draws both patrol points and the path between them in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(pointA.transform.position, 0.5f);
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(pointB.transform.position, 0.5f);
        Gizmos.color = Color.green;
        Gizmos.DrawLine(pointA.transform.position, pointB.transform.position);
    }
}
