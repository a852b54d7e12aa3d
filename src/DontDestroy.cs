/*
 * Keeps this component's game object alive across scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	public DontDestroy () { }
	
	void Awake ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
