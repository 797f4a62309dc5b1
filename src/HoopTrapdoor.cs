/*
 * Once the parent Hoop has triggered, a ball hit turns this collider into a pass-through trigger.
 */
using UnityEngine;

public class HoopTrapdoor : MonoBehaviour {
	
	public void OnCollisionEnter( Collision other ) {
		
		if ( other.gameObject.tag == "Ball" && transform.parent.GetComponent<Hoop>().triggered )
			GetComponent<BoxCollider>().isTrigger = true;
		
	}
	
}
