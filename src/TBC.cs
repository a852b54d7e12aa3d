/*
 * Ignores input for ten seconds, then returns to MainMenu when this texture is tapped or clicked.
 */
using UnityEngine;

public class TBC : MonoBehaviour {
	
	private System.DateTime startTime = System.DateTime.Now;
	
	void Start ()
	{

	}
	
	void Update ()
	{
		System.TimeSpan diff = System.DateTime.Now - startTime;
		// Checked every frame, so touches in the first ten seconds are dropped, not queued.
		if (diff.TotalSeconds < 10)
			return;

		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	Application.LoadLevel("MainMenu"); }
			}
		}
	}
	
	void OnMouseDown()
	{
		System.TimeSpan diff = System.DateTime.Now - startTime;
		if (diff.TotalSeconds < 10)
			return;

		Application.LoadLevel("MainMenu");
	}
}
