using UnityEngine;

using System;

public class IdleTimeout : MonoBehaviour {
	
	Vector3 lastPosition;
	Quaternion lastRotation;
	DateTime lastCheck = DateTime.Now;
	
	// Use this for initialization
	void Start () {
		
		// Stores the starting position, rotation and time.
		lastPosition = transform.position;
		lastRotation = transform.rotation;
		lastCheck = DateTime.Now;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
