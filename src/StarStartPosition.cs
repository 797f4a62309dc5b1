/*
 * Marks its position in the editor with the star.png gizmo icon.
 */
using UnityEngine;

public class StarStartPosition : MonoBehaviour {
	
	void OnDrawGizmos() {
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon( transform.position, "star.png" );
		
	}
	
}
