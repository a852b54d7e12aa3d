/*
 * Loads the Loading scene when this GUI texture is tapped or clicked, first showing the
 * LoadingText label.
 */
using UnityEngine;

public class Continue : MonoBehaviour {

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				// Only touches that begin inside this texture count.
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
					Application.LoadLevel("Loading"); }
			}
		}
	}
	
	void OnMouseDown()
	{
		GameObject.Find ("LoadingText").GetComponent<GUIText>().enabled = true;
		Application.LoadLevel("Loading");
	}
}
