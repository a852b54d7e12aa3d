/*
 * On click, stores the chosen sensitivity under the Sensitivity preference, using the
 * GraphicsQuality levels, then loads MultiplayerMenu.
 */
using UnityEngine;

public class Setsensitivity : MonoBehaviour {
	
	public GraphicsQuality Quality;

	void OnMouseDown()
	{
		SetQuality();
	}
	
	private void SetQuality ()
	{
		// TouchLook turns these values into multipliers of 0.5, 1 and 2.
		switch(Quality)
		{
			case GraphicsQuality.Low:
				PlayerPrefs.SetString("Sensitivity", "Low");
				break;
			case GraphicsQuality.Medium:
				PlayerPrefs.SetString("Sensitivity", "Medium");
				break;
			case GraphicsQuality.High:
				PlayerPrefs.SetString("Sensitivity", "High");
				break;
		}
		Application.LoadLevel ("MultiplayerMenu");
	}
}
