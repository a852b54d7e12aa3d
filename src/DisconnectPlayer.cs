/*
 * Leaves a match on click. A host first unregisters from the master server and sends
 * HostDisconnected to the other peers through its own player's NetworkView. Every peer then
 * disconnects, destroys all GameObjects except the one named IAPBuyer, and loads the Connect
 * level.
 */
using UnityEngine;

public class DisconnectPlayer : MonoBehaviour 
{
	void OnMouseDown()
	{
		if(Network.peerType == NetworkPeerType.Server)
		{
			MasterServer.UnregisterHost();    
			FindPlayer().networkView.RPC("HostDisconnected", RPCMode.Others);	
		}
		
		Network.Disconnect(1000);
		
		foreach(GameObject obj in FindObjectsOfType(typeof(GameObject)))
		{
			if(obj.name != "IAPBuyer")
			{
				Destroy(obj);
			}
		}
		
		Application.LoadLevel("Connect");
	}
	
	/// <summary>
	/// Returns the Player-tagged object whose NetworkView is owned by this peer, or null if there
	/// is none.
	/// </summary>
	GameObject FindPlayer()
	{
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Player"))
		{
			NetworkView netObj = obj.GetComponent<NetworkView>();
			if(netObj.isMine)
			{
				return obj;
			}
		}
		
		return null;
	}
}
