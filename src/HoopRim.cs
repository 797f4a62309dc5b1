/*
 * Sets Triggered when a ball enters; only Start clears it in this code.
 */
using UnityEngine;

public class HoopRim : MonoBehaviour {
	
	public bool Triggered;
	
	private void Start() {
		Triggered = false;
	}
	
	public void OnTriggerEnter( Collider other ) {
		
		if ( other.tag == "Ball" )
			Triggered = true;
		
	}
	
}
