using UnityEngine;

public class Mansion_Goal1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		 // Goal2 starts hidden until this goal is reached.
		 GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = false;	
	}
		
	void OnTriggerEnter(Collider other) {
		// Reaching this goal reveals Goal2, makes the Hostage follow the player and shows the
		// escort message.
		if (other.gameObject.tag == "Player") {
			
			// set the goal renderer to enabled
			GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = true;
			
			// find the hostage
			GameObject.Find("Hostage").GetComponent<FollowPlayer>().enabled = true;
			
			// load and modify the hud message object
			GameObject go = Resources.Load("HUDMessage") as GameObject;
			go.GetComponent<GUIText>().text = "Escort the hostage to the rear exit.";
			
			// instantiate a new hud object
			Instantiate(go);
			
			// destroy the goal
			Destroy(gameObject);
		}
	}
}
