/*
 * Starts a new game: a tap or click on this texture shows LoadingText, sets CurrentLevel to
 * MiddleEast and loads Loading.
 */
using UnityEngine;

public class New : MonoBehaviour {

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
					// The Loading scene reads this key to pick the level and its image.
					PlayerPrefs.SetString("CurrentLevel", "MiddleEast");
					Application.LoadLevel("Loading"); }
			}
		}
	}
	
	void OnMouseDown()
	{
		GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
		PlayerPrefs.SetString("CurrentLevel", "MiddleEast");
		Application.LoadLevel("Loading");
	}
}
