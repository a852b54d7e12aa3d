/*
 * Switching weapons records the choice, deactivates every child, then reactivates the child that
 * matches the selection.
 */
using UnityEngine;

public class MPWeaponManager : MonoBehaviour {
	
	public Weapon SelectedWeapon = Weapon.MP5;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SelectWeapon(Weapon weapon) {
		this.SelectedWeapon = weapon;
		
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
		
		GetCurrentWeaponObject().gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Maps MP5, Sniper and AK47 to the children named MP5, SniperRifle and AK47; any other weapon
	/// gives null.
	/// </summary>
	GameObject GetCurrentWeaponObject() {
		if (SelectedWeapon == Weapon.MP5)
			return transform.FindChild("MP5").gameObject;
		else if (SelectedWeapon == Weapon.Sniper)
			return transform.FindChild("SniperRifle").gameObject;
		else if (SelectedWeapon == Weapon.AK47)
			return transform.FindChild("AK47").gameObject;	
		else
			return null;
	}
}
