/*
 * On click, saves this map as CurrentLevel, marks the session as not dedicated, shows the Loading
 * text and loads the map's level.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour 
{
	public string MapName;
	
	void OnMouseDown()
	{
		PlayerPrefs.SetString("CurrentLevel", MapName);
		GameObject.Find("Loading").GetComponent<GUIText>().enabled = true;
		
		PlayerPrefs.SetInt("DedicatedServer", 0);
		Application.LoadLevel(MapName);
	}
}
