/*
 * Sets up a dedicated server from the text file foo.txt, where lines containing servername:,
 * gametype: or mapname: set those values and the server name is cut to 32 characters. The values
 * are then saved to preferences with DedicatedServer set to 1 and both team scores set to 0, and
 * the named map is loaded.
 */
using UnityEngine;
using System.IO;

public class StartMasterServer : MonoBehaviour 
{	
	string serverName;
	int gameType;
	string mapName;
	
	// Use this for initialization
	void Start () 
	{
		FileStream stream = null;
		StreamReader reader = null;
		
		try
		{
			stream = new FileStream("foo.txt", FileMode.Open);
			reader = new StreamReader(stream);
			while(true)
			{
				string line = reader.ReadLine();
				if(line == null)
				{
					break;
				}
			
				// Keys are found with Contains and removed wherever they appear, so
				// "servername:Arena" gives "Arena"; only the first matching key on a line is used.
				if(line.Contains("servername:"))
				{
					string name = line.Replace("servername:", string.Empty);
					serverName = name.Length > 32 ? name.Substring(0, 32) : name;
				}
				else if(line.Contains("gametype:"))
				{
					// A value that is not a number makes int.Parse throw, which ends Start before
					// any preferences are saved.
					gameType = int.Parse(line.Replace("gametype:", string.Empty));
				}
				else if(line.Contains("mapname:"))
				{
					mapName = line.Replace("mapname:", string.Empty);	
				}
			
				Debug.Log(line);
			}
		}
		finally
		{
			// The reader is closed before its stream, whether the file was read fully or an
			// exception was thrown.
			if(reader != null)
			{
				reader.Close();	
			}
			
			if(stream != null)
			{
				stream.Close();	
			}
		}
		
		
		PlayerPrefs.SetInt("DedicatedServer", 1);
		PlayerPrefs.SetString("ServerName", serverName);
		PlayerPrefs.SetInt("GameType", gameType);
		PlayerPrefs.SetInt("RedScore", 0);
		PlayerPrefs.SetInt("BlueScore", 0);
		PlayerPrefs.SetString("CurrentLevel", mapName);
		Application.LoadLevel(mapName);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
