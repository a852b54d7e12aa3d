using UnityEngine;

public class BuyAK47 : MonoBehaviour {

	void OnMouseUp() {
		
#if UNITY_IOS
		OpenIAB.Instance.BuySku("klom3ak47");
#endif
	}
}
