/*
 * On click, destroys the Music object and loads OptionsMenu.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	
	void Update ()
	{
	}
	
	void OnMouseDown()
	{
		GameObject.Destroy (GameObject.Find ("Music"));
		Application.LoadLevel("OptionsMenu");
	}
}
