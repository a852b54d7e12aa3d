using UnityEngine;

public class ToggleNAT : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		int useNAT = PlayerPrefs.GetInt("UseNAT");
		// A value of 0, which is also the unset default, shows YES and makes ConnectButton use the
		// proxy.
		if(useNAT == 0)
		{
			guiText.text = "Use NAT: YES";
		}
		else
		{
			guiText.text = "Use NAT: NO";
		}
	}
	
	void OnMouseUp()
	{
		int useNAT = PlayerPrefs.GetInt("UseNAT");
		if(useNAT == 0)
		{
			PlayerPrefs.SetInt("UseNAT", 1);
		}
		else
		{
			PlayerPrefs.SetInt("UseNAT", 0);
		}
	}
}
