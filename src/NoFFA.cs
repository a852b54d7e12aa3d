using UnityEngine;

public class NoFFA : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The object is removed in free-for-all, so it stays only in team games.
		if(PlayerPrefs.GetInt("GameType") == (int)GameType.FFA)
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
