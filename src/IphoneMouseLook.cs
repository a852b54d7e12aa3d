/*
 * Turns this transform from touch drags on the right half of the screen, using the "Mouse X" and
 * "Mouse Y" input axes. Depending on the axes setting, it sets yaw and pitch, yaw only through
 * Rotate, or pitch only. Pitch is accumulated in rotationY and clamped to the minimum and maximum
 * range.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class IphoneMouseLook : MonoBehaviour {
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationY = 0F;
	
	void Update ()
	{
		if(Input.touchCount > 0){
			foreach (Touch touch in Input.touches){	
				// Any touch that has just begun ends the whole frame's handling, so a fresh tap
				// never turns the view.
				if(touch.phase == TouchPhase.Began){
					return;
				}
				
				if(touch.position.x < Screen.width/2){
					continue;	
				}
				
				// Left-half touches were already skipped, and a lone touch in the rightmost
				// quarter does nothing. On a 1024-wide screen, only x from 512 to 768 turns the
				// view when one finger is down.
				if(touch.position.x < Screen.width/2 || touch.position.x > Screen.width- Screen.width/4){
					if(Input.touchCount == 1){
						return;
					}
				}
				
				if (axes == RotationAxes.MouseXAndY)
				{
					float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
					
					rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
				}
				else if (axes == RotationAxes.MouseX)
				{
					transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
				}
				else
				{
					rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
				}
				
				// Only the first qualifying touch drives the rotation each frame.
				return;
			}
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	/// <summary>
	/// Zeroes the accumulated pitch, so the next update computes pitch from level again.
	/// </summary>
	public void ResetY(){
		rotationY = 0;	
	}
}
