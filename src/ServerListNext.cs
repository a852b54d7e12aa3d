/*
 * When released, moves the camera's server list forward by one page of ServersPerPage entries.
 */
using UnityEngine;

public class ServerListNext : MonoBehaviour 
{
	void OnMouseUp()
	{
		Camera.main.gameObject.GetComponent<ServerList>().StartNumber += Camera.main.gameObject.GetComponent<ServerList>().ServersPerPage;	
	}
}
