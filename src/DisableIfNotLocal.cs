using UnityEngine;

public class DisableIfNotLocal : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Objects owned by other peers are removed on this machine.
		if (!networkView.isMine) {
			Debug.Log("Destroying");
			Destroy(gameObject);
		}
	}
}
