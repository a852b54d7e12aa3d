using UnityEngine;

public class Goal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Vector3 v = this.gameObject.transform.localScale;
		// Flattening z to almost zero turns the goal into a thin plane.
		v.z =  0.00001f;
		gameObject.transform.localScale = v;
	}
	
	// Update is called once per frame
	void Update () {
	
		// face the player
		this.gameObject.transform.rotation = GameObject.Find("Player").transform.rotation;
		
		// make sure that the collider is always sensitive on both sides
		Vector3 v = this.gameObject.transform.localScale;
		// y is forced negative every frame, so the flip holds even after the rotation is copied.
		v.y = - Mathf.Abs(v.y);
		gameObject.transform.localScale = v;
	}
}
