/*
 * The owner of the network view watches the CharacterController's velocity. It sends
 * ZombieStartWalk or ZombieStopWalk to all peers only when it switches between idle and walking,
 * not on every frame. The other handlers play the attack, hit and death clips sent by Zombie. Each
 * handler ignores calls that carry another view's ID.
 */
using UnityEngine;

public class ZombieAnimations : MonoBehaviour
{
    WalkState state;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if ( networkView.isMine )
        {
            CharacterController controller = GetComponent<CharacterController>();
            if ( controller.velocity != Vector3.zero )
            {
                if ( state == WalkState.Idle )
                {
                    state = WalkState.Walking;
                    networkView.RPC( "ZombieStartWalk", RPCMode.All, networkView.viewID );
                }
            }
            else
            {
                if ( state != WalkState.Idle )
                {
                    state = WalkState.Idle;
                    networkView.RPC( "ZombieStopWalk", RPCMode.All, networkView.viewID );
                }
            }
        }
    }

    [RPC]
    void ZombieStartWalk( NetworkViewID viewId )
    {
        if ( viewId != networkView.viewID )
        {
            return;
        }

        // The walk clip starts only when nothing else is playing, so it never cuts off an attack
        // or hit clip.
        if ( animation.isPlaying == false )
        {
            animation.Play( "z_walk" );
        }
    }

    [RPC]
    void ZombieStopWalk( NetworkViewID viewId )
    {
        if ( viewId != networkView.viewID )
        {
            return;
        }

        animation.Stop( "z_walk" );
    }

    [RPC]
    void ZombieAttackAnim( NetworkViewID viewId )
    {
        if ( viewId != networkView.viewID )
        {
            return;
        }

        animation.Play( "z_attack" );
        audio.Play();
    }

    [RPC]
    void ZombieHitAnim( NetworkViewID viewId )
    {
        if ( viewId != networkView.viewID )
        {
            return;
        }

        animation.CrossFade( "z_hit" );
    }

    [RPC]
    void ZombieDieAnim( NetworkViewID viewId )
    {
        if ( viewId != networkView.viewID )
        {
            return;
        }

        // Stopping every clip first keeps walk or attack from running on under the death clip.
        animation.Stop();
        animation.Play( "z_die" );
    }
}
