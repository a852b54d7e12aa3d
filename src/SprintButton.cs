/*
 * A sprint button with a cooldown. A tap on its texture sends "StartSprint" to the player and
 * hides the button. After 3000 ms, Update sends "EndSprint", and once 6000 ms have passed since
 * the sprint began, the button reappears. The texture's enabled state serves as the cooldown flag.
 */
using UnityEngine;

public class SprintButton : MonoBehaviour {
	bool sprinting = false;
	GameObject player;
	System.DateTime lastSprint = System.DateTime.Now;
	int sprintDuration = 3000;
	int sprintRest = 6000;
		
	void Start(){
		// An object named "Player" is preferred. Otherwise Update keeps searching for the tagged
		// player with a locally owned NetworkView.
		if(GameObject.Find("Player") != null){
			player = GameObject.Find("Player");
		}
		else{
			FindPlayer();
		}
	}
	
	void FindPlayer(){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject go in players){
			NetworkView network =  go.GetComponent<NetworkView>();
			if(network.isMine){
				player = go;	
			}
		}
	}
	
	void Update () {
		if(player == null){
			FindPlayer();
		}
		
		if(Input.touchCount > 0){
			foreach(Touch touch in Input.touches){	
				if(touch.phase == TouchPhase.Began){
					if(guiTexture.HitTest(touch.position)){
						if(!sprinting){
							Sprint();
						}
					}
				}
			}
		}
		
		if(sprinting){
			// Both timers count from lastSprint, so the rest period includes the sprint: 3 s of
			// sprint followed by 3 more seconds hidden.
			if((System.DateTime.Now - lastSprint).TotalMilliseconds > sprintDuration){
				player.SendMessage("EndSprint");
				Debug.Log("Sprint finished");
				sprinting = false;
			}
		}
		else if(!GetComponent<GUITexture>().enabled){
			if((System.DateTime.Now - lastSprint).TotalMilliseconds > sprintRest){
				//can sprint again
				GetComponent<GUITexture>().enabled = true;
			}
		}
	}
	
	void Sprint(){
		// Does nothing while the texture is hidden, so taps during the sprint or the cooldown are
		// ignored.
		if(GetComponent<GUITexture>().enabled){
			player.SendMessage("StartSprint");
			Debug.Log("Sprinting");
			lastSprint = System.DateTime.Now;
			GetComponent<GUITexture>().enabled = false;
			this.sprinting = true;
		}
	}
	
	void OnMouseDown(){
	}
}
