using UnityEngine;

public enum Weapon
{
	MP5,
	AK47,
	Sniper,
	Shotgun,
	Blaster
}

public class WeaponManager : MonoBehaviour
{
	/// <summary>
	/// Start activates this weapon and deactivates all the others.
	/// </summary>
	public Weapon SelectedWeapon = Weapon.Shotgun;
	System.DateTime lastShot = System.DateTime.Now;
	private bool aiming = false;
	public Transform BulletHitEffect;
	private Camera mainCam;
	public GameObject MyPlayer;
	private GUIText reloadText;
	private HealthController healthController;

	void Start ()
	{
		FindCamera ();
		SelectWeapon (SelectedWeapon);
		
		if (GameObject.Find("Reload") != null)
			reloadText = GameObject.Find("Reload").GetComponent<GUIText>();
		// MyPlayer must carry a HealthController; Aim and Shoot read it on every call.
		healthController = MyPlayer.GetComponent<HealthController>();
	}
	
	private void FindCamera()
	{
		// Look for a local camera in the Camera.main object first
		if (Camera.main != null) {
			mainCam = Camera.main;
			return;
		}
		
		// If that doesn't work, look for a remote camera
		foreach (Camera c in Camera.allCameras) {
			// If there's no camera with the object name of "Camera" that's active, nothing exists
			// for this instance, so don't update the transform
			if (c.name == "Camera" && c.enabled) {
				// If there is an active camera, set it to be main camera
				mainCam = c;
				break;
			}
		}
	}
	
	void Update ()
	{
		// The Reload label may appear after Start, so it is looked up again each frame until it is
		// found.
		if (reloadText == null && GameObject.Find("Reload") != null)
			reloadText = GameObject.Find("Reload").GetComponent<GUIText>();
		
		if (reloadText != null)
		{
			if (Ammo == 0)
				reloadText.enabled = true;
			else
				reloadText.enabled = false;
		}
	}
	
	public void Aim()
	{
		// The aiming flag toggles, and each call runs Aim or Release on the sights of the weapon
		// selected at that moment. Switching weapons while aiming leaves the flag set.
		if (healthController.dead) return;
		
		if (!aiming) {
			aiming = true;
			if (SelectedWeapon == Weapon.Sniper)
				GetCurrentWeaponObject().GetComponent<SniperSights>().Aim();
			else
				GetCurrentWeaponObject().GetComponent<IronSights>().Aim();
		}
		else {
			aiming = false;
			if (SelectedWeapon == Weapon.Sniper)
				GetCurrentWeaponObject().GetComponent<SniperSights>().Release();
			else
				GetCurrentWeaponObject().GetComponent<IronSights>().Release();
		}
	}
	
