using UnityEngine;

/// <summary>
/// The game's input layer: touches, and Android's back button (the Escape key). One press of back
/// is taken by the first screen that asks for it, so it acts once.
/// </summary>
public class TouchManager : MonoBehaviour {
	
	public class Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}
	
	private static TouchManager instance;
	
	int backTakenFrame = -1;
	
	/// <summary>
	/// Lazy singleton: uses the scene's TouchManager, or creates one if there is none.
	/// </summary>
	public static TouchManager GetInstance() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(TouchManager)) as TouchManager;
			if (instance == null) {
				instance = new GameObject("TouchManager").AddComponent<TouchManager>();
			}
		}
		return instance;
	}
	
	public int touchCount {
		get {
			return Input.touchCount;
		}
	}
	
	public Touch GetTouch( int index ) {
		UnityEngine.Touch t = Input.GetTouch( index );
		Touch touch = new Touch();
		touch.fingerId = t.fingerId;
		touch.position = t.position;
		touch.phase = t.phase;
		return touch;
	}
	
	public bool AndroidBackBtnPressed() {
		if ( Input.GetKeyDown( KeyCode.Escape ) && backTakenFrame != Time.frameCount ) {
			backTakenFrame = Time.frameCount;
			return true;
		}
		return false;
	}
	
}
