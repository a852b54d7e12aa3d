/*
 * Connects to the address typed on the connect screen: on click it reads the address from the
 * camera's ConnectGUI, shows the Loading text, sets proxy use from the saved UseNAT preference,
 * connects on port 25000 and saves the address as LastIp. Its RPC handlers follow the server's
 * level, game type and team scores once connected, and Q jumps straight to the MPTest level.
 */
using UnityEngine;

public class ConnectButton : MonoBehaviour 
{
	int port = 25000;
	bool useNAT = true;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Q))
		{
			Application.LoadLevel("MPTest");
		}
	}
	
	void OnMouseDown()
	{
		string ipAddress = Camera.main.GetComponent<ConnectGUI>().ipAddress;
		Connect(ipAddress);
	}
	
	void Connect(string ipAddress)
    {
		GameObject.Find("Loading").GetComponent<GUIText>().enabled = true;
		
		// A stored 0, which is also what a missing key reads as, turns the proxy on; any other
		// value, such as the toggle's 1, turns it off.
		useNAT = PlayerPrefs.GetInt("UseNAT") == 0;
		Network.useProxy = useNAT;
		
		Network.Connect(ipAddress, port);
		PlayerPrefs.SetString("LastIp", ipAddress);
    }

    void OnConnectedToServer()
    {
		Debug.Log("Connected!!!");        
	}
	
	[RPC]
    void SetLevel(string level)
    {
		// An RPC naming the level already loaded is ignored, so repeated SetLevel calls don't
		// reload the scene.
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
