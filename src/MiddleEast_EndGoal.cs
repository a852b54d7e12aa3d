/*
 * A player entering this trigger sets CurrentLevel to Snow and loads Loading.
 */
using UnityEngine;

public class MiddleEast_EndGoal : MonoBehaviour {
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			PlayerPrefs.SetString("CurrentLevel", "Snow");
			Application.LoadLevel ("Loading");
		}
	}
}
