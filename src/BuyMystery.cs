/*
 * When the local player enters the trigger, this plays its animation and sets the shared BuyWeapon
 * prompt to a mystery purchase of a random weapon other than the one now held. Leaving the trigger
 * hides the prompt.
 */
using UnityEngine;

public class BuyMystery : MonoBehaviour {
	
	public Weapon[] Weapons;

	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "Player" && other.gameObject.networkView.isMine) {
			// play animation
			animation.Play();
			
			GameObject.Find("BuyWeapon").GetComponent<BuyWeaponTap>().IsMystery = true;
			GameObject.Find("BuyWeapon").GetComponent<BuyWeaponTap>().CurrentWeapon 
				= GetRandomWeapon(
					other.gameObject.GetComponent<ClassManager>().WeaponsObject.GetComponent<WeaponManager>().SelectedWeapon);
			
			GameObject.Find("BuyWeapon").GetComponent<GUIText>().enabled = true;
		GameObject.Find("BuyWeapon").GetComponent<GUIText>().text = "Tap to buy a mystery weapon\n(1000 Credits)";
		}
	}
	
	void OnTriggerExit(Collider other) {
		
		if (other.gameObject.tag == "Player" && other.gameObject.networkView.isMine) {
			GameObject.Find("BuyWeapon").GetComponent<GUIText>().enabled = false;
		}
	}
	
	Weapon GetRandomWeapon(Weapon myWeapon) {
		
		Weapon weapon = myWeapon;
			
		// The draw starts from the held weapon, so at least one draw runs, and it repeats until
		// another entry comes up; the integer Random.Range excludes Weapons.Length.
		while (weapon == myWeapon) {
			int rand = Random.Range(0 , Weapons.Length);
			weapon = this.Weapons[rand];
		}
		
		Debug.Log("Chosing " + weapon.ToString());
		
		return weapon;
	}
}
