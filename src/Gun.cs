using UnityEngine;

public class Gun : MonoBehaviour {
	public Weapon type;
	public int Ammo;
	public int TotalAmmo;
	public float Kick = 0.05f;
	float kick;
	
	void Start(){
		Ammo = WeaponManager.GetWeaponClipSize(type);
		// Reserve starts at four full clips.
		TotalAmmo = (WeaponManager.GetWeaponClipSize(type)*4);
	}
	
	public void Shoot(){
		if(Ammo > 0){
			Ammo--;
			audio.Play();
		}
	}
	
	public void PlaySound(){
		audio.Play();
	}
	
	// WeaponManager sends this on every shot: the weapon kicks back and settles again.
	void Recoil(){
		kick += Kick;
		transform.localPosition -= Vector3.forward * Kick;
	}
	
	void Update(){
		if(kick > 0){
			// The gun slides back at ten Kick lengths per second, capped at the remaining kick so
			// it never overshoots; with Kick 0.05 one shot settles in 0.1 s.
			float back = Mathf.Min(kick, Kick * 10 * Time.deltaTime);
			kick -= back;
			transform.localPosition += Vector3.forward * back;
		}
	}
	
	public void Reload(){
		if(TotalAmmo <= 0){
			return;
		}
		
		int clipSize = WeaponManager.GetWeaponClipSize(type);
		if(Ammo == clipSize){ //already at clip size, do nothing
			return;
		}
		
		if(TotalAmmo > clipSize - Ammo){ //fill clip, take away what it took
			TotalAmmo -= clipSize - Ammo;
			Ammo = clipSize;
		}
		else{ //grab rest of ammo
			Ammo += TotalAmmo;
			TotalAmmo = 0;
		}
	}
}
