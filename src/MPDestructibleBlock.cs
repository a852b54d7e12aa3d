/*
 * Survives level loads. Each ApplyDamage darkens the color by 0.05 per channel, and once Health
 * reaches 0 or below, Network.Destroy removes the block.
 */
using UnityEngine;

public class MPDestructibleBlock : MonoBehaviour {
	
	public float Health = 75f;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);	
	}
	
	public void ApplyDamage(float amount) {
		
		Health -= amount;
		
		var oldColor = gameObject.renderer.material.color;
		
		gameObject.renderer.material.color = new Color(oldColor.r - 0.05f , oldColor.g - 0.05f , oldColor.b - 0.05f , oldColor.a);
		
		if (Health <= 0) {
		
			// destroy the block
			Network.Destroy(gameObject);
			
		}
		
	}
}