	public void Shoot ()
	{
		if (healthController.dead) return;
		
		// If the camera isn't being set, re-acquire it
		if (mainCam == null) {
			FindCamera();
		}
		
		// Get the weapon speed from the current weapon, and check that the player is ready to
		// shoot based on the last time the button was down
		System.TimeSpan diff = System.DateTime.Now - lastShot;
		// The shot timer restarts even when the clip is empty, so dry-fire clicks follow the same
		// rate limit. For example, an MP5 at 100 ms allows roughly ten attempts per second.
		if (diff.TotalMilliseconds > GetWeaponSpeed(SelectedWeapon))
		{
			// Reset the last shot
			lastShot = System.DateTime.Now;
			
			// Check to see if the weapon has ammo left
			if (GetCurrentWeaponObject().GetComponent<Gun>().Ammo > 0)
			{	// Shoot, recoil, animation
				GetCurrentWeaponObject().GetComponent<Gun>().Shoot();
				GetCurrentWeaponObject().SendMessage("Recoil");

				// If the network view component exists, send the shoot event via RPC
				NetworkView netView = null;
				// netView stays null when the player has no NetworkView; the TakeDamage call further
				// down then names no attacker.
				if (MyPlayer.GetComponent<NetworkView>() != null) {
					netView = MyPlayer.GetComponent<NetworkView>();
					netView.RPC ("ShootAnim", RPCMode.Others, netView.viewID);
				}
			
				// Next, check to see if something got hit
				RaycastHit hit;
				if (Physics.Raycast(new Ray(mainCam.transform.position, mainCam.transform.TransformDirection(Vector3.forward)),
					out hit, GetWeaponRange(SelectedWeapon))) {
					// Only objects tagged "Enemy" receive damage over the network, applied by every
					// peer, the hit object's owner included. Any other hit spawns the impact effect.
					if (hit.transform.gameObject.tag == "Enemy")
					{
						NetworkView hitObj = hit.transform.gameObject.GetComponent<NetworkView>();
						// Send the shot via RPC to the hit obj, we will let them pick up the damage and respond accordingly
						hitObj.RPC("TakeDamage", RPCMode.All, hitObj.viewID, GetWeaponDamage(SelectedWeapon), netView != null ? netView.viewID : new NetworkViewID());						
					}
					else
					{
						// Otherwise, it's probably the environment, so do a bullet hit
						Instantiate(BulletHitEffect, hit.point, Quaternion.identity);
					}
					
					// This check is separate from the Enemy branch, so a Destructible object gets
					// both the impact effect and ApplyDamage.
					if (hit.transform.gameObject.tag == "Destructible")
					{
						hit.transform.gameObject.SendMessage("ApplyDamage", GetWeaponDamage(SelectedWeapon));
					}
				}
			}
			else {
				// Make a clicking noise
				GameObject.Find("Audio_DryFire").GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public void PlayCurrentGunSound()
	{
		GetCurrentWeaponObject().GetComponent<Gun>().PlaySound();
	}

	// Selects the weapon by enum value
	public void SelectWeapon(Weapon weapon)
	{
		Debug.Log ("Selecting weapon " + weapon);
		
		// Set the selected weapon to the new one
		SelectedWeapon = weapon;
		
		// Deactivate all the child objects *recursively* before activating the current
		// weapon
		for (int i = 0; i < transform.childCount; i++)
		{
			// Every child is switched off, including anything that is not a weapon, before the
			// selected one is switched back on.
			transform.GetChild(i).gameObject.SetActiveRecursively (false);
		}

		GetCurrentWeaponObject().gameObject.SetActiveRecursively(true);
	}
	
	// Get the currently held weapon object
	private GameObject GetCurrentWeaponObject ()
	{
		switch (SelectedWeapon)
		{
			case Weapon.MP5:
				// Each weapon is found by child name, so these names must match the child objects
				// exactly. A missing child throws when .gameObject is read.
				return transform.FindChild("MP5").gameObject;
			case Weapon.Sniper:
				return transform.FindChild("SniperRifle").gameObject;
			case Weapon.AK47:
				return transform.FindChild("AK47").gameObject;
			case Weapon.Shotgun:
				return transform.FindChild("Shotgun").gameObject;
			case Weapon.Blaster:
				return transform.FindChild("Blaster").gameObject;
		}
		return null;
	}
	
	// Get the rate in MS in which a weapon can shoot
	public static float GetWeaponSpeed (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.MP5:
				return 100f;
			case Weapon.AK47:
				return 175f;
			case Weapon.Sniper:
				return 1000;
			case Weapon.Shotgun:
				return 750;
			case Weapon.Blaster:
				return 750;
		}
		// Weapons with no listed case fall back to this value: 250 ms here, 100 range, 25 damage
		// and a clip of 16.
		return 250;
	}
	
	// Get the range a weapon has (in meters)
	public static float GetWeaponRange (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.Sniper:
				return 500f;
			case Weapon.AK47:
				return 250;
			case Weapon.Blaster:
				return 250;
		}
		return 100;
	}
	
	// Get the damage for each weapon
	public static float GetWeaponDamage (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.Sniper:
				return 450f;
			case Weapon.AK47:
				return 35;
			case Weapon.Shotgun:
				return 50;
			case Weapon.Blaster:
				return 250;
		}
		return 25;
	}
	
	// Get the total capacity of each clip of ammo
	public static int GetWeaponClipSize (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.MP5:
				return 30;
			case Weapon.AK47:
				return 30;
			case Weapon.Sniper:
				return 10;
			case Weapon.Shotgun:
				return 8;
			case Weapon.Blaster:
				return 6;
		}
		return 16;	// Default assume a pistol with 16 rounds, like the USP
	}
	
	// Get the cost of an item (in XP)
	public static int GetWeaponCost (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.Shotgun: return 100;
			case Weapon.MP5: return 250;
			case Weapon.AK47: return 750;
			case Weapon.Blaster: return 1000;
		}
		// Sniper has no case here, so it costs the default of 1000.
		return 1000;
	}
	
	// Get the name of the weapons
	public static string GetWeaponName (Weapon weapon)
	{
		switch (weapon)
		{
			case Weapon.MP5: return "MP50";
			case Weapon.Sniper: return "Sniper Rifle";
		}
		return weapon.ToString();
	}
	
	// Get the number of rounds in the clip
	public int Ammo
	{
		get
		{
			return GetCurrentWeaponObject().GetComponent<Gun>().Ammo;
		}
	}
	
	// Get and set the number of rounds left total
	public int TotalAmmo
	{
		get
		{
			return GetCurrentWeaponObject().GetComponent<Gun>().TotalAmmo;
		}	
		set
		{
			GetCurrentWeaponObject().GetComponent<Gun>().TotalAmmo = value;
		}
	}
	
	// Issue a weapon reload
	public void Reload()
	{
		GetCurrentWeaponObject().GetComponent<Gun>().Reload();
		GameObject.Find("Audio_Reload").GetComponent<AudioSource>().Play();
	}
}
