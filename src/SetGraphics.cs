/*
 * Stores the chosen graphics quality under the Quality preference and loads MultiplayerMenu when
 * this texture is tapped or clicked.
 */
using UnityEngine;

/// <summary>
/// Setsensitivity also uses these levels for sensitivity.
/// </summary>
public enum GraphicsQuality
{
	Low,
	Medium,
	High
}

public class SetGraphics : MonoBehaviour {
	
	public GraphicsQuality Quality;

	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{	SetQuality(); }
			}
		}
	}
	
	void OnMouseDown()
	{
		SetQuality();
	}
	
	private void SetQuality ()
	{
		// GraphicsQualityManager lowercases the stored text before comparing it, so the
		// capitalised names still match.
		switch(Quality)
		{
			case GraphicsQuality.Low:
				PlayerPrefs.SetString("Quality", "Low");
				break;
			case GraphicsQuality.Medium:
				PlayerPrefs.SetString("Quality", "Medium");
				break;
			case GraphicsQuality.High:
				PlayerPrefs.SetString("Quality", "High");
				break;
		}
		Application.LoadLevel ("MultiplayerMenu");
	}
}
