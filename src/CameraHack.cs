using UnityEngine;

/// <summary>
/// Disabling the camera in Start and enabling it in the first Update keeps it from rendering the
/// first frame.
/// </summary>
public class CameraHack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Turn the camera off at start
		camera.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Turn the camera on after a frame of delay
		camera.enabled = true;
	}
}
