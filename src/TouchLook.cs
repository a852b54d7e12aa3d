/*
 * Turns finger drags on the right two thirds of the screen into camera rotation, scaled by the
 * Sensitivity preference read once in Start. Update adds up a yaw target when axes is MouseX and a
 * pitch target otherwise, then eases the local rotation toward it. Update2 drives rotation from
 * the Mouse X and Mouse Y axes instead, gated by touch positions.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class TouchLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	/// <summary>
	/// In Update, MouseXAndY takes the pitch branch, the same as MouseY.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;

	/// <summary>
	/// Targets build up across frames; the transform eases toward them instead of jumping.
	/// </summary>
	private float rotationY = 0F;
	private float rotationX = 0F;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;
	public float smoothing = 1.6f;

	void Start ()
	{
		// Make the rigid body not change rotation
	   	if (rigidbody)
			rigidbody.freezeRotation = true;
		
		// A missing or unrecognised value keeps the multiplier at 1.
		string sensitivity = PlayerPrefs.GetString("Sensitivity").ToLower();
		float m = 1;
		if (sensitivity == "high")
			m = 2;
		else if (sensitivity == "medium")
			m = 1;
		else if (sensitivity == "low")
			m = 0.5f;
		
		// For example, high doubles the default 15 to 30.
		sensitivityX *= m;
		sensitivityY *= m;
	}
	
	void Update ()
	{
		if (Input.touchCount > 0) {
			for(int i=0;i<Input.touches.Length;i++)
			{
				Touch touch = Input.touches[i];

				// Only moving fingers steer; the began, stationary and ended phases are skipped.
				if (touch.phase != TouchPhase.Moved)
					continue;

				// Integer division: on a 1280-pixel screen, 1280/6*2 = 426, so touches left of x
				// 426 are ignored.
				if (touch.position.x < Screen.width / 6 * 2)
					continue;
				
				// Horizontal moves under one pixel are dropped, even in the pitch branch.
				if (touch.deltaPosition.x > -1 && touch.deltaPosition.x < 1)
					continue;
				
				// Scales pixel deltas down; a 20-pixel drag gives 2, which the clamp then caps at
				// 1.
				float rotationDeltaX = touch.deltaPosition.x * 0.1f;
				float rotationDeltaY = touch.deltaPosition.y * 0.1f;
				
				if (axes == RotationAxes.MouseX)
				{
					// Caps each step at sensitivityX degrees, 15 by default.
					rotationDeltaX = Mathf.Clamp (rotationDeltaX, -1, 1);
					rotationX += rotationDeltaX*sensitivityX;
					
					// if current angle is outside of a certain angle, don't let it rotate that way
					if (Quaternion.Angle(Quaternion.Euler(0,rotationX,0),transform.localRotation) < 90) {
						// Moves Time.deltaTime*10/smoothing of the way each frame: at 60 fps with
						// smoothing 1.6, that is about 0.104.
						transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler (0, rotationX, 0), Time.deltaTime*10 / smoothing);
						// Returning here lets at most one touch steer per frame; if the angle
						// check fails, rotationX keeps its new value and the loop moves to the
						// next touch.
						return;
					}
					
				}
				else
				{
					rotationDeltaY = Mathf.Clamp (rotationDeltaY, -1, 1);
					// Negated so that dragging up, a positive delta, tilts the view up.
					rotationY += rotationDeltaY*sensitivityY * -1;
					
					// if current angle is outside of a certain angle, don't let it rotate that way
					if (Quaternion.Angle(Quaternion.Euler(rotationY,0,0),transform.localRotation) < 90) {
						transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler (rotationY, 0, 0), Time.deltaTime*10 / smoothing);
						return;
					}
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Returns without rotating if there are no touches, if any touch is not moving, or if a touch
	/// in the left third is alone or its partner at index 0 or 1 lies right of three quarters of
	/// the width.
	/// </summary>
	void Update2()
	{
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touches.Length; i++)
			{
				Touch touch = Input.touches[i];
				if (touch.phase != TouchPhase.Moved)
					return;
				
				if (touch.position.x < Screen.width / 6 * 2) {
					if (Input.touchCount > 1) {
						int tindex = (i == 0) ? 1 : 0;
						Touch touch2 = Input.touches[tindex];
						if (touch2.position.x > Screen.width / 4 * 3)
							return;
					} else return;
				}
			}
		} else return;
		
		if (axes == RotationAxes.MouseXAndY)
		{
			// This local hides the rotationX field and starts from the current yaw.
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			// Pitch stays between minimumY and maximumY, -60 and 60 by default.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			transform.localRotation = Quaternion.Lerp(transform.localRotation, 
				Quaternion.Euler (0, rotationX, 0), Time.deltaTime*10 / smoothing);
		}
		else if (axes == RotationAxes.MouseX)
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			
			// if current angle is outside of a certain angle, don't let it rotate that way
			if (Quaternion.Angle(Quaternion.Euler(0,rotationX,0),transform.localRotation) < 90) {
				transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler (0, rotationX, 0), Time.deltaTime*10 / smoothing);
			}
			
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			transform.localRotation = Quaternion.Lerp(transform.localRotation, 
				Quaternion.Euler (-1 * rotationY, 0, 0), Time.deltaTime*10 / smoothing);

		}
	}
	
	private void LowerSensitivity()
	{
		// Quarters horizontal and halves vertical sensitivity; ResetSensitivity multiplies them
		// back, so the two calls must be made in pairs.
		sensitivityX /= 4;
		sensitivityY /= 2;
	}

	private void ResetSensitivity()
	{
		sensitivityX *= 4;
		sensitivityY *= 2;
	}
}
