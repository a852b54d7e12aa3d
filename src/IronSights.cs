/*
 * Slides the gun model between hip and aim positions and halves the main camera's field of view
 * while aiming. Aim and Release set the direction vector curVect and send "LowerSensitivity" or
 * "ResetSensitivity" to the player. Update then moves localPosition along curVect each frame. When
 * the AutoAim preference is 1, Aim also turns the player and camera toward the closest visible,
 * living enemy.
 */
using UnityEngine;

public class IronSights : MonoBehaviour {
	public Vector3 HipPosition;
	public Vector3 AimPosition;
	Vector3 curVect;
	
	bool aiming = false;
	float aimSpeed = 0.25f;
	
	float startFOV;
	float aimFOV;
	Vector3 startSensitivity;

    Camera mainCam;
	GameObject player;
	
	bool autoaim;

    void Start() {
        if (Camera.main != null)
        {
            mainCam = Camera.main;
        }
        else
        {
            // When no camera is tagged main, the first enabled camera named "Camera" is used
            // instead.
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name == "Camera" && camera.enabled)
                {
                    mainCam = camera;
                    break;
                }
            }
       }
		
		if(mainCam != null){
			startFOV = mainCam.fieldOfView;
			aimFOV = startFOV/2f;
		}
		
		// An object named "Player" is preferred. Otherwise the tagged player with a locally owned
		// NetworkView is used.
		if(GameObject.Find("Player") != null){
			player = GameObject.Find("Player");
		}
		else{
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
			foreach(GameObject go in players){
				NetworkView network = go.GetComponent<NetworkView>();
				if(network.isMine){
					player = go;
					break;
				}
			}
		}
		
		autoaim = (PlayerPrefs.GetInt("AutoAim") == 1);
	}
	
	void Update(){
		if(aiming){
			// While aiming, curVect is the remaining offset, so each frame closes
			// deltaTime/aimSpeed of the gap, about 6.7% per frame at 60 fps.
			curVect = AimPosition - transform.localPosition;
			if(Mathf.Abs(Vector3.Distance(transform.localPosition, AimPosition)) < (curVect.magnitude/aimSpeed * Time.deltaTime) - 0.5f){
				transform.localPosition = AimPosition;	
			}
			else{
				transform.localPosition += curVect/aimSpeed * Time.deltaTime;
			}
		}
		else if(Mathf.Abs(Vector3.Distance(transform.localPosition, HipPosition)) < (curVect.magnitude/aimSpeed * Time.deltaTime)){
			transform.localPosition = HipPosition;	
		}
		else{
			transform.localPosition += curVect/aimSpeed * Time.deltaTime;				
		}
	}
	
	public void Aim(){
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = false;
		
		if(!aiming){
			aiming = true;
			// Repeated Aim calls redo the zoom and autoaim, but only the first call after a
			// release resets curVect.
			curVect = AimPosition - transform.localPosition;
		}
		
		if(autoaim){
			GameObject closest = FindClosestEnemy();
			if(closest != null){
				mainCam.SendMessage("ResetY");
				// Keeping the player's own height in the target turns the body only around the
				// vertical axis, while the camera looks one unit above the enemy's origin.
				var targetPos = new Vector3(closest.transform.position.x, player.transform.position.y, closest.transform.position.z);
				player.transform.LookAt(targetPos);
				mainCam.transform.LookAt(new Vector3(closest.transform.position.x, closest.transform.position.y+1, closest.transform.position.z));
			}
		}
		
		mainCam.fieldOfView = aimFOV;
		player.BroadcastMessage("LowerSensitivity");
	}
	
	public void Release(){
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = true;
		
		mainCam.fieldOfView = startFOV;
		player.BroadcastMessage("ResetSensitivity");
		
		aiming = false;
		curVect = HipPosition - transform.localPosition;
	}
	
	GameObject FindClosestEnemy () {
		if(GameObject.Find("Player") == null){
			return null;	
		}
		
		GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float closestDistance = Mathf.Infinity;
		Vector3 position = GameObject.Find("Player").transform.position;
		foreach (GameObject obj in go) {
			Vector3 difference = obj.transform.position - position;
			// Distances are squared, so the 3000 limit is about 54.8 units.
			float curDistance = difference.sqrMagnitude;
			if (curDistance < closestDistance && curDistance < 3000 && obj.GetComponent<Enemy>().CanSeeMe() && obj.GetComponent<AIController>().health > 0) {
				closest = obj;
				closestDistance = curDistance;
			}
		}
		return closest;
	}
}
