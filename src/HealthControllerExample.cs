/*
 * This keeps a health value that drops with damage, shows it on screen, and can play a hit clip.
 * When it starts and when it is destroyed, it reports its name, health, pose and tag through
 * AIEnemyEvents.onRefreshTargetList, so listeners can rebuild their target lists.
 */
using UnityEngine;

public class HealthControllerExample : MonoBehaviour
{

    public float health = 100f;

    public string hitAnimation = string.Empty;

    private void Start()
    {
        if ( hitAnimation != string.Empty )
        {
            // Wrap mode Once and layer 3 make the hit clip play a single time on its own layer,
            // and stopping it keeps it from running at start.
            this.animation[hitAnimation].wrapMode = WrapMode.Once;
            this.animation[hitAnimation].layer = 3;
            this.animation.Stop( hitAnimation );
        }

        // The call is skipped when nobody has subscribed.
        if ( AIEnemyEvents.onRefreshTargetList != null )
        {
            AIEventArgs args = new AIEventArgs();
            args.name = gameObject.name;
            args.health = this.health;
            args.position = gameObject.transform.position;
            args.rotation = gameObject.transform.rotation;
            args.tag = gameObject.tag;

            AIEnemyEvents.onRefreshTargetList( args );
        }
    }

    protected void OnCollisionEnter( Collision collision )
    {
        // Any collision costs a flat 10 health, no matter what was hit.
        ApplyDamage( 10f );
    }

    public void ApplyDamage( float damage )
    {
        health -= damage;

        if ( hitAnimation != string.Empty )
        {
            this.animation.CrossFadeQueued( hitAnimation, 0.1f, QueueMode.PlayNow );
        }
    }

    private void OnGUI()
    {
        GUILayout.Label( "Player Health: " + health );
    }

    private void OnDestroy()
    {
        RefreshTargetLists();
    }

    private void RefreshTargetLists()
    {
        if ( AIEnemyEvents.onRefreshTargetList != null )
        {
            AIEventArgs args = new AIEventArgs();
            args.name = gameObject.name;
            args.health = this.health;
            args.position = gameObject.transform.position;
            args.rotation = gameObject.transform.rotation;
            args.tag = gameObject.tag;

            AIEnemyEvents.onRefreshTargetList( args );
        }
    }
}
