using UnityEngine;

public class MaintainFOV : MonoBehaviour {
	
	public Camera CameraToUse;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The field of view is copied every frame so this camera zooms with CameraToUse.
		if (camera.fieldOfView != CameraToUse.fieldOfView)
			camera.fieldOfView = CameraToUse.fieldOfView;
	}
}
