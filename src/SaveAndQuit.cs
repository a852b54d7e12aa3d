using UnityEngine;

public class SaveAndQuit : MonoBehaviour {
	
	void Update ()
	{
	}
	
	void OnMouseDown()
	{
		// Destroy the music and go to the main menu
		if (GameObject.Find("Music") != null)
		{
			GameObject.Destroy (GameObject.Find ("Music"));
		}
		
		// Time scale is restored because the pause menu sets it to 0, and that would carry over
		// into the next scene.
		Time.timeScale = 1.0F;
		Application.LoadLevel("MainMenu");
	}
}
