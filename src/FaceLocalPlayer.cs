/*
 * Turns this object every frame to face the first enabled camera named Camera, and searches again
 * while none has been found.
 */
using UnityEngine;

public class FaceLocalPlayer : MonoBehaviour {

	private Camera mainCam;
	void Start () {
	
		FindCam();
	}
	
	void Update () {
		
		if (mainCam == null) FindCam();
		
		if (mainCam != null) {
			transform.LookAt(mainCam.transform);
		}
	}
	
	void FindCam() {
		foreach (Camera cam in Camera.allCameras) {
			if (cam.enabled && cam.name=="Camera") {
				mainCam = cam;
				break;
			}
		}
		
	}
}
