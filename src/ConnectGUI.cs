/*
 * Holds the address text box for the connect screen. It starts from the address saved as LastIp
 * and is redrawn on each GUI pass; ConnectButton reads the current value when clicked. Its RPC
 * handlers copy the server's level, game type and team scores to this client.
 */
using UnityEngine;

public class ConnectGUI : MonoBehaviour 
{
	public string ipAddress;
	int buttonSize = 64;
	
	// Use this for initialization
	void Start () 
	{
		ipAddress = PlayerPrefs.GetString("LastIp");
		// A saved value that contains ".string", in any letter case, is cleared, so the field
		// starts empty.
		if(ipAddress.ToLower().Contains(".string"))
		{
			ipAddress = string.Empty;
		}
	}
	
	void OnGUI()
	{
		GUIStyle centerStyle = new GUIStyle();
		centerStyle.font = (Font)Resources.Load("Commodore");
		centerStyle.normal.background = (Texture2D)Resources.Load("whitesquare");
		centerStyle.alignment = TextAnchor.MiddleCenter;
		
		// The box spans the middle three quarters of the screen width, sits one button height
		// above the vertical center, and accepts at most 20 characters.
		ipAddress = GUI.TextField(new Rect(Screen.width/8, Screen.height/2 - buttonSize, Screen.width / 4 * 3, buttonSize), ipAddress, 20, centerStyle);	
	}
	
	[RPC]
	void SetGameType(int gameType)
	{
		Debug.Log("Setting game type");
		PlayerPrefs.SetInt("GameType", gameType);
	}
	
	[RPC]
    void SetLevel(string level)
    {
		if (Application.loadedLevelName != level)
        {
			Application.LoadLevel(level);
		}
	}
	
	[RPC]
	void SetTeamScore(int redScore, int blueScore)
	{
		Debug.Log("Setting team score");
		PlayerPrefs.SetInt("RedScore", redScore);
		PlayerPrefs.SetInt("BlueScore", blueScore);
	}
}
