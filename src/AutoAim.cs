using UnityEngine;

public class AutoAim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The label is refreshed every frame from PlayerPrefs; an unset key reads as 0, which
		// shows OFF.
		int autoAim = PlayerPrefs.GetInt("AutoAim");
		if (autoAim == 0)
		{	guiText.text = "Aim Assist: OFF"; }
		else
		{	guiText.text = "Aim Assist: ON"; }
	}
	
	void OnMouseUp ()
	{
		// Toggle the settings
		int autoAim = PlayerPrefs.GetInt("AutoAim");
		if (autoAim == 0)
			PlayerPrefs.SetInt("AutoAim", 1);
		
		else
			PlayerPrefs.SetInt("AutoAim", 0);
	}
}
