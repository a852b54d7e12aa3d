using UnityEngine;

public class IAPBuyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// When this scene starts, the game goes straight back to the multiplayer menu.
		Application.LoadLevel("MultiplayerMenu");
	
	}
}
