using UnityEngine;

public class AutomaticFireTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        // CrossFade runs every frame, and a clip that is already fading in keeps going.
        if (Input.GetButton("Fire1"))
        {
            animation.CrossFade("fullshot");
        }
        else
        {
            animation.CrossFade("idle");
        }
	}
}
