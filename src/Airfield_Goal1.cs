using UnityEngine;

public class Airfield_Goal1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		 // Goal2 starts hidden. The end goal ignores trigger entries while its renderer is off, so
		 // it only counts after this goal is reached.
		 GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = false;	
	}
		
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			
			// set the goal renderer to enabled
			GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled = true;
			
			// load and modify the hud message object
			GameObject go = Resources.Load("HUDMessage") as GameObject;
			// This sets the text on the loaded prefab asset itself before instantiating it, so the
			// new copy shows this text.
			go.GetComponent<GUIText>().text = "You've stolen the keys to the helicopter." 
							+ "\nGet to the chopper!";
			
			// instantiate a new hud object
			Instantiate(go);
			
			// destroy the goal
			Destroy(gameObject);
		}
	}
}
