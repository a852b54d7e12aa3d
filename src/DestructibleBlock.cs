/*
 * Each hit lowers Health, darkens the material's RGB by 0.05, and destroys the object once Health
 * reaches zero or below.
 */
using UnityEngine;

public class DestructibleBlock : MonoBehaviour
{
    public float Health = 75f;

    public void ApplyDamage( float amount )
    {
        Health -= amount;
        var color = gameObject.renderer.material.color;
        gameObject.renderer.material.color = new Color( color.r - 0.05f, color.g - 0.05f, color.b - 0.05f, color.a );

        if ( Health <= 0f )
        {
            Destroy( gameObject );
        }
    }
}
