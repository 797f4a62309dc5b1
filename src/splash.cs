/*
 * Shows a splash loaded from Resources as a child of this object for SplashDuration seconds. It
 * then destroys the splash, frees unused assets and deactivates itself.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	public GameObject SplashPrefab;
	GameObject splash;
	public float SplashDuration = 1.5f;
	
	float timeToDie = -1f;
	
	void Start()
	{
		 splash = Instantiate(Resources.Load("HGT Splash")) as GameObject;
		 splash.transform.parent = transform;
		 splash.transform.localPosition = Vector3.zero;
		splash.transform.localScale = Vector3.one;
		
		// Real time is used, so the splash still expires when Time.timeScale is zero.
		timeToDie = Time.realtimeSinceStartup + SplashDuration;
	}
	
	void Update()
	{
		if(Time.realtimeSinceStartup > timeToDie)
		{
			Destroy(splash);
			splash = null;
			Resources.UnloadUnusedAssets();
			
			timeToDie = -1f;
			
			this.active = false;
		}
	}
}
