/*
 * Same reload control as Reload, but always active. A touch beginning on its text or the R key
 * reloads, with the same one-second throttle.
 */
using UnityEngine;

public class Reload_Ammo : MonoBehaviour {
	WeaponManager weaponManager;
	System.DateTime lastReload = System.DateTime.Now;
	
	// Use this for initialization
	void Start () {
		if(Network.peerType == NetworkPeerType.Disconnected){
			if(GameObject.Find("Weapons") != null){
				weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(weaponManager == null){
			FindWeapons();
			return;
		}
		
		if(Input.touchCount > 0){
			foreach(Touch touch in Input.touches){	
				if(touch.phase == TouchPhase.Began){
					if(guiText.HitTest(touch.position)){
						DoReload();
					}
				}
			}
		}
		
		// The R key gives a keyboard path to the same throttled reload.
		if(Input.GetKeyDown(KeyCode.R)){
			DoReload();	
		}
	}
	
	public void DoReload(){
		// Calls within 1000 ms of the last accepted reload are dropped.
		if((System.DateTime.Now - lastReload).TotalMilliseconds > 1000){
			weaponManager.Reload();
			lastReload = System.DateTime.Now;
		}
	}
	
	void FindWeapons(){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			if(player.GetComponent<NetworkView>() != null){
				NetworkView netView = player.GetComponent<NetworkView>();
		
				if(netView.isMine){
					weaponManager = player.GetComponent<ClassManager>().WeaponsObject.GetComponent<WeaponManager>();
				}
			}
		}
	}
}
