using UnityEngine;

public class FirstLoadCredits : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The FirstLoad flag grants the 2000 starting credits only once.
		if(PlayerPrefs.GetInt("FirstLoad") != 1)
		{
			PlayerPrefs.SetInt("FirstLoad", 1);
			PlayerPrefs.SetInt("Credits", 2000);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
