/*
 * A "Reload" HUD text that starts hidden and, once shown, reloads the local player's weapon when
 * tapped or clicked. The weapon manager comes from the "Weapons" object offline, or otherwise from
 * the locally owned player. HealthController also calls DoReload on respawn.
 */
using UnityEngine;

public class Reload : MonoBehaviour {
	WeaponManager weaponManager;
	System.DateTime lastReload = System.DateTime.Now;

	void Start(){
		if(Network.peerType == NetworkPeerType.Disconnected){
			if(GameObject.Find("Weapons") != null){
				weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
			}
		}
		guiText.enabled = false;
	}
	
	void Update () {
		if(weaponManager == null){
			FindWeapons();
			return;
		}
		
		// Taps are ignored while the text is hidden.
		if(guiText.enabled && Input.touchCount > 0){
			foreach(Touch touch in Input.touches){	
				if(touch.phase == TouchPhase.Began){
					if(guiText.HitTest(touch.position)){
						DoReload();
					}
				}
			}
		}
	}
	
	void OnMouseDown(){
		if(guiText.enabled){
			DoReload();
		}
	}
	
	public void DoReload(){
		// Throttles reloads to one per second. Since lastReload starts at creation time, the first
		// accepted reload comes at least one second after this component is created.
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
