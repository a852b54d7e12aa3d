/*
 * Clicking this object loads the ServerList level.
 */
using UnityEngine;

public class Find : MonoBehaviour 
{
	void OnMouseDown()
	{
		Application.LoadLevel("ServerList"); 	
	}
}
