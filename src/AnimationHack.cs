using UnityEngine;
using System;

public class AnimationHack : MonoBehaviour {
	
	DateTime lastAnim = DateTime.Now;
	int duration = 10000;

	// Use this for initialization
	void Start () {
		// Only remote copies keep running Update, so the local player never plays f_hit here.
		if (networkView.isMine) 
			enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// f_hit plays once every 10000 ms, which is 10 seconds.
		if ((DateTime.Now - lastAnim).TotalMilliseconds > duration) {
			lastAnim = DateTime.Now;
			animation.Play("f_hit");	
		}
	}
}
