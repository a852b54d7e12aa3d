using UnityEngine;

public class DontRender : MonoBehaviour {
	
	// set this to the parent network player object and we will remove our display locally so the body
	// doesn't keep getting in our way during play
	public GameObject MyPlayer;
	// Use this for initialization
	void Start () {
		// if this is my player
		if (MyPlayer.GetComponent<NetworkView>().isMine) {
			// This hides your own body only on your machine. Other players still see it.
			renderer.enabled = false;
		}
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
