/*
 * At start this finds the object named Player and the first child whose name contains head. It
 * enables the AIController once the player comes within AwakeDistance, and the awake flag makes
 * that happen only once. CanSeeMe tests whether the head renderer is visible from the main camera.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    public Transform Head;

    public float AwakeDistance = 100f;

    private Transform target;
    private bool awake;

    void Start()
    {
        target = GameObject.Find( "Player" ).transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            if(transform.GetChild(i).name.Contains("head"))
            {
                Head = transform.GetChild(i);
                break;
            }
        }
    }

    void Update()
    {
        if ( Vector3.Distance( target.position, transform.position ) > AwakeDistance )
        {
            return;
        }

        if (awake)
        {
            return;
        }

        gameObject.GetComponent<AIController>().enabled = true;
        awake = true;
    }

    public bool CanSeeMe()
    {
        if ( Head.renderer.IsVisibleFrom( Camera.main ) )
        {
            return true;
        }
        return false;
    }
}
