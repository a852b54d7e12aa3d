using UnityEngine;

public class BuyCredits : MonoBehaviour {
	
	void Start() {
#if UNITY_ANDROID
		Destroy(gameObject);
#endif
	}
	
	void OnMouseUp() {
		
#if UNITY_IOS
		OpenIAB.Instance.BuySku("klom3credits");
#endif
	}	
	
}
