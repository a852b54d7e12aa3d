using UnityEngine;

public class ChangeTeam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		
		GameObject player = FindPlayer();
		ClassManager cm = player.GetComponent<ClassManager>();
				
		// The SetTeam RPC changes the team on every peer, and on those that join later.
		cm.networkView.RPC("SetTeam", RPCMode.AllBuffered, cm.networkView.viewID, cm.Team == Team.Red ? (int)Team.Blue : (int)Team.Red);
		
		GameObject.Find("Team").GetComponent<GUIText>().text = cm.Team.ToString();
		// The player respawns after the switch.
		player.GetComponent<HealthController>().Spawn();
		
		GameObject.Find("MPMenu").SetActive(false);
	}
	
	GameObject FindPlayer() {
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
			NetworkView nv = player.GetComponent<NetworkView>();
			// This returns the locally owned player, or null if there is none.
			if (nv.isMine) 
				return player;
		}
		
		return null;
	}
}
