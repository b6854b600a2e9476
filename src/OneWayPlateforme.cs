/*
 * Looks up this object's PlatformEffector2D on start; Update does nothing.
 */
using UnityEngine;

public class OneWayPlateforme : MonoBehaviour
{
    PlatformEffector2D effector;

    void Start()
    {
        effector = GetComponent<PlatformEffector2D>();
    }

    void Update()
    {

    }
}
