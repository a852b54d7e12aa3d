/*
 * At start this flattens the object to near-zero depth and hides its mesh. While the Player object
 * is within 100 units, it copies the player's rotation and shows the mesh flipped on Y.
 */
using UnityEngine;

public class FacePlayer : MonoBehaviour
{

    private Transform target;

    void Start()
    {

        gameObject.transform.localScale = new Vector3( gameObject.transform.localScale.x, gameObject.transform.localScale.y, 0.00001F );
        target = GameObject.Find( "Player" ).transform;

        ( (MeshRenderer)GetComponent( "MeshRenderer" ) ).enabled = false;
    }

    void Update()
    {
        if ( Vector3.Distance( target.position, transform.position ) > 100f )
        {
            // Only worry about nearby targets
            return;
        }

        gameObject.transform.rotation = GameObject.Find( "Player" ).transform.rotation;

        // Negating the absolute value keeps Y negative on every frame instead of flipping it back
        // and forth.
        gameObject.transform.localScale = new Vector3( gameObject.transform.localScale.x,
                                                      -Mathf.Abs( gameObject.transform.localScale.y ), gameObject.transform.localScale.z );

        ( (MeshRenderer)GetComponent( "MeshRenderer" ) ).enabled = true;
    }

}
