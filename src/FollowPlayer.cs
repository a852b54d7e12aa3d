/*
 * Each frame this turns toward Target on the horizontal plane. While farther than 4 units, it
 * plays its animation and moves forward at MoveSpeed units per second through the
 * CharacterController; closer than that, the animation stops.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    public Transform Target;
    public float MoveSpeed = 3.25f;
    private CharacterController controller;

    // Use this for initialization
    void Start()
    {

        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 targetPosition = Target.position;
        // Using this object's own height keeps LookAt from tilting up or down.
        Vector3 myPosition = new Vector3( targetPosition.x, transform.position.y, targetPosition.z );

        transform.LookAt( myPosition );

        var distance = Vector3.Distance( targetPosition, transform.position );

        if ( distance > 4 )
        {
            var amountToMove = MoveSpeed * Time.deltaTime;

            animation.Play();

            controller.Move( transform.forward * amountToMove );
        }
        else
        {
            animation.Stop();
        }

    }
}
