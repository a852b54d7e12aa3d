/*
 * Ignores input for two seconds, then loads the Loading scene when this texture is tapped or
 * clicked.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	/// <summary>
	/// Taken when the component is constructed; both input paths measure the two-second delay from
	/// it.
	/// </summary>
	private System.DateTime startTime = System.DateTime.Now;

	void Update ()
	{
		System.TimeSpan diff = System.DateTime.Now - startTime;
		if (diff.TotalSeconds < 2)
			return;

		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	Application.LoadLevel("Loading"); }
			}
		}
	}
	
	void OnMouseDown()
	{
		System.TimeSpan diff = System.DateTime.Now - startTime;
		if (diff.TotalSeconds < 2)
			return;
		Application.LoadLevel("Loading");
	}
}
