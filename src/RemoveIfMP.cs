using UnityEngine;

public class RemoveIfMP : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This is checked every frame, so the object goes as soon as any connection starts.
		if(Network.peerType != NetworkPeerType.Disconnected)
		{
			Destroy(gameObject);
		}
	}
}
