/*
 * Reacts to a ball entering the trigger while ballThroughHoop is set by opening the trap door. On
 * the first entry since Reset it also spawns the stars, stops the parent animation, plays the
 * swish, and after two seconds shows the results screen and calls ballThroughHoop.
 */
using UnityEngine;
using System.Collections;

public class Hoop : MonoBehaviour {
	
	public GameObject TrapDoor;
	public GameObject Particles;
	public delegate void BallThroughHoop();
	public delegate void StopBonusTimer();
	public BallThroughHoop ballThroughHoop;
	public StopBonusTimer stopBonusTimer;
	
	public bool triggered = false;
	
	public AudioSource sfxSwish;
	
	private GameObject stars;
	
	private void Start() {
	}
	
	public void Reset() {
		
		TrapDoor.SetActive( true );
		
		triggered = false;
		
		if ( stars != null ) {
			DestroyObject( stars );
			stars = null;
		}
		
	}
	
	public void OnTriggerEnter( Collider other ) {
		
		if ( other.tag == "Ball" && ballThroughHoop != null ) {
			
			TrapDoor.SetActive( false );
			
			if ( !triggered ) {
				
				triggered = true;
				
				StartCoroutine( HoopEvent( 2f ) );
				
				if ( stars == null ) {
					
					Animation cannonAnim = transform.parent.GetComponent<Animation>();
										
					if ( cannonAnim != null )
						cannonAnim.enabled = false;
					
					stars = Instantiate( Particles ) as GameObject;
					stars.transform.parent = this.transform;
					// The stars sit at the box collider's centre, moved 100 units along negative
					// z.
					stars.transform.localPosition = this.GetComponent<BoxCollider>().center + new Vector3( 0, 0, -100 );
					
				}
				
				if ( sfxSwish != null )
					sfxSwish.Play();
				
			}
		}
		
	}
	
	public void OnTriggerExit( Collider other ) {
		
		if ( other.tag == "Ball" && ballThroughHoop != null ) {
			
		}
		
	}
	
	IEnumerator HoopEvent( float waitTime ) {
		
		Debug.Log( "GOT HOOP EVENT" );
		// stopBonusTimer is called without a null check, so it must be set whenever
		// ballThroughHoop is.
		stopBonusTimer();
		yield return new WaitForSeconds( waitTime );
		UIPanelManager.instance.BringIn( "GameResultsScreen" );
		ballThroughHoop();
		
	}
	
	private void OnDestroy() {
	}
	
}
