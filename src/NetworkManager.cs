/*
 * Stays alive across level loads. On the host, whenever a player connects, it sends the current
 * level name and game type to every peer; the game type is stored in the GameType preference,
 * which the property reads back. On quit, a host unregisters from the master server and then the
 * peer disconnects with a 1000 timeout.
 */
using UnityEngine;

public enum GameType
{
	/// <summary>
	/// These values are stored as ints in preferences and sent in RPCs, so the numbers must not
	/// change.
	/// </summary>
	FFA = 0,
	TDM = 1	
}

public class NetworkManager : MonoBehaviour 
{
	public GameType GameType
	{
		get { return (GameType)PlayerPrefs.GetInt("GameType"); }	
	}
	
	// Use this for initialization
	void Start () 
	{
		// Keeps this object and its NetworkView alive through level loads, so it can still send
		// and receive RPCs.
		DontDestroyOnLoad(gameObject);
	}
	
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
	
	void OnPlayerConnected(NetworkPlayer player) 
	{
		// RPCMode.All includes the host, but the host's own SetLevel below is empty, so the host
		// does not reload its level.
		networkView.RPC("SetLevel", RPCMode.All, Application.loadedLevelName);
		networkView.RPC("SetGameType", RPCMode.All, (int)GameType);
		Debug.Log(Application.loadedLevelName);
		Debug.Log("Player connected from " + player.ipAddress + ":" + player.port);
	}
	
	void OnApplicationQuit()
	{
		if(Network.peerType == NetworkPeerType.Server)
		{
			MasterServer.UnregisterHost();    
		}
		
		Network.Disconnect(1000);
	}
	
	[RPC]
    void SetLevel(string level)
    {
		
	}
	
	[RPC]
	void SetGameType(int gameType)
	{
		Debug.Log("Setting game type");
		PlayerPrefs.SetInt("GameType", gameType);
	}
	
	[RPC]
	void SetTeamScore(int redScore, int blueScore)
	{
		Debug.Log("Setting team score");
		PlayerPrefs.SetInt("RedScore", redScore);
		PlayerPrefs.SetInt("BlueScore", blueScore);
	}
}
