/*
 * Fires the local player's weapon whenever a touch lies over the button texture, finding the
 * manager the same way AimButton does. Clicks also shoot when AllowClick is set.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	WeaponManager weaponManager;
	public bool AllowClick;
	
	// Update is called once per frame
	void Update () {
		if(weaponManager == null){
			FindWeaponManager();
		}
		
		if(Input.touchCount > 0){
			foreach(Touch touch in Input.touches){	
				// No touch phase is checked, so a held finger calls Shoot every frame, and two
				// fingers on the button call it twice.
				if(weaponManager != null && guiTexture.HitTest(touch.position)){
					weaponManager.Shoot();
				}
			}
		}	
	}
	
	void FindWeaponManager(){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject player in players){
			if(player.GetComponent<NetworkView>() != null){
				NetworkView netView = player.GetComponent<NetworkView>();
		
				if(netView.isMine){
					weaponManager = player.GetComponent<ClassManager>().WeaponsObject.GetComponent<WeaponManager>();
				}
			}
			else{
				//local game
				weaponManager = GameObject.Find("Weapons").GetComponent<WeaponManager>();
			}
		}
	}
	
	void OnMouseDown(){
		if(AllowClick){
			weaponManager.Shoot();
		}
	}
}
