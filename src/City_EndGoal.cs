using UnityEngine;

public class City_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		
		
		// A hidden renderer means the first goal has not been reached yet, so entries are ignored.
		if (!this.GetComponent<MeshRenderer>().enabled) {
			return;
		}
		
		if (other.gameObject.tag == "Player") {
			// save the level name
			PlayerPrefs.SetString("CurrentLevel","Mansion");
			
			// load the next level
			Application.LoadLevel("Loading");
		}
	}
}
