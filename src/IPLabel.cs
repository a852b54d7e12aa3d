using UnityEngine;

public class IPLabel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The label is refreshed every frame because the external IP may read unassigned at first.
		GetComponent<GUIText>().text = "IP: " + Network.player.externalIP;
	}
}
