/*
 * Launches a preview body with a force on layer 31 at five times the time scale. Once it strays
 * more than maxDistance from its start, it is frozen, and the time scale and layer are set back to
 * 1 and 0.
 */
using UnityEngine;

public class PathPreview : MonoBehaviour {
	
	public float lifeTime = 0.5f;
	public float maxDistance = 50f;
	
	Vector3 startPos;
	float startTime;
	
	void Start () {
	}
	
	void FixedUpdate() {	
		if ( startTime > 0 ) {
			if ( ( transform.position - startPos ).magnitude > maxDistance ) {
				startTime = 0;
				gameObject.rigidbody.isKinematic = true;
				Time.timeScale = 1f;
				gameObject.layer = 0;
			}
		}
	}
	
	public void SetPath( Vector3 ping, float maxDist ) {
		gameObject.layer = 31;
		Time.timeScale = 5f;
		maxDistance = maxDist;
		startPos = transform.position;
		startTime = Time.realtimeSinceStartup;
		gameObject.rigidbody.AddForce( ping );
	}
	
}
