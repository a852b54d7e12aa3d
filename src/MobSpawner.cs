/*
 * This runs only on the network server. When no Enemy-tagged object is left and a random wait has
 * passed, it spawns a random number of mobs at random MobSpawn-tagged points, each offset on X and
 * Z. The object survives scene loads, and its mesh is hidden.
 */
using UnityEngine;
using System;

public class MobSpawner : MonoBehaviour
{

    public GameObject[] MobsToSpawn;
    /// <summary>
    /// Values are milliseconds compared against the wall clock, so the defaults wait 10 to 30
    /// seconds.
    /// </summary>
    public int MaxInterval = 30 * 1000;
    public int MinInterval = 10 * 1000;
    public int MinMobs = 1;
    public int MaxMobs = 4;
    public int Radius = 10;
    private GameObject[] mobSpawns;

    private int NextSpawnInterval;

    private DateTime lastSpawn = DateTime.Now;
    private System.Random random = new System.Random();

    void Start()
    {

        DontDestroyOnLoad( gameObject );
        NextSpawnInterval = UnityEngine.Random.Range( MinInterval, MaxInterval );

        GetComponent<MeshRenderer>().enabled = false;

        mobSpawns = GameObject.FindGameObjectsWithTag( "MobSpawn" );
    }


    void Update()
    {
        if ( Network.peerType != NetworkPeerType.Server )
        {
            return;
        }

        if ( GameObject.FindGameObjectsWithTag( "Enemy" ).Length == 0 )
        {
            // There are no mobs, so we should try to spawn some.

            if ( ( DateTime.Now - lastSpawn ).TotalMilliseconds > NextSpawnInterval )
            {
                // Release the mobs.
                Spawn();
            }
        }
    }

    void Spawn()
    {
        lastSpawn = DateTime.Now;
        NextSpawnInterval = UnityEngine.Random.Range( MinInterval, MaxInterval );

        // Integer Random.Range excludes the maximum, so the defaults 1 and 4 give 1 to 3 mobs.
        var mobCount = UnityEngine.Random.Range( MinMobs, MaxMobs );
        Debug.Log( "Spawning " + mobCount + " mobs" );

        for ( var i = 0; i < mobCount; i++ )
        {
            var spawn = (int)Mathf.Ceil( UnityEngine.Random.value * mobSpawns.Length - 1 );

            var spawnPoint = mobSpawns[spawn].transform.position;

            var deltaX = random.Next( 0, 2 ) == 0 ? 1 : -1;
            var deltaZ = random.Next( 0, 2 ) == 0 ? 1 : -1;

            // System.Random.Next also excludes its maximum, so with Radius 10 each offset is 5 to
            // 9 units, and the line above picks the sign; the mob lands in a square ring around
            // the point.
            var xOffset = random.Next( Radius / 2, Radius ) * deltaX;
            var zOffset = random.Next( Radius / 2, Radius ) * deltaZ;

            var position = new Vector3( spawnPoint.x + xOffset, spawnPoint.y, spawnPoint.z + zOffset );
            Network.Instantiate( MobsToSpawn[UnityEngine.Random.Range( 0, MobsToSpawn.Length )], position, transform.rotation, 0 );
        }
    }
}
