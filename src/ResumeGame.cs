/*
 * Closes the pause overlay on a tap or click. Offline it goes through the PauseMenu on the Pause
 * object; online it deactivates MPMenu.
 */
using UnityEngine;

public class ResumeGame : MonoBehaviour {
	
	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{
					if (Network.peerType == NetworkPeerType.Disconnected)
						GameObject.Find("Pause").GetComponent<PauseMenu>().HideMenu();
					
					else
						GameObject.Find ("MPMenu").SetActive(false);
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		// A click toggles instead of hiding, so it closes the menu only while PauseMenu's showMenu
		// is true; the touch path calls HideMenu.
		if (Network.peerType == NetworkPeerType.Disconnected)
			GameObject.Find ("Pause").GetComponent<PauseMenu>().ToggleMenu();
		
		else
			GameObject.Find ("MPMenu").SetActive(false);
	}
}
