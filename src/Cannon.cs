/*
 * Takes a ball entering its trigger and pins it kinematic at ballParent's origin. It then pauses
 * the settle check and starts ballParent's CannonFire flight.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	
	public Transform ballParent;
	
	private void OnTriggerEnter( Collider col ) {
		
		if ( col.tag == "Ball" ) {
			
			col.transform.parent = ballParent;
			col.rigidbody.isKinematic = true;
			GameObject.Find( "ShotController" ).GetComponent<ShotController>().EnableBallSettled = false;
			col.transform.localPosition = Vector3.zero;
			ballParent.GetComponent<CannonFire>().FireTheBall();
			
		}
		
	}
	
}
