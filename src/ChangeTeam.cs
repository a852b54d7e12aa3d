using UnityEngine;

public class ChangeTeam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		
		GameObject player = FindPlayer();
		ClassManager cm = player.GetComponent<ClassManager>();
				
		// This changes the team on this machine only. No SetTeam RPC is sent.
		cm.SetTeamTo(cm.Team == Team.Red ? (int)Team.Blue : (int)Team.Red);
		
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
