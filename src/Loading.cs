/*
 * Shows the loading image for the level stored under CurrentLevel. A tap or click on this texture
 * then hides the TapToContinue prompt, shows LoadingText and loads that level.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	
	private string nextLevel;
	
	void Start ()
	{
		// Load the correct loading image for this map, based on the "current level" in the player prefs
		nextLevel = PlayerPrefs.GetString("CurrentLevel");
		// A missing key reads as an empty string, so a first run goes to MiddleEast.
		if (nextLevel == string.Empty)
			nextLevel = "MiddleEast";
		
		// Expects an object named Loading_ plus the level name, e.g. Loading_MiddleEast.
		GameObject.Find ("Loading_" + nextLevel).GetComponent<GUITexture>().enabled = true;
	}

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	
					GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
					GameObject.Find ("TapToContinue").GetComponent<GUIText>().enabled = false;
					Application.LoadLevel(nextLevel); }
			}
		}
	}
	
	void OnMouseDown()
	{
		GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
		GameObject.Find ("TapToContinue").GetComponent<GUIText>().enabled = false;
		Application.LoadLevel(nextLevel);
	}
}
