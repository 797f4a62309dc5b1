/*
 * Moves this layer horizontally against the tagged camera's movement. The layer's X is its start X
 * plus the camera's X displacement times ParallaxScale, with the sign reversed. Y and Z stay where
 * they started.
 */
using UnityEngine;

public class Parallax : MonoBehaviour 
{

    public string cameraTag = "GameCamera";
	public float ParallaxScale = 1;
	
	Camera GameCam;
	Vector3 basePosLayer;
	Vector3 basePosCam;
	

	void Start()
	{		
		// Scales by screen width relative to 960 pixels; at 1920 wide a scale of 1 becomes 2.
		ParallaxScale *= (Screen.width / 960.0f);
		
		Debug.Log ("ParallaxScale: "+ParallaxScale);
		
		GameCam = GameObject.FindGameObjectWithTag( cameraTag ).GetComponent<Camera>();

        if (GameCam == null)
        {
            Debug.Log( "Could not find Camera with tag: " + cameraTag);
        }

        basePosLayer = transform.position;
		basePosCam = GameCam.transform.position;
	}

    // Update is called once per frame
    public void Update()
    {
 
		Vector3 _pos = basePosLayer;
		// For example, a camera move of +10 with scale 0.5 shifts the layer by -5.
		_pos.x += (basePosCam.x - GameCam.transform.position.x) * ParallaxScale;
 		transform.position = _pos;
    } // update

} // Parallax
