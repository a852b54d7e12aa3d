/*
 * Plays character animations across the network. The owning peer watches its CharacterController
 * and sends StartWalk or StopWalk only when movement starts or stops. Every RPC carries a view ID,
 * so each copy of a character reacts only to messages meant for it. Other RPCs play the hit, death
 * and respawn clips, set the name tag and the ClassManager name and rank, and show a
 * host-disconnected message.
 */
using UnityEngine;

public enum WalkState
{
	Idle,
	Walking
}

public class NetworkAnimations : MonoBehaviour 
{
	/// <summary>
	/// The last walk state that was broadcast; a walk RPC is sent only when this changes, not on
	/// every frame.
	/// </summary>
	private WalkState state;
	
	public TextMesh NameTag;
	/// <summary>
	/// The player owned by this peer, found lazily in Update; the hit and shoot handlers use it to
	/// ignore RPCs about that player.
	/// </summary>
	GameObject player = null;
	
	// Update is called once per frame
	void Update () 
	{
		if(player == null)
		{
			// The search runs again each frame until the local player exists, because it may spawn
			// after this component starts.
			FindPlayer();
		}
		
		if(networkView.isMine)
		{
			CharacterController controller = GetComponent<CharacterController>();
			if(controller.velocity != Vector3.zero)
			{ 
			   	if(state == WalkState.Idle)
			   	{
					state = WalkState.Walking;
					// RPCMode.All includes the sender, so the owner's own copy also plays the clip
					// through the same RPC.
					networkView.RPC("StartWalk", RPCMode.All, networkView.viewID);
			   	}
			}
			else
			{
				if(state != WalkState.Idle)
			   	{
					state = WalkState.Idle;
					networkView.RPC("StopWalk", RPCMode.All, networkView.viewID);
			   	}
			}
		}
	}
	
	void FindPlayer()
	{
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Player"))
		{
			NetworkView netObj = obj.GetComponent<NetworkView>();
			if(netObj.isMine)
			{
				player = obj;
			}
		}
	}
	
	[RPC]
	void StartWalk(NetworkViewID viewId)
	{
		if(viewId == networkView.viewID)
		{
			animation.Play("f_walk");
		}
	}
	
	[RPC]
	void StopWalk(NetworkViewID viewId)
	{
		if(viewId == networkView.viewID)
		{
			animation.Stop("f_walk");
		}
	}
	
	[RPC]
	void ShootAnim(NetworkViewID viewId)
	{
		// Until the local player has been found, the RPC is ignored.
		if(player != null)
		{
			if(player.networkView.viewID == viewId)
			{
					return;
			}
		
			// Unlike the other handlers, this one plays the hit clip and PlaySound on whichever
			// Player-tagged object matches the ID, not on this object.
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Player"))
			{
				NetworkView netObj = obj.GetComponent<NetworkView>();
				if(netObj.viewID == viewId)
				{
					obj.animation.Play("f_hit");	
					obj.BroadcastMessage("PlaySound");
				}
			}
		}
	}
	
	[RPC]
	void HitAnim(NetworkViewID viewId)
	{
		if(player != null)
		{
			if(player.networkView.viewID == viewId)
			{
					return;
			}
		
			if(viewId == networkView.viewID)
			{
				animation.Play("f_hit");
			}
		}
	}
	
	[RPC]
	void HitAnim2(NetworkViewID viewId)
	{
		// Unlike HitAnim, this handler makes no local-player check, so it also plays on the local
		// player's own copy.
		if(viewId == networkView.viewID)
		{
			animation.Play("f_hit");
		}
	}
	
	[RPC]
	void DieAnim(NetworkViewID viewId)
	{
		if(viewId == networkView.viewID)
		{
			GetComponent<HealthController>().dead = true;
			animation["f_die"].speed = 1f;
			animation.Play("f_die");
		}
	}
	
	[RPC]
	void RespawnAnim(NetworkViewID viewId)
	{
		if(viewId == networkView.viewID)
		{
			GetComponent<HealthController>().dead = false;
			// Respawn reuses the die clip with its speed set to -1, so the clip plays in reverse.
			animation["f_die"].speed = -1f;
			animation.Play("f_die");
			animation["f_die"].normalizedTime = 0;
		}
	}
	
	[RPC]
	void SetName(NetworkViewID viewId, string playerName)
	{
		if(viewId == networkView.viewID)
		{
			NameTag.text = playerName;
			GetComponent<ClassManager>().PlayerName = playerName;
		}
	}
	
	[RPC]
	void SetRank(NetworkViewID viewId, string rank)
	{
		if(viewId == networkView.viewID)
		{
			GetComponent<ClassManager>().PlayerRank = rank;
		}
	}
	
	[RPC]
	void HostDisconnected()
	{
		// The text is set on the loaded HUDMessage prefab before it is instantiated, so the new
		// copy shows that text.
		GameObject obj = (GameObject)Resources.Load("HUDMessage");
		obj.GetComponent<GUIText>().text = "Host disconnected";
		Instantiate(obj);
	}
}
