using UnityEngine;

public class GameTypeDisplay : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// An unset preference reads 0, so the label shows FFA.
		guiText.text = ((GameType)PlayerPrefs.GetInt("GameType")).ToString();
	}
}
