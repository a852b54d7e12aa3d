using UnityEngine;

public class Back : MonoBehaviour {
	
	public string To;
	
	void OnMouseDown()
	{
		// Destroy the music, disconnect from the host, and go to the target level
		if (GameObject.Find ("Music") != null)
		{
			GameObject.Destroy(GameObject.Find ("Music"));
		}
		
		// Disconnect from the server, if player
		if (Network.peerType != NetworkPeerType.Disconnected) {
			// 1000 is the disconnect timeout in milliseconds.
			Network.Disconnect(1000);
		}
		
		// Music is destroyed first because it survives level loads.
		Application.LoadLevel(To);
	}
}
