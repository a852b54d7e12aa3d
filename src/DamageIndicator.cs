using UnityEngine;

public class DamageIndicator : MonoBehaviour {
	
	public float FlashTime = 0.25f;
	float flashLeft;

	// Use this for initialization
	void Start () {
		guiTexture.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (flashLeft > 0) {
			flashLeft -= Time.deltaTime;
			if (flashLeft <= 0)
				guiTexture.enabled = false;
		}
	}
	
	// HealthController sends this on every hit.
	void FlashWhenHit () {
		guiTexture.enabled = true;
		flashLeft = FlashTime;
	}
}
