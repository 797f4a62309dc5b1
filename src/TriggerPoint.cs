/*
 * Reports the first ball to enter to onPointTriggered, then ignores entries until TriggerReset;
 * with no listener set, nothing latches.
 */
using UnityEngine;

public class TriggerPoint : MonoBehaviour {
	
	public delegate void PointTriggered( TriggerPoint tp );
	public PointTriggered onPointTriggered;
	
	bool triggered = false;
	
	public void OnTriggerEnter( Collider other ) {
		
		if ( triggered )
			return;
		
		if ( other.tag == "Ball" && onPointTriggered != null ) {
			triggered = true;
			onPointTriggered( this );
		}
		
	}
	
	public void TriggerReset() {
		
		triggered = false;
		
	}
	
}
