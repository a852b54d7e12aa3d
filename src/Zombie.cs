/*
 * Only the network server picks a random living Player, walks toward it and attacks it through
 * RPCs. Every peer runs TakeDamage. A zombie dies when Health reaches zero or after four minutes
 * alive. Two seconds after death, the server clears its buffered RPCs and destroys it on the
 * network. All timers use the wall clock.
 */
using System;
using System.Collections;
using UnityEngine;


public class Zombie : MonoBehaviour
{
    private GameObject target;
    public float Health = 100;
    public float Damage = 10;
    public bool Dead = false;
    /// <summary>
    /// Used to allow no more than one attack per second.
    /// </summary>
    private DateTime lastAttack = DateTime.Now;
    private float moveSpeed = 3f;
    private DateTime lastPositionUpdate = DateTime.Now;
    System.Random random = new System.Random();

    DateTime startTime = DateTime.Now;
    DateTime timeOfDeath;

    void Start()
    {
        DontDestroyOnLoad( gameObject );

        if ( Network.peerType == NetworkPeerType.Server )
        {
            FindTarget();
            // Only the server moves the zombie, so only the server enables the controller.
            GetComponent<CharacterController>().enabled = true;
        }
    }

    private void FindTarget()
    {
        var allPlayers = GameObject.FindGameObjectsWithTag( "Player" );
        ArrayList players = new ArrayList();
        for ( int i = 0; i < allPlayers.Length; i++ )
        {
            // Dead players are skipped; if no player is alive, the target stays as it was and
            // Update calls this again.
            if ( !allPlayers[i].GetComponent<HealthController>().dead )
            {
                players.Add( allPlayers[i] );
            }
        }

        if ( players.Count > 0 )
        {
            target = players[UnityEngine.Random.Range( 0, players.Count )] as GameObject;
        }
    }

    void Update()
    {
        if ( Network.peerType != NetworkPeerType.Server )
        {
            return;
        }

        if ( Dead == false )
        {
            if ( target == null )
            {
                FindTarget();
                return;
            }

            TimeSpan sinceGameStart = DateTime.Now - startTime;
            // Timed from when this component was created, so any zombie older than four minutes
            // dies even without damage.
            if ( sinceGameStart.TotalMinutes > 4 )
            {
                Die();
                return;
            }

            Vector3 targetPosition = target.transform.position;
            Vector3 myPosition = new Vector3( targetPosition.x, transform.position.y, targetPosition.z );

            transform.LookAt( myPosition );

            var distance = Vector3.Distance( targetPosition, transform.position );

            // Beyond 5 units it walks at 3 units per second; within 5 it attacks, or picks a new
            // target if the current one is dead.
            if ( distance > 5 )
            {
                // Start following
                var amountToMove = moveSpeed * Time.deltaTime;

                GetComponent<CharacterController>().Move( transform.forward * amountToMove );
            }
            else
            {
                if ( !target.GetComponent<HealthController>().dead )
                {
                    // Attack!
                    TimeSpan timeSinceLastAttack = DateTime.Now - lastAttack;
                    // After an attack at time 0, the next one waits until more than 1000 ms have
                    // passed.
                    if ( timeSinceLastAttack.TotalMilliseconds > 1000 )
                    {
                        lastAttack = DateTime.Now;
                        networkView.RPC( "ZombieAttackAnim", RPCMode.All, networkView.viewID );
                        target.networkView.RPC( "TakeDamage", RPCMode.All, target.networkView.viewID, Damage, networkView.viewID );
                    }
                }
                else
                {
                    FindTarget();
                }
            }
        }
        else
        {// Dead
            TimeSpan lifetime = DateTime.Now - timeOfDeath;
            // This gives the death clip sent by Die two seconds before the object is removed.
            if ( lifetime.TotalMilliseconds > 2000 )
            {
                Network.RemoveRPCs( networkView.viewID );
                Network.Destroy( networkView.viewID );
            }
        }
    }


    [RPC]
    void SetPosition( NetworkViewID viewId, float x, float y, float z )
    {
        Debug.Log( "Setting position" );
        if ( viewId != networkView.viewID )
        {
            return;
        }

        transform.position = new Vector3( x, y, z );
    }

    [RPC]
    void TakeDamage( NetworkViewID viewId, float damage, NetworkViewID attackerViewId )
    {
        // Hits on a zombie that is already dead are ignored, so a kill is credited only once.
        if ( Dead )
        {
            return;
        }
        if ( networkView.viewID != viewId )
        {
            return;
        }

        Debug.Log( "Here" );

        if ( Network.peerType == NetworkPeerType.Server )
        {
            networkView.RPC( "ZombieHitAnim", RPCMode.All, networkView.viewID );
        }

        Health -= damage;

        if ( Health <= 0 )
        {
            // If no player's view matches the attacker ID, the kill RPC goes through this zombie's
            // own view.
            NetworkView killerView = networkView;

            foreach ( GameObject player in GameObject.FindGameObjectsWithTag( "Player" ) )
            {
                if ( player.networkView.viewID == attackerViewId )
                {
                    killerView = player.networkView;
                    break;
                }
            }

            // Every peer runs this method, so only the server sends the hit, kill and death RPCs,
            // and each is sent once.
            if ( Network.peerType == NetworkPeerType.Server )
            {
                killerView.RPC( "GiveKill", RPCMode.All, attackerViewId );
            }

            // The zombie died, rip.
            Die();
        }
    }

    private void Die()
    {

        Dead = true;
        timeOfDeath = DateTime.Now;

        if ( Network.peerType == NetworkPeerType.Server )
        {
            networkView.RPC( "ZombieDieAnim", RPCMode.All, networkView.viewID );
        }
    }
}
