using UnityEngine;

public class GraphicsQualityManager : MonoBehaviour {
	
	private Camera mainCam;
	private bool setQuality = false;
	
	void Start () {
	
	}
	
	private void FindCamera()
	{
		// Look for a local camera in the Camera.main object first
		if (Camera.main != null) {
			mainCam = Camera.main;
			return;
		}
		
		// If that doesn't work, look for a remote camera
		foreach (Camera c in Camera.allCameras) {
			// If there's no camera with the object name of "Camera" that's active, nothing exists
			// for this instance, so don't update the transform
			if (c.name == "Camera" && c.enabled) {
				// If there is an active camera, set it to be main camera
				mainCam = c;
				break;
			}
		}
	}
	
	void Update () {
	
		if (mainCam == null) { FindCamera(); }
		
		// Runs once, as soon as a camera is found, and the setQuality flag stops it from running
		// again.
		if (mainCam != null && setQuality == false)
		{
			// For increases in performance, decrease the clip plane
			string qual = PlayerPrefs.GetString("Quality").ToLower();
			float fogEnd = RenderSettings.fogEndDistance;
			float clipPlane = mainCam.farClipPlane;
			
			// An unset preference is treated as high. An unknown value keeps the camera's current
			// clip plane.
			if (qual == string.Empty || qual == "high")
			{	clipPlane = 200.0f;
				fogEnd = 300.0f; }
			
			else if (qual == "medium")
			{	clipPlane = 60.0f;
				fogEnd = 150.0f; }

			else if (qual == "low")
			{	clipPlane = 45.0f;
				fogEnd = 70.0f; }
			
			// Only the far clip plane is applied; the fogEnd values are computed here but never
			// written to RenderSettings.
			mainCam.farClipPlane = clipPlane;
			setQuality = true;
		}
	}
}
