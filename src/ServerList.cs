/*
 * Shows public games from the master server one page at a time. It requests the host list on wake
 * and again every 10 seconds from OnGUI, reads the cached list on each GUI pass, and shows only
 * games with free slots, each with a Connect button. ServerListNext advances StartNumber, and the
 * Next text is shown only when more entries lie past the current page. Its RPC handlers follow the
 * server's level, game type and team scores once connected.
 */
using UnityEngine;
using System;

public class ServerList : MonoBehaviour 
{
	public int StartNumber = 0;
	public int ServersPerPage = 4;
	/// <summary>
	/// RegisterOnMasterServer registers hosts under this same name, so the two must match for hosts
	/// to appear in the list.
	/// </summary>
	public static string MasterGameName = "Block Zombies Ammonite Android";
	
	DateTime lastRefresh = DateTime.Now;
	
	void Awake()
	{
		MasterServer.RequestHostList(MasterGameName);
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame, so the refresh is timed by the clock rather than
		// counted by calls.
		TimeSpan timeSinceLastRefresh = DateTime.Now - lastRefresh;
		if(timeSinceLastRefresh.TotalSeconds > 10)
		{
			Debug.Log("Here");
			lastRefresh = DateTime.Now;
			MasterServer.RequestHostList(MasterGameName);
		}
		
		
		GUI.skin.font = (Font)Resources.Load("Commodore");
    	HostData[] data = MasterServer.PollHostList();
		
		GUILayout.BeginArea(new Rect(0, Screen.height / 4 + 30 ,Screen.width, Screen.height));
		if(data.Length > 0)
		{	
			GameObject.Find("Next").GetComponent<GUIText>().enabled = data.Length > StartNumber + ServersPerPage;
			
			
			// For example, with StartNumber 4, four servers per page and 6 hosts, only indices 4
			// and 5 are shown; full games in that range are skipped, so a page can show fewer
			// rows.
			for(int i = StartNumber; i < StartNumber + ServersPerPage && i < data.Length; i++)
			{
				HostData element = data[i];
				if(element.connectedPlayers < element.playerLimit)
				{
					GUILayout.BeginHorizontal();
					string labelText = element.gameName + " " + element.connectedPlayers + "/" + element.playerLimit;
					GUILayout.Label(labelText);
					
					// The comment field holds the external IP that the host set when it
					// registered.
					string ipAddress = element.comment;
					GUILayout.Space(5);
					GUILayout.FlexibleSpace();
									
					if(GUILayout.Button ("Connect"))
					{
						// Games whose name contains "ammonite", in any letter case, connect
						// without the proxy; all other games use it.
						bool useNat = element.gameName.ToLower().Contains("ammonite") ? false : true;
						Connect(ipAddress, element.port, useNat); 
					}
				
					GUILayout.EndHorizontal();
				}
			}
			
		}
		else
		{
			GameObject.Find("Next").GetComponent<GUIText>().enabled = false;
			StartNumber = 0; //reset list in case we went too far forward
			
			GUILayout.Label("Searching for public games...");
		}
		
		GUILayout.EndArea();
	}
	
	void Connect(string ip, int port, bool useNAT)
    {
		Network.useProxy = useNAT;
		
		Network.Connect(ip, port);
		PlayerPrefs.SetString("LastIp", ip);
		
		GameObject.Find("Connecting").GetComponent<GUIText>().enabled = true;
    }
	
	void Connect(HostData element)
    {
		Network.useProxy = element.useNat;
		
		Network.Connect(element.guid);
		PlayerPrefs.SetString("LastIp", element.ip.ToString());
    }

    void OnConnectedToServer()
    {
		Debug.Log("Connected!!!");        
	}
	
	[RPC]
    void SetLevel(string level)
    {
		Debug.Log("Setting level");
		if (Application.loadedLevelName != level)
        {
			Application.LoadLevel(level);
		}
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
