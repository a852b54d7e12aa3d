/*
 * On awake this hides the renderer and removes any collider, leaving an invisible marker.
 */
using UnityEngine;

public class WaypointBehaviour : MonoBehaviour
{

    // Use this for initialization
    void Awake ()
    {
        renderer.enabled = false;

        if (gameObject.collider != null)
        {
            Destroy(gameObject.collider);
        }
    }

}
