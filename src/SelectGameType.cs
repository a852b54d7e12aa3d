/*
 * On click, saves the chosen game type, sets both team scores to 0, shows the Loading text and
 * loads the SelectMap level.
 */
using UnityEngine;

public class SelectGameType : MonoBehaviour 
{
	public GameType GameType;
	
	void OnMouseDown()
	{
		GameObject.Find("Loading").GetComponent<GUIText>().enabled = true;
		
		PlayerPrefs.SetInt("GameType", (int)GameType);
		PlayerPrefs.SetInt("RedScore", 0);
		PlayerPrefs.SetInt("BlueScore", 0);
		
		Application.LoadLevel("SelectMap");
	}
}
