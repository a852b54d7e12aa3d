/*
 * On each collision, every Damage entry whose tag matches the other object's tag sends ApplyDamage
 * to this object with a random amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDamageController : MonoBehaviour
{

    public List<Damage> CollisionDamages;

    protected void OnCollisionEnter( Collision collision )
    {
        var tag = collision.gameObject.tag;
        foreach ( var damage in CollisionDamages )
        {
            if ( damage.tag == tag )
            {
                // Integer Random.Range excludes the maximum, so the defaults 10 and 20 give 10 to
                // 19.
                var damageAmount = UnityEngine.Random.Range( damage.minDamage, damage.maxDamage );

                gameObject.SendMessage( "ApplyDamage", damageAmount );
            }
        }
    }
}

[Serializable]
public class Damage
{
    public string tag = string.Empty;
    public int minDamage = 10;
    public int maxDamage = 20;
}
