/*
 * Loads the Loading scene when this texture is tapped or clicked.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				// Only touches that begin on the texture count.
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	Application.LoadLevel("Loading"); }
			}
		}
	}
	
	void OnMouseDown()
	{
		Application.LoadLevel("Loading");
	}
}
