using UnityEngine;

public class PauseMenu : MonoBehaviour {
	
	private bool showMenu = false;
	private GameObject pauseMenuObject;
	private GameObject mPMenuObject;
	
	/// <summary>
	/// The divisions are integer divisions, so odd screen sizes lose their fractional pixels.
	/// </summary>
	private Rect menuRect = new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 8, Screen.width / 2, Screen.height / 3);
	
	// Use this for initialization
	void Start ()
	{
		pauseMenuObject = GameObject.Find("PauseMenu");
		// The menus are located while they are still active, because GameObject.Find does not
		// return inactive objects. The references are kept so the menus can be shown again later.
		pauseMenuObject.SetActive(false);

		mPMenuObject = GameObject.Find ("MPMenu");
		mPMenuObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
				{
					if (Network.peerType == NetworkPeerType.Disconnected)
					{
						showMenu = true;
						pauseMenuObject.SetActive (true);
						// Pausing only happens offline; in multiplayer the menu opens but time
						// keeps running.
						Time.timeScale = 0.0F;
					}
					else
					{
						mPMenuObject.SetActive(true);
					}
				}
			}
		}
	}
	
	void OnMouseDown()
	{
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			ToggleMenu();
		}
		else
		{
			mPMenuObject.SetActive (true);
		}
	}
	
	Rect CenterRectangle(Rect someRect)
	{
		someRect.x = (Screen.width - someRect.width) * 0.5f;
		someRect.y = (Screen.height - someRect.height) * 0.5f;
		
		return someRect;
	}
	
	public void HideMenu()
	{
		showMenu = false;
		pauseMenuObject.SetActive(false);
		Time.timeScale = 1.0F;
	}
	
	public void ToggleMenu()
	{
		// showMenu is the only record of whether the menu is open; the touch path in Update and
		// HideMenu keep it in step.
		showMenu = !showMenu;
		
		if (showMenu)
		{
			// Pause the game
			pauseMenuObject.SetActive(true);
			Time.timeScale = 0.0F;
		}
		else
		{
			pauseMenuObject.SetActive(false);
			Time.timeScale = 1.0F;
		}
	}
	
	void OnGUI()
	{ }
	
	
	void DrawMenu(int windowID)
	{
		// DrawMenu is never passed to a GUI window call, and OnGUI is empty.
		Screen.showCursor = true;
		
		GUILayoutOption[] opts = new GUILayoutOption[1] {GUILayout.MinHeight(64)};
		GUIStyle gs = new GUIStyle();
		gs.font = (Font)Resources.Load("Commodore");
		
		GUILayout.BeginVertical();
		if (GUILayout.Button("Resume", opts))
		{	ToggleMenu(); }
		
		if (GUILayout.Button("Save and quit", opts))
		{	Time.timeScale = 1.0F;
			Application.LoadLevel("MainMenu"); }
		GUILayout.EndVertical();
	}
}
