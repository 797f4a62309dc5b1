using UnityEngine;

/// <summary>
/// The ball: it waits frozen at its start until it is thrown, and reports its collisions.
/// </summary>
public class Basketball : MonoBehaviour {
	
	public delegate void Collided( Collision other );
	
	public Collided onCollided;
	
	[HideInInspector]
	public Rigidbody _rigidbody;
	
	// Lets the ball be seen in a dark level; off until EnableDarkness.
	public GameObject darknessLight;
	
	void Awake () {
		_rigidbody = rigidbody;
		_rigidbody.isKinematic = true;
	}
	
	public void Unfreeze () {
		_rigidbody.isKinematic = false;
	}
	
	public void EnableDarkness () {
		darknessLight.SetActive( true );
	}
	
	void OnCollisionEnter( Collision other ) {
		if ( onCollided != null )
			onCollided( other );
	}
	
}
