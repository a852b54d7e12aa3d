/*
 * This marks a spawn point and also runs in the editor, where it only draws a blue gizmo sphere.
 * In play mode it removes its collider and, if lookAtTargetPoint is set, faces otherTargetPoint
 * every frame. That point comes from AISetTarget, or at start from a TargetPointBehaviour under
 * the AIController's target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpawnPointBehaviour : MonoBehaviour {

    public bool lookAtTargetPoint;
    [HideInInspector]
    public Transform otherTargetPoint;

    AIController aiController;


    void Start() {
        if (Application.isPlaying == true)
        {
            if (gameObject.collider != null)
            {
                Destroy(gameObject.collider);
            }

            if (lookAtTargetPoint)
            {
                // The AIController is searched for among the parent's children, not on this
                // object.
                aiController = transform.parent.gameObject.GetComponentInChildren<AIController>();
                if (aiController.target != null && aiController.target.gameObject.GetComponentInChildren<TargetPointBehaviour>() != null)
                {
                    TargetPointBehaviour targetPointBehaviour = aiController.target.gameObject.GetComponentInChildren<TargetPointBehaviour>();
                    otherTargetPoint = targetPointBehaviour.gameObject.transform;
                }
            }
        }
    }

    public void Update()
    {
        if (Application.isPlaying == true)
        {
            if (lookAtTargetPoint)
            {
                this.gameObject.transform.LookAt(otherTargetPoint);
            }
        }
    }

    public void OnDrawGizmos()
    {
        if (Application.isPlaying == false)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(gameObject.transform.position, 0.1f);

        }
    }
}
