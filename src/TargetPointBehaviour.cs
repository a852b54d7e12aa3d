/*
 * In play mode this removes its collider. In the editor it draws a wire sphere: green, with a red
 * downward ray as long as the parent AIController's targetPointHeight, when the parent has that
 * component, and red otherwise.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TargetPointBehaviour : MonoBehaviour {

    void Awake()
    {
        if (Application.isPlaying == true)
        {
            if (gameObject.collider != null)
            {
                Destroy(gameObject.collider);
            }
        }
    }

    public void OnDrawGizmos()
    {
        if (Application.isPlaying == false)
        {
            if (gameObject.transform.parent.GetComponent<AIController>() != null)
            {
                Gizmos.color = Color.green;
                AIController aiController = gameObject.transform.parent.GetComponent<AIController>();
                Debug.DrawRay(this.transform.position, -Vector3.up * aiController.targetPointHeight, Color.red);
            }
            else
            {
                Gizmos.color = Color.red;
            }

            Gizmos.DrawWireSphere(gameObject.transform.position, 0.1f);
        }
    }

}
