using UnityEngine;

/// <summary>
/// Game camera: follows the tracked transform, lets a one-finger drag pan while canPan is set, and
/// keeps its position inside the level's extents.
/// </summary>
public class CameraTrackAndPan : MonoBehaviour {
	
	public bool canPan = false;
	
	Transform target;
	
	float left = float.MinValue;
	float top = float.MaxValue;
	float right = float.MaxValue;
	float bottom = float.MinValue;
	
	Vector2 lastTouch;
	
	TouchManager tm;
	
	void Start () {
		tm = TouchManager.GetInstance();
	}
	
	/// <summary>
	/// Null stops the tracking.
	/// </summary>
	public void Track( Transform t ) {
		target = t;
	}
	
	public void SetExtents( float l, float t, float r, float b ) {
		left = l;
		top = t;
		right = r;
		bottom = b;
	}
	
	void LateUpdate () {
		
		Vector3 pos = transform.position;
		
		// A drag pans the view and leaves the tracked object behind until the next Track.
		if ( canPan && tm.touchCount == 1 ) {
			TouchManager.Touch touch = tm.GetTouch( 0 );
			if ( touch.phase == TouchPhase.Moved ) {
				target = null;
				pos.x -= touch.position.x - lastTouch.x;
				pos.y -= touch.position.y - lastTouch.y;
			}
			lastTouch = touch.position;
		}
		
		if ( target != null ) {
			pos.x = target.position.x;
			pos.y = target.position.y;
		}
		
		pos.x = Mathf.Clamp( pos.x, left, right );
		pos.y = Mathf.Clamp( pos.y, bottom, top );
		transform.position = pos;
	}
	
}
