/*
 * Loads the Sensitivity scene when this object is clicked.
 */
using UnityEngine;

public class Sensititivy : MonoBehaviour {
	
	void OnMouseDown ()
	{
		Application.LoadLevel ("Sensitivity");
	}
}
