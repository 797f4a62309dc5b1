using UnityEngine;

public class Water : MonoBehaviour {
	
	public void OnCollisionEnter( Collision other ) {
		
		if ( other.gameObject.tag == "Ball" ) {
			Debug.Log( "Water Collision" );
			
			// don't make the ball invisible if hit the hoop's underside
			if ( transform.parent.GetComponentInChildren<Hoop>().TrapDoor.activeSelf )
				GameObject.Find( "ShotController" ).GetComponent<ShotController>().Splosh();
			else
				other.gameObject.renderer.gameObject.SetActive( false );
		}
		
	}
	
}
