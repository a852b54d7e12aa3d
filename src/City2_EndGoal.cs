/*
 * While its mesh is visible, this loads the TBC level once an object named Hostage enters.
 */
using UnityEngine;

public class City2_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		
			
		if (!this.GetComponent<MeshRenderer>().enabled) {
			return;
		}
		
		if (other.gameObject.name == "Hostage") {
			Application.LoadLevel("TBC");
		}
		
	}
}
