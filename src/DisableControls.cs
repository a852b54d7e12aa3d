/*
 * Keeps the player object across level loads. On copies owned by other peers it turns off the
 * input, look, health, score and block-placing scripts. On the local player it switches on the
 * view camera, its audio listener and the gun camera.
 */
using UnityEngine;

public class DisableControls : MonoBehaviour {
	
    public Camera camera;
    public Camera bodyCamera;
    public Camera gunCamera;
	public GameObject weapons;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		if(!networkView.isMine) {
			(gameObject.GetComponent("FPSInputController") as MonoBehaviour).enabled = false;
			(gameObject.GetComponent("VCFirstPersonControl") as MonoBehaviour).enabled = false;
			(gameObject.GetComponent("TouchLook") as MonoBehaviour).enabled = false;
			(camera.GetComponent("TouchLook") as MonoBehaviour).enabled = false;
			gameObject.GetComponent<HealthController>().enabled = false;
			gameObject.GetComponent<Score>().enabled = false;
			gameObject.GetComponent<BlockPlacer>().enabled = false;
			
		} else {  
			camera.enabled = true;
			camera.GetComponent<AudioListener>().enabled = true;
			gunCamera.enabled = true;
		}
	}
}
