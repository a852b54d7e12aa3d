/*
 * Scoped aiming. Aim hides the crosshair and rifle mesh, shows the scope overlay, sets both the
 * main camera and "Gun Camera" to half the field of view, and lowers look sensitivity. Release
 * reverses each step. The camera and player are found once in Start, as in IronSights, and Aim and
 * Release rely on them.
 */
using UnityEngine;

public class SniperSights : MonoBehaviour {
	bool aiming = false;
	
	float startFOV;
	float aimFOV;
	
	GameObject player;
	Camera mainCam;
	
	void Start(){
		if(Camera.main != null){
            mainCam = Camera.main;
        }
        else{
            foreach(Camera camera in Camera.allCameras){
                if(camera.name == "Camera" && camera.enabled){
                    mainCam = camera;
                    break;
                }
            }
        }
		
		if(mainCam != null){
			startFOV = mainCam.fieldOfView;
			// For example, a 60-degree view becomes 30 degrees while scoped.
			aimFOV = startFOV/2f;
		}
		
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
	}
	
	public void Aim(){
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = false;
		GameObject.Find("SniperScope").GetComponent<GUITexture>().enabled = true;
		GameObject.Find("SniperRifle").GetComponent<MeshRenderer>().enabled = false;
		
		if(!aiming){
			aiming = true;
		}
		
		mainCam.fieldOfView = aimFOV;
		// The gun camera gets the same value, so the weapon view zooms together with the world.
		GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView = aimFOV;
		player.BroadcastMessage("LowerSensitivity");
	}
	
	public void Release(){
		GameObject.Find("Crosshair").GetComponent<GUITexture>().enabled = true;
		GameObject.Find("SniperScope").GetComponent<GUITexture>().enabled = false;
		GameObject.Find("SniperRifle").GetComponent<MeshRenderer>().enabled = true;
		
		mainCam.fieldOfView = startFOV;
		GameObject.Find("Gun Camera").GetComponent<Camera>().fieldOfView = startFOV;
		player.BroadcastMessage("ResetSensitivity");
		
		aiming = false;
	}
	
	/// <summary>
	/// Returns the nearest enemy within squared distance 3000 (about 54.8 units) that can see the
	/// player and has health above zero, or null if none qualifies.
	/// </summary>
	GameObject FindClosestEnemy () {
		GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject closest = null;
		float closestDistance = Mathf.Infinity;
		Vector3 position = player.transform.position;
		foreach (GameObject obj in go) {
			Vector3 difference = obj.transform.position - position;
			float curDistance = difference.sqrMagnitude;
			if (curDistance < closestDistance && curDistance < 3000 && obj.GetComponent<Enemy>().CanSeeMe() && obj.GetComponent<AIController>().health > 0) {
				closest = obj;
				closestDistance = curDistance;
			}
		}
		return closest;
	}
}
