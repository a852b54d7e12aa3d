using UnityEngine;

public class NameTag : MonoBehaviour 
{
	public GameObject MyPlayer;
	
	// Use this for initialization
	void Start () 
	{
		// Only the local player's tag takes the saved name. An empty name keeps the mesh text.
		if(MyPlayer.GetComponent<NetworkView>().isMine)
		{
			if(PlayerPrefs.GetString("PlayerName") != string.Empty)
			{
				GetComponent<TextMesh>().text = PlayerPrefs.GetString("PlayerName");	
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
