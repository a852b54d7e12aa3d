/*
 * Tracks the player's health, regeneration, death and respawn, and drives the hurt overlays on the
 * HUD. Networked hits arrive through the TakeDamage RPC, which applies damage only on the instance
 * whose view ID matches, broadcasts kill credit and calls Die. Update then respawns the player at
 * a random spawn point once five seconds have passed. ApplyDamage is a separate path that loads
 * the "GameOver" level when health runs out, instead of dying.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
	public float Health = 100f;
	/// <summary>
	/// Holds the inspector value of Health and serves both as the cap for regeneration and as the
	/// value restored on respawn.
	/// </summary>
	float startHealth;
	public bool dead;
	System.DateTime timeOfDeath;
	ClassManager lastAttacker;
	System.DateTime lastRegen = System.DateTime.Now;
		
	// Use this for initialization
	void Start () {
		startHealth = Health;
	}
	
	// Update is called once per frame
	void Update () {
		if(!dead){
			//regen
			if((System.DateTime.Now - lastRegen).TotalSeconds > 10){
				lastRegen = System.DateTime.Now;
				Health += (startHealth/100f)*20;
				if(Health > startHealth){
					Health = startHealth;	
				}
			}
			// Below 33% of start health (33 out of 100), the blood overlay and hurt text are
			// shown. At or above that level, both are hidden.
			if(Health < (startHealth/100f)*33){
				//blood
				GameObject.Find("Blood").GetComponent<GUITexture>().enabled = true;
				
				if(!dead){
					GameObject.Find("YouAreHurt").GetComponent<GUIText>().enabled = true;
				}
			}
			else{
				GameObject.Find("Blood").GetComponent<GUITexture>().enabled = false;
				GameObject.Find("YouAreHurt").GetComponent<GUIText>().enabled = false;
			}
		}
		else if((System.DateTime.Now - timeOfDeath).TotalSeconds > 5){
			Respawn();
		}
	}
	
	public void ApplyDamage(float damage){
		Health -= damage;
		GameObject.Find("DamageIndicator").SendMessage("FlashWhenHit");
		if(Health <= 0){
			Application.LoadLevel("GameOver");	
		}
	}

    [RPC]
	void TakeDamage(NetworkViewID viewId, float damage, NetworkViewID attackerViewId){
		// Hits on a disabled or already dead component are ignored, so Die cannot run twice for
		// one life.
		if(!enabled || dead){
			return;
		}

		// The RPC reaches every peer, and only the instance whose own view ID is the target
		// applies the damage.
		if(viewId == networkView.viewID){
			Health -= damage;
			
			if(GameObject.Find("DamageIndicator") != null){
				GameObject.Find("DamageIndicator").SendMessage("FlashWhenHit");	
			}
			
			networkView.RPC("HitAnim", RPCMode.All, networkView.viewID);
			
			if(Health <= 0){ //ded
                networkView.RPC("GiveKill", RPCMode.All, attackerViewId);
                GameType gametype = (GameType)PlayerPrefs.GetInt("GameType");
                Team victimTeam = GetComponent<ClassManager>().Team;
                // The killer's team is taken as the opposite of the victim's, so a Red victim
                // credits Blue.
                Team killerTeam = victimTeam == Team.Red ? Team.Blue : Team.Red;
                if (gametype == GameType.TDM)
                {
                    networkView.RPC("GiveTeamKill", RPCMode.All, (int)killerTeam);
                }
				
                // Looks the attacker up by matching view ID among tagged players and stores null
                // if none matches.
                lastAttacker = GetAttackerClass(attackerViewId);
				Die();
			}
		}
	}
	
	ClassManager GetAttackerClass(NetworkViewID attackerViewId){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject player in players){
			if(player.networkView.viewID == attackerViewId){
				return player.GetComponent<ClassManager>();
			}
		}
		
		return null;
	}
	
	string GetAttackerName(NetworkViewID attackerViewId){
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject player in players){
			if(player.networkView.viewID == attackerViewId){
				return player.GetComponent<ClassManager>().PlayerName;
			}
		}
		
		return "unknown";
	}
	
	void Die(){
		dead = true;
		networkView.RPC("DieAnim", RPCMode.All, networkView.viewID);
		timeOfDeath = System.DateTime.Now;
		GetComponent<Score>().Deaths++;
		// Movement and look input stay off until Respawn turns them back on, so the body stays
		// still while dead.
		GetComponent<CharacterController>().enabled = false;
		((MonoBehaviour)gameObject.GetComponent("TouchLook")).enabled = false;
		GameObject.Find("YouAreHurt").GetComponent<GUIText>().enabled = false;
		
		GameObject msg = (GameObject)Resources.Load("HUDMessage");
		msg.GetComponent<GUIText>().text = "You were killed";
		Instantiate(msg);
	}
	
	public void Respawn(){
		networkView.RPC("RespawnAnim", RPCMode.All, networkView.viewID);
		Health = startHealth;
		Spawn();
		// Refills the clip through the "Reload" HUD object, subject to that component's one-second
		// throttle.
		GameObject.Find("Reload").GetComponent<Reload>().DoReload();
		dead = false;
		GetComponent<CharacterController>().enabled = true;
		((MonoBehaviour)gameObject.GetComponent("TouchLook")).enabled = true;
		networkView.RPC("HitAnim2", RPCMode.All, networkView.viewID);
	}
	
	public void Spawn(){
		GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
		// Random.Range with int bounds excludes the upper bound, so the index always falls inside
		// the array.
		GameObject spot = spawnPoints[Random.Range(0, spawnPoints.Length)];
			
		transform.position = spot.transform.position;
	}
}
