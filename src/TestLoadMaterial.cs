/*
 * Downloads the image at url on start and makes it this renderer's main texture once loaded.
 */
using UnityEngine;
using System.Collections;

public class TestLoadMaterial : MonoBehaviour {

public string url = "http://www.studio.example/promo/more_promo.jpg";
 
    IEnumerator Start() {
        WWW www = new WWW(url);
        yield return www;
        
        renderer.material.mainTexture = www.texture;
    }
	
}
