/*
 * In a networked session, Start sends OnNetworkLoadedLevel to every GameObject; this component
 * responds by network-instantiating ObjectToSpawn at a randomly chosen SpawnPoint. When a player
 * leaves, that player's buffered RPCs in group 0 and their network objects are removed.
 */
using UnityEngine;

public class Spawner : MonoBehaviour 
{
	public Transform ObjectToSpawn;
	
	void Start () 
	{
		if(Network.peerType != NetworkPeerType.Disconnected)
		{
			foreach(GameObject obj in FindObjectsOfType(typeof(GameObject)))
			{
				obj.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnNetworkLoadedLevel () 
	{
		GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
		// The integer form of Random.Range excludes the upper bound, so the index always falls
		// within the array.
		GameObject spawn = spawnPoints[Random.Range(0, spawnPoints.Length)];
	    Network.Instantiate(ObjectToSpawn, spawn.transform.position, spawn.transform.rotation, 0);
	}
	
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		Network.RemoveRPCs(player, 0	);
		Network.DestroyPlayerObjects(player);
	}
}
