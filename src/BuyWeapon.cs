/*
 * When the local player enters the trigger, this points the shared BuyWeapon prompt at the fixed
 * WeaponToBuy as a plain purchase and shows that weapon's name and cost. Leaving the trigger hides
 * the prompt.
 */
using UnityEngine;

public class BuyWeapon : MonoBehaviour {

	public Weapon WeaponToBuy = Weapon.AK47;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		// isMine limits this to the player owned by this peer, so other players' copies passing
		// through leave this peer's prompt alone.
		if (other.gameObject.tag == "Player" && other.gameObject.networkView.isMine) {
			GameObject.Find("BuyWeapon").GetComponent<BuyWeaponTap>().IsMystery = false;
			GameObject.Find("BuyWeapon").GetComponent<BuyWeaponTap>().CurrentWeapon = this.WeaponToBuy;
			
			GameObject.Find("BuyWeapon").GetComponent<GUIText>().enabled = true;
			GameObject.Find("BuyWeapon").GetComponent<GUIText>().text 
				= "Tap to buy " + WeaponManager.GetWeaponName(this.WeaponToBuy) + "\n(" 
				+  WeaponManager.GetWeaponCost(this.WeaponToBuy)  + " Credits)";
		}
	}
	
	void OnTriggerExit(Collider other) {
		
		if (other.gameObject.tag == "Player" && other.gameObject.networkView.isMine) {
			GameObject.Find("BuyWeapon").GetComponent<GUIText>().enabled = false;
		}
	}
	
	Weapon GetRandomWeapon(Weapon myWeapon) {
		return myWeapon;

	}
}
