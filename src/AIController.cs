using UnityEngine;

/// <summary>
/// The enemy's controller. AISetTarget hands it the target and that target's point every frame,
/// Enemy enables it when the player comes near, and the sights read its health.
/// </summary>
public class AIController : MonoBehaviour
{
    public LayerMask visibleLayers = -1;
    public Transform target;
    public Transform otherTargetPoint;
    public float health = 100f;
    public float targetPointHeight = 1f;
}
