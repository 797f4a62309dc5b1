/*
 * Damps a ball on contact by halving its linear and angular velocity, for example (10,0,0) becomes
 * (5,0,0). It also removes the sphere collider's material until the contact ends.
 */
using UnityEngine;

public class GearTooth : MonoBehaviour {
	
	PhysicMaterial ballPhys;
	
	public void OnCollisionEnter( Collision other ) {
		
		if ( other.gameObject.tag == "Ball" ) {
			other.rigidbody.velocity *= 0.5f;
			other.rigidbody.angularVelocity *= 0.5f;
			
			SphereCollider coll = other.rigidbody.GetComponent( "SphereCollider" ) as SphereCollider;
			
			// Only the first material seen is kept, and that one is restored on every exit.
			if ( ballPhys == null )
				ballPhys = coll.material;	// store the default material
			
			coll.material = null;			// set the material to null
		}
		
	}
	
	public void OnCollisionExit( Collision other ) {
		
		if ( other.gameObject.tag == "Ball" && ballPhys != null ) {
			SphereCollider coll = other.rigidbody.GetComponent( "SphereCollider" ) as SphereCollider;
			if ( ballPhys != null )
				coll.material = ballPhys;	// re-apply
		}
		
	}
	
}
