/*
 * Clicking saves WeaponName as the chosen class weapon, then loads the multiplayer menu.
 */
using UnityEngine;

public class ChooseWeapon : MonoBehaviour {

	public string WeaponName;

	
	void OnMouseDown() {
		PlayerPrefs.SetString("ClassWeapon", WeaponName);
		
		Application.LoadLevel("MultiplayerMenu");
	}
}
