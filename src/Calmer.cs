/*
 * Catches a ball entering its trigger and carries it as a child, holding it still at its own
 * origin. It lets go once its own x has passed the DropTrigger's x and the ball is back below that
 * x. While it holds the ball, the ShotController's settle checks are off.
 */
using UnityEngine;

public class Calmer : MonoBehaviour {
	
	private float xDrop;
	private float timeHeld;
	/// <summary>
	/// Release needs this flag, which is set once the holder's x exceeds xDrop, so a ball caught
	/// left of xDrop is not dropped at once.
	/// </summary>
	private bool xPassed = false;
	private bool isGrabbed = false;
	
	public void OnTriggerEnter( Collider other ) {
		
		if ( !isGrabbed && other.gameObject.tag == "Ball" ) {
			Debug.Log( "************** ENTER *****************" );
			other.gameObject.transform.parent = transform;
			other.gameObject.transform.localPosition = Vector3.zero;
			other.rigidbody.velocity = Vector3.zero;
			other.rigidbody.angularVelocity = Vector3.zero;
			GameObject.Find( "ShotController" ).GetComponent<ShotController>().EnableBallSettled = false;
			xDrop = GameObject.Find( "DropTrigger" ).transform.position.x;
			Debug.Log( "xDrop: " + xDrop );
			isGrabbed = true;
			timeHeld = Time.realtimeSinceStartup;
		}
		
	}
	
	public void OnTriggerStay( Collider other ) {
		
		if ( !isGrabbed || other.gameObject.tag != "Ball" )
			return;
		
		if ( xPassed && other.transform.position.x < xDrop ) {
			Debug.Log( "************** EXIT *****************" );
			other.gameObject.transform.parent = null;
			ShotController shot = GameObject.Find( "ShotController" ).GetComponent<ShotController>();
			shot.EnableBallSettled = true;
			// The shot deadline moves back by the time held: a 3 s hold pushes it 3 s later, so
			// only free flight counts toward the timeout.
			shot.ballLaunchTimeToDie += Time.realtimeSinceStartup - timeHeld;
			isGrabbed = false;
			xPassed = false;
		}
		else {
			Debug.Log( "x: " + transform.position.x );
			other.rigidbody.velocity = Vector3.zero;
			other.rigidbody.angularVelocity = Vector3.zero;
			other.gameObject.transform.localPosition = Vector3.zero;
			
			if ( transform.position.x > xDrop )
				xPassed = true;
		}
		
	}
	
}
