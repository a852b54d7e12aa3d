// Stand-in for the touch-control package's first-person control: it moves the player's
// CharacterController from the Horizontal and Vertical axes, faster between StartSprint and
// EndSprint (sent by SprintButton).
using UnityEngine;

public class VCFirstPersonControl : MonoBehaviour
{
    public float WalkSpeed = 6f;
    public float SprintSpeed = 12f;
    float speed;

    void Start()
    {
        speed = WalkSpeed;
    }

    void Update()
    {
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        GetComponent<CharacterController>().Move(transform.TransformDirection(move) * speed * Time.deltaTime);
    }

    void StartSprint()
    {
        speed = SprintSpeed;
    }

    void EndSprint()
    {
        speed = WalkSpeed;
    }
}
