using System;
using UnityEngine;

/// <summary>
/// Places networked blocks where the camera ray hits, either next to a Destructible block or
/// snapped to the grid on flat ground.
/// </summary>
public class BlockPlacer : MonoBehaviour {

	public GameObject Block;
	private RaycastHit hit;
	private Camera mainCam;
	private float range = 24f;
	private DateTime lastBlock = DateTime.Now;
	private Vector3 colliderSize = new Vector3( 1f , 0.001f , 1f);
	private Vector3 grid = new Vector3(1, 0.001f , 1);
	/// <summary>
	/// This is the starting budget. It is refilled to 16 only after it is spent and 60 seconds pass
	/// since the last block.
	/// </summary>
	private int blocksLeft = 64;
	
	
	// Use this for initialization
	void Start () {
		FindCamera();
	}
	
	void FindCamera() {
		// find the main camera
		if (Camera.main != null) {
			mainCam = Camera.main;
		}
		
		// jump back to first person camera for first person loadout
		else {
			foreach (Camera cam in Camera.allCameras) {
				if (cam.name == "Camera" && cam.enabled) {
					mainCam = cam;
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// listen for "e" input
		if (Input.GetKeyUp(KeyCode.E))
			Build();		
	}
	
	void OnMouseUp() {
		Debug.Log("Building");
		Build();	
	}
	
	void Build() {
		
		TimeSpan ts = (DateTime.Now - lastBlock);
		
		// if we have no blocks left but the last one was a while ago, give some more
		if (blocksLeft <= 0 && ts.TotalSeconds > 60)
			blocksLeft = 16;
		
		if (blocksLeft <= 0)
			return;
		
		// At most one block is placed every 500 ms; a press refused here costs no block.
		if (ts.TotalMilliseconds < 500)
			return;
		
		blocksLeft -= 1;
		lastBlock = DateTime.Now;
		
		// find the main camera
		if (mainCam == null)
			FindCamera();
		
		if ( Physics.Raycast(new Ray(mainCam.transform.position , mainCam.transform.TransformDirection(Vector3.forward)) , out hit , range)) {
			
			// if we hit a gameobject tagged destructible, then place next to it along the hit normal
			if (hit.transform.tag == "Destructible") {
				
				// Adding the unit hit normal puts the new block against the face that was hit.
				Vector3 newPos = hit.transform.position + hit.normal ;
				if (IfPosEmpty(newPos)) {
					GameObject o = (Network.Instantiate(Block , newPos, Quaternion.identity, 0)) as GameObject;
					o.name = "Block";
					o.transform.position = hit.transform.position + hit.normal ;
					// play a sound
					GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
				}
			}
				
			// otherwise assign it to sit on the grid
			else {
				// Only surfaces facing straight up, with a normal of exactly (0, 1, 0), get a grid
				// block.
				if (hit.normal.x == 0)
					if (hit.normal.y == 1)
						if (hit.normal.z == 0) {
						Vector3 newPos = Grid(hit.point);
						Vector3 gridPoint = new Vector3(newPos.x , hit.point.y, newPos.z);
						if (IfPosEmpty(gridPoint + hit.normal / 2)) {
							GameObject o = (Network.Instantiate(Block , gridPoint, Quaternion.identity, 0)) as GameObject;
							o.name = "Block";
							// The block is lifted by half a unit along the normal so it rests on
							// the surface.
							o.transform.position = o.transform.position +  new Vector3(hit.normal.x/2 , hit.normal.y/2 , hit.normal.z/2);
							// play a sound
							GameObject.Find("BuildSound").GetComponent<AudioSource>().Play();
						}
					}
			}
		}
	
	}
	
	/// <summary>
	/// This uses exact position equality, so a block off by a float error counts as empty.
	/// </summary>
	public bool IfPosEmpty(Vector3 targetPos) {
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Destructible");
        foreach( GameObject go in targets)
            if (go.transform.position == targetPos)
                return false;

        return true;
    }
	
	Vector3 Grid(Vector3 pos) {
		// Example: x 3.4 rounds to 3, then minus 0.5 gives 2.5. y snaps to a 0.001 step and then
		// adds 0.0005.
		return new Vector3(Mathf.Round(pos.x / grid.x) * grid.x - colliderSize.x/2, Mathf.Round(pos.y / grid.y)  * grid.y + colliderSize.y/2 , Mathf.Round(pos.z/grid.z) * grid.z - colliderSize.z/2);	
	}
}
