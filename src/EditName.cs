/*
 * Keeps the name text box for the naming screen. It starts from the saved PlayerName and is
 * redrawn on each GUI pass, accepts at most 12 characters, and ConfirmName reads PlayerName from
 * it.
 */
using UnityEngine;

public class EditName : MonoBehaviour 
{
	public string PlayerName;
	int buttonSize = 64;
	
	// Use this for initialization
	void Start () 
	{
		PlayerName = PlayerPrefs.GetString("PlayerName");
	}
	
	void OnGUI()
	{
		GUIStyle centerStyle = new GUIStyle();
		centerStyle.font = (Font)Resources.Load("Commodore");
		centerStyle.normal.background = (Texture2D)Resources.Load("whitesquare");
		centerStyle.alignment = TextAnchor.MiddleCenter;
		
		PlayerName = GUI.TextField(new Rect(Screen.width/8, Screen.height/2 - buttonSize, Screen.width / 4 * 3, buttonSize), PlayerName, 12, centerStyle);	
	}	
}
