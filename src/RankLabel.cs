using UnityEngine;

public class RankLabel : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The rank is set once in Start, so experience gained later shows only after a reload.
		guiText.text = "Rank: " + Rank.GetCurrentRank();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
