using UnityEngine;

/// <summary>
/// Only the Team field matters; Start and Update do nothing.
/// </summary>
public class TeamSpawn : MonoBehaviour 
{
	public Team Team;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
