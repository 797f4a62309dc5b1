/*
 * Keeps the listed background layers at X positions set relative to the first layer. Each frame it
 * measures the first layer's offset from the tagged camera, and moves every other layer to the
 * first layer's X plus that offset times the layer's scale. The first layer itself is never moved.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBackground : MonoBehaviour {

    public string cameraTag = "GameCamera";
	new Camera	camera;

    [System.Serializable]

    public class ParallaxLayer
    {
        public GameObject layer;
        /// <summary>
        /// Multiplier applied to the camera offset from layer 0; it is not used for layer 0 itself.
        /// </summary>
        public float      scale = 1;
    }

    public List<ParallaxLayer> layers = new List<ParallaxLayer>();

    Vector3 baseOffset = Vector3.zero;

    // Use this for initialization
    void Start () {
		camera = GameObject.FindGameObjectWithTag ( cameraTag ).GetComponent < Camera > ( );

        if (camera == null)
        {
            Debug.Log( "Could not find Camera with tag: " + cameraTag);
        }
    }
	
	// Update is called once per frame
	public void Update ()
    {
        // With an empty list there is no reference layer, so nothing moves.
        if (layers.Count < 1)
        {
            return;
        }

        baseOffset = camera.transform.position - layers[0].layer.transform.position;

        Debug.Log( baseOffset + ": Offset ");

        for (int i = 1; i < layers.Count; ++i)
        {
            Vector3 pos = layers[i].layer.transform.position;
            // For example, with the camera at x 10 and layer 0 at x 4, the offset is 6; a layer
            // with scale 0.5 goes to x 7.
            pos.x = layers[0].layer.transform.position.x + (baseOffset.x * layers[i].scale);
            layers[i].layer.transform.position = pos;
        }

	}

}
