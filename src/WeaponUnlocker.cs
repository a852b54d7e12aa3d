using UnityEngine;

public class WeaponUnlocker : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
		// This is checked every frame, so an unlock recorded during this scene shows at once.
		if (PlayerPrefs.GetInt("HasWeapon_AK47") == 1) {
			Destroy (GameObject.Find("AK47_Locked"));
			GameObject.Find("AK47").GetComponent<GUITexture>().enabled = true;
		
		}
	}
}
