using UnityEngine;

public class ConnectionGUI : MonoBehaviour {
	
	private bool dedicatedServer;
	
	private string remoteIP = "127.0.0.1";
	private int remotePort = 25000;
	
	private int listenPort = 25000;
	
	bool useNAT = true;
	
	void Start() {
		// This keeps the session updating while the window lacks focus.
		Application.runInBackground = true;
		
		// check if we're setting up a dedicated server
		dedicatedServer = PlayerPrefs.GetInt("DedicatedServer") == 1;
	}
	
	void Update() {
		// This runs every frame while disconnected, so a host session starts automatically and
		// starts again after a disconnect; a server that fails to start stops it until the level
		// loads again.
		if (Network.peerType == NetworkPeerType.Disconnected)
	    {
			useNAT = true;
			
			Network.useProxy = false;

			// connect watch out for case where there are no name chosen
			if (PlayerPrefs.GetString("PlayerName") == string.Empty)
				PlayerPrefs.SetString("PlayerName","Player");
			
			NetworkConnectionError error 
				= Network.InitializeServer(dedicatedServer ? 16 : 15, listenPort, useNAT);
					
			if (error != NetworkConnectionError.NoError) {
				Debug.LogError("Server start failed: " + error);
				enabled = false;
			}
			// if we're not using a dedicated server, send a servermessage to players
			else if (!dedicatedServer) {
				// Every object is told the level is loaded, as a client is in OnConnectedToServer.
				GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
				foreach (GameObject go in gos)		
	    	    	go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnGUI() {
		
		GUI.skin.font = Resources.Load("Commodore") as Font;
	}
	
	void OnConnectedToServer() {
		GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
		foreach (GameObject go in gos)		
                go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);		
	}
}
