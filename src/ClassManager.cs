using UnityEngine;

public class ClassManager : MonoBehaviour {
	
	public GameObject WeaponsObject;
	WeaponManager weaponManager;
	
    public Team Team;
	public string PlayerName = "Player";
	public string PlayerRank = "Unranked";

	// Use this for initialization
	void Start () {
		
		weaponManager = WeaponsObject.GetComponent<WeaponManager>();
		
		if (networkView.isMine) {
	        EquipWeapon();
			
			// This goes to all peers, including this one and those that join later, so every copy of
			// this player equips the same weapon.
			networkView.RPC("SetWeapon", RPCMode.AllBuffered, networkView.viewID, PlayerPrefs.GetString("ClassWeapon"));
			
			// send name and selected weapon to all other clients
			if (PlayerPrefs.GetString("PlayerName") != null)
				networkView.RPC("SetName", RPCMode.AllBuffered, networkView.viewID, PlayerPrefs.GetString("PlayerName"));
			
			networkView.RPC("SetRank", RPCMode.AllBuffered, networkView.viewID, Rank.GetCurrentRank());
			
			
			// assign a team
			GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
			// Deathmatch has no teams, so no team is assigned.
			if (Team == Team.None && gameType != GameType.FFA) {
				SetMyTeam();

			}
			 
			GetComponent<HealthController>().Spawn();
		}
	}
	
	/// <summary>
	/// The name and current weapon are sent again so a newly joined peer sees them.
	/// </summary>
	void OnPlayerConnected(NetworkPlayer player) {
		if (networkView.isMine) {
			networkView.RPC("SetName", RPCMode.All, networkView.viewID, PlayerPrefs.GetString("PlayerName"));
			networkView.RPC("SetWeapon", RPCMode.All, networkView.viewID, weaponManager.SelectedWeapon.ToString());
		}
	}
	
	void Update() {
		// check if teams are set
		GameType gameType = (GameType)PlayerPrefs.GetInt("GameType");
		// The owner retries every frame while its Team is None outside deathmatch; a copy waits for
		// its owner's SetTeam.
		if (networkView.isMine && Team == Team.None 
			&& gameType != GameType.FFA) {
			SetMyTeam();
		}
	}
	
	void SetMyTeam() {
		Team = AssignTeam();
		
		// update GUI if applicable
		if (networkView.isMine && GameObject.Find("Team") != null)
			GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
			
		networkView.RPC("SetTeam", RPCMode.AllBuffered , 
			networkView.viewID,(int) Team);
	}
	
	void FindWeaponManager() {
		
	}
	
	[RPC]
	void SetTeam(NetworkViewID viewId, int team) {
		// Each RPC reaches every ClassManager, and the view ID selects the player it is meant for.
		if (viewId == this.networkView.viewID) 
			SetTeamTo(team);
	}
	
	public void SetTeamTo(int team) {
		Team = (Team)team;
		
		// color the nametag
		transform.FindChild("NameTag").gameObject.GetComponent<TextMesh>().renderer.material.color = Team == Team.Red ? Color.red : Color.blue;
		
		// The server does not update the local Team label here.
		if (Network.peerType != NetworkPeerType.Server 
			&& networkView.isMine 
			&& GameObject.Find("Team") != null) 
			
			GameObject.Find("Team").GetComponent<GUIText>().text = Team.ToString();
		
		
	}
	
	public Team AssignTeam() {
				
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
		int redCount = 0;
		int blueCount = 0;
		
		foreach (GameObject go in gos) {
			var team = go.GetComponent<ClassManager>().Team;
			if (team == Team.Red) {
				redCount++;
			} else if (team == Team.Blue) {
				blueCount++;
			}
		}

		// The player joins the smaller team, and ties go to Red. Example: 3 red and 2 blue gives
		// Blue.
		if (redCount > blueCount)
            return Team.Blue;
		else if (blueCount > redCount)
            return Team.Red;
		else 
            return Team.Red;
	}
	
	[RPC]
	void SetWeapon(NetworkViewID viewId, string selectedWeapon) {
		
		if (viewId == this.networkView.viewID)
			EquipWeapon(selectedWeapon);	
	}
	
	[RPC]
	void SetGameType(GameType gameType) {
		
		PlayerPrefs.SetInt("GameType" , (int)gameType);
	}
	
	
	void EquipWeapon() {
		EquipWeapon(PlayerPrefs.GetString("ClassWeapon"));
	}
	
	public void EquipWeapon(string weapon) {
		// MP50 and MP5 map to Weapon.MP5, and an empty string gives the Shotgun. An
		// unknown name leaves the weapon unchanged.
		if (weapon.Equals("MP50") || weapon.Equals("MP5"))
	        WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.MP5);	
		
		else if (weapon.Equals("AK47"))
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.AK47);			
		
		else if (weapon.Equals("Sniper"))
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.Sniper);		
		
		else if (weapon.Equals("Shotgun") || weapon.Equals(string.Empty))
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.Shotgun);
		
		else if (weapon.Equals("Blaster"))
			WeaponsObject.GetComponent<WeaponManager>().SelectWeapon(Weapon.Blaster);
	}
}
