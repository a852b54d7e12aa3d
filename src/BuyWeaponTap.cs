/*
 * Spends credits kept in PlayerPrefs when this text is clicked. Buying the weapon already selected
 * adds four clips of reserve ammo. Buying another weapon selects it, saves it as "ClassWeapon" and
 * announces it to every peer by RPC.
 */
using UnityEngine;

public class BuyWeaponTap : MonoBehaviour {
	public Weapon CurrentWeapon;
	public bool IsMystery;
	GameObject player;
	
	// Use this for initialization
	void Start () {
		guiText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null){
			FindPlayer();
		}
	}
	
	void FindPlayer(){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject go in players){
			NetworkView network =  go.GetComponent<NetworkView>();
			if(network.isMine){
				player = go;	
			}
		}
	}
	
	void OnMouseDown(){
		guiText.enabled = false;
		Buy();
		Debug.Log("Buying " + CurrentWeapon.ToString());
	}
	
	void Buy(){
		int cost = WeaponManager.GetWeaponCost(CurrentWeapon);
		// Mystery purchases cost a flat 1000 whatever the weapon's own price.
		if(IsMystery){
			cost = 1000;	
		}
		
		int credits = PlayerPrefs.GetInt("Credits");
		// When credits fall short, a HUD message prefab is loaded, its text is set and a copy is
		// spawned, and the credits stay unchanged.
		if(credits < cost){
			GameObject msg = (GameObject)Resources.Load("HUDMessage");
			msg.GetComponent<GUIText>().text = "You need more credits";
			Instantiate(msg);
			return;
		}
		WeaponManager weaponManager = player.GetComponent<ClassManager>().WeaponsObject.GetComponent<WeaponManager>();
		if(weaponManager.SelectedWeapon == CurrentWeapon){
			weaponManager.TotalAmmo += (WeaponManager.GetWeaponClipSize(CurrentWeapon) * 4);
		}
		else{
			weaponManager.SelectWeapon(CurrentWeapon);
			PlayerPrefs.SetString("ClassWeapon", CurrentWeapon.ToString());
			player.networkView.RPC("SetWeapon", RPCMode.All, player.networkView.viewID, CurrentWeapon.ToString());
		}
		// Deducted after either branch, for example 1500 credits minus a cost of 1000 leaves 500.
		PlayerPrefs.SetInt("Credits", credits - cost);
	}
}
