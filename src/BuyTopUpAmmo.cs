using UnityEngine;

public class BuyTopUpAmmo : MonoBehaviour {
	
	void Start() {
#if UNITY_ANDROID
		Destroy(gameObject);
#endif
	}
	
}
