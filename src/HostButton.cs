/*
 * Clicking this object loads the SelectMap level.
 */
using UnityEngine;

public class HostButton : MonoBehaviour 
{
	void OnMouseDown()
	{
		Application.LoadLevel("SelectMap");
	}
}
