/*
 * Carries the loaded ball along the spots path in 2.5 s with iTween and keeps its first child at
 * its origin on each update. At the end it frees the ball's physics with zero speed and turns the
 * settle checks back on.
 */
using UnityEngine;

public class CannonFire : MonoBehaviour {
	
	public Transform[] spots;
	
	public void FireTheBall() {
		
		iTween.MoveTo( this.gameObject, iTween.Hash(
			"path", this.spots,
			"time", 2.5f,
			"oncomplete", "OnComplete",
			"onupdate", "OnUpdate",
			"easetype", iTween.EaseType.linear
		) );
		
	}
	
	private void OnUpdate() {
		this.transform.GetChild( 0 ).localPosition = Vector3.zero;
	}
	
	private void OnComplete() {
		GameObject.Find( "ShotController" ).GetComponent<ShotController>().EnableBallSettled = true;
		this.gameObject.GetComponentInChildren<Rigidbody>().isKinematic = false;
		this.gameObject.GetComponentInChildren<Rigidbody>().velocity = Vector3.zero;
		this.gameObject.GetComponentInChildren<Rigidbody>().angularVelocity = Vector3.zero;
	}
	
}
