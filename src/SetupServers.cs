using UnityEngine;

public class SetupServers : MonoBehaviour 
{
	/// <summary>
	/// Runs in Awake so the endpoints are set before any Start or Update registers or connects.
	/// </summary>
	void Awake()
	{
		// Setup Master Server
		MasterServer.ipAddress = "203.0.113.24";
		MasterServer.port = 23466;
		
		// Setup NAT Facilitator
		Network.natFacilitatorIP = "203.0.113.24";
		Network.natFacilitatorPort = 50005;
		
		// Setup Proxy Server
		Network.proxyIP = "203.0.113.24";
		Network.proxyPort = 10746;
	}
}
