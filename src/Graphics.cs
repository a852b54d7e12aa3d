/*
 * Loads the Options scene when this object is clicked.
 */
using UnityEngine;

public class Graphics : MonoBehaviour {
	
	void OnMouseDown()
	{
		Application.LoadLevel("Options");
	}
}
