/*
 * Tracks kills, deaths and team scores. Each new local kill adds 100 Experience and shows a HUD
 * message, and the kill RPCs add credits on the owning peer. On the server, a team reaching the
 * frag limit of 10 triggers TeamWin on every peer. Team totals are stored on the local player's
 * Score, which FindPlayer locates; clients start from the scores that other components'
 * SetTeamScore handlers save to preferences.
 */
using UnityEngine;

public enum Team
{
	/// <summary>
	/// These values are sent as ints in RPCs, so they must be the same on every peer.
	/// </summary>
	None = 0,
	Red = 1,
	Blue = 2	
}

public class Score : MonoBehaviour 
{	
	public int Kills;
	public int Deaths;
	
	public int RedScore, BlueScore;
	/// <summary>
	/// The Kills value Update last saw; any difference means a new kill.
	/// </summary>
	private int localKills;
	int fragLimit = 10;
	
	// Use this for initialization
	void Start () 
	{
		if(Network.peerType != NetworkPeerType.Server)
		{
			RedScore = PlayerPrefs.GetInt("RedScore");
			BlueScore = PlayerPrefs.GetInt("BlueScore");
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only one 100-Experience award is given per frame, even if Kills rose by more than one.
		if(localKills != Kills)
		{
			localKills = Kills;
			int myExp = PlayerPrefs.GetInt("Experience");
			myExp += 100;
			PlayerPrefs.SetInt("Experience", myExp);
				
			GameObject obj = (GameObject)Resources.Load("HUDMessage");
			obj.GetComponent<GUIText>().text = "+100 Exp";
			Instantiate(obj);
		}
		
		if(Network.peerType == NetworkPeerType.Server)
		{
			if(RedScore >= fragLimit)
			{
				// RPCMode.Others does not include the server, so the server also calls TeamWin
				// directly.
				networkView.RPC("TeamWin", RPCMode.Others, (int)Team.Red);
				TeamWin((int)Team.Red);
			}
			else if(BlueScore >= fragLimit)
			{
				networkView.RPC("TeamWin", RPCMode.Others, (int)Team.Blue);
				TeamWin((int)Team.Blue);
			}
		}
	}
	
	GameObject FindPlayer()
	{
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Player"))
		{
			NetworkView netObj = obj.GetComponent<NetworkView>();
			if(netObj.isMine)
			{
				return obj;
			}
		}
		
		return null;
	}
	
	[RPC]
	void GiveKill(NetworkViewID viewId)
	{
		// Only the owning peer's copy pays out: the killer gets 50 credits and a kill, and any
		// other owner gets 1 credit.
		if(networkView.isMine)
		{
			Debug.Log("Found kill");
			if(networkView.viewID == viewId)
			{		
				int myCredits = PlayerPrefs.GetInt("Credits");
				int killCredits = 50;
					
				PlayerPrefs.SetInt("Credits", myCredits + killCredits);
				Kills++;
			}
			else
			{
				int myCredits = PlayerPrefs.GetInt("Credits");
				PlayerPrefs.SetInt("Credits", myCredits + 1);
			}
		}
	}
	
	[RPC]
	void GiveTeamKill(int team)
	{
		Debug.Log("Giving team kill");
		// Any team value other than Red, including None, adds to Blue's score.
		if(team == (int)Team.Red)
		{
			FindPlayer().GetComponent<Score>().RedScore++;
		}
		else
		{
			FindPlayer().GetComponent<Score>().BlueScore++;	
		}
	}
	
	[RPC]
	void SetTeamScore(int redScore, int blueScore)
	{
		
	}
	
	[RPC]
	void TeamWin(int winningTeam)
	{
		Team team = (Team)winningTeam;
		
		GameObject obj = (GameObject)Resources.Load("HUDMessage");
		obj.GetComponent<GUIText>().text = team.ToString() + " Team wins!";
		Instantiate(obj);
		
		// Both team scores go back to 0 after a win is announced.
		FindPlayer().GetComponent<Score>().RedScore = 0;
		FindPlayer().GetComponent<Score>().BlueScore = 0;
	}
}
