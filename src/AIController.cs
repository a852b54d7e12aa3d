using UnityEngine;

/// <summary>
/// The enemy's controller. AISetTarget hands it the target and that target's point every frame,
/// Enemy enables it when the player comes near, shots lower its health and the sights read it.
/// </summary>
public class AIController : MonoBehaviour
{
    public LayerMask visibleLayers = -1;
    public Transform target;
    public Transform otherTargetPoint;
    public float health = 100f;
    public float targetPointHeight = 1f;

    [RPC]
    void TakeDamage(NetworkViewID viewId, float damage, NetworkViewID attackerViewId)
    {
        // Every enemy gets the shot; only the one with this view takes the damage.
        if (networkView.viewID == viewId)
            health -= damage;
    }
}
