using UnityEngine;

public class CreditsDisplay : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This reads the preference every frame, so credit changes show without a refresh call.
		GetComponent<GUIText>().text = "Credits: " + PlayerPrefs.GetInt("Credits");
	}
}
