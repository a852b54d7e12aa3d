/*
 * Registers a running server with the master server once its external address is known, checking
 * on each frame until it succeeds; the registered flag limits this to one registration. The server
 * name comes from ServerName or the player's name, plus the current level. Pressing P clears the
 * cached host list.
 */
using UnityEngine;

public class RegisterOnMasterServer : MonoBehaviour 
{
	bool registered = false;
	bool dedicatedServer;
		
	void Start()
	{
		dedicatedServer = PlayerPrefs.GetInt("DedicatedServer") == 1;
	}
	
	void Update()
	{
		if(Network.peerType == NetworkPeerType.Server)
		{
			if(!registered)
			{	
				// While the external IP still reads as unassigned, registration is retried on the
				// next frame.
				if(Network.player.externalIP.ToLower().Contains("unassigned"))
				{
					return;	
				}
			    
				if(PlayerPrefs.GetString("PlayerName") == string.Empty)
				{
					PlayerPrefs.SetString("PlayerName", "Player");	
				}
				
				string serverName = PlayerPrefs.GetString("ServerName");
				if(serverName == string.Empty)
				{
					serverName = PlayerPrefs.GetString("PlayerName") + "'s game";	
				}
				
				// For example, the player name Player on level Arena gives "Player's game
				// [Arena]".
				serverName = serverName + " [" + Application.loadedLevelName + "]";
				
				Debug.Log("Registered " + Network.player.externalIP);
				
				// A dedicated server with no ServerName set uses a fixed official name instead,
				// which also drops the level suffix.
				if(dedicatedServer && PlayerPrefs.GetString("ServerName") == string.Empty)
				{
					serverName = "Ammonite Official US";	
				}
				
				MasterServer.dedicatedServer = dedicatedServer;
				// The external IP is sent as the comment field, which ServerList later uses as the
				// address to connect to.
				MasterServer.RegisterHost(ServerList.MasterGameName, serverName, Network.player.externalIP);
				registered = true;
			}
		}	
		
		if(Input.GetKeyDown(KeyCode.P))
		{
			MasterServer.ClearHostList();			
		}
	}
}
