/*
 * Shows the local player's clip and reserve ammo as "clip/total" text, for example "12/48".
 * Offline, Start takes the manager from the object named "Weapons". Otherwise Update keeps
 * searching players for the locally owned one and draws nothing until it is found.
 */
using UnityEngine;

public class AmmoDisplay : MonoBehaviour {
	public WeaponManager weaponManager;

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
		
		if(weaponManager != null){
			guiText.text = weaponManager.Ammo + "/" + weaponManager.TotalAmmo;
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
