/*
 * Runs the drag-to-shoot cycle. ReadyUp sets Pending, a touch starting near the ball sets Dragged,
 * moving the touch aims and draws the trail, and lifting it applies the force and sets Released.
 * While the state is Released, each frame checks for settling, timeout, BallDeath or Splosh, then
 * resets to None and calls ballSettled. Calmer, Cannon and CannonFire switch EnableBallSettled
 * while they carry the ball.
 */
using UnityEngine;

public class ShotController : MonoBehaviour {
	
	public delegate void ThrownDelegate();
	public delegate void SettledDelegate();
	public delegate void BallAimingDelegate();
	
	[HideInInspector]
	public enum ShotState {
		None,
		Pending,
		Dragged,
		Released
	}
	
	public LevelHandler levelHandlerScript;
	
	[HideInInspector]
	public ShotState shotState = ShotState.None;
	
	[HideInInspector]
	public ShotState pausedShotState = ShotState.None;
	
	[HideInInspector]
	public Camera rayCamera;
	
	[HideInInspector]
	public Basketball ballObject;
	
	[HideInInspector]
	public bool EnableBallSettled = true;						// used to enable or disable when the ball is "settled"
	
	[HideInInspector]
	public Vector3 shotForce;
	
	[HideInInspector]
	public float ballLaunchTimeToDie;
	
	public float throwForce = 1f;
	
	public float fingerYoffset;
	
	public float ballSettleDuration = 0.75f;
	
	public float ballSettleMagnitude = 150f;
	
	public float timeBetweenQuitTouches = 0.5f;
	
	public float pinchRadius = 50f;
	
	public int TrailElements;
	
	public int minTrailDelta = 10;
	
	public float FingerWiggle;
	
	public int LaunchVOProbability;
	
	public GameObject PreviewTracerPrefab;
	
	public GameObject PreviewXPrefab;
	
	public GameObject PreviousTracerPrefab;
	
	public GameObject PreviousXPrefab;
	
	public GameObject PauseBtn;
	
	public GameObject ResumeBtn;
	
	public AudioSource[] LaunchVOs;
	
	public AudioSource SploshSFX;
	
	public ThrownDelegate onBallThrown;
	
	public SettledDelegate ballSettled;
	
	public BallAimingDelegate onBallAiming;
	
	/// <summary>
	/// This is the time accumulated below ballSettleMagnitude, and it resets only on launch or ball
	/// death, so separate slow spells add up.
	/// </summary>
	float ballSettledTime;
	
	/// <summary>
	/// A value of -100 means no finger owns the shot, and it is restored after every launch and
	/// reset.
	/// </summary>
	int shotTouchID = -100;
	
	
	bool ballDeath;
	
	Vector3 shotDirection;
	
	Vector3 shotStartPosition;
	
	bool isPaused;
	
	Vector3 PauseBtnPos;
	
	Vector3 ResumeBtnPos;
	
	float PauseBtnWHalf;
	
	float PauseBtnHHalf;
	
	float ResumeBtnWHalf;
	
	float ResumeBtnHHalf;
	
	GameObject[] previewTrail;
	
	GameObject[] previousTrail;
	
	TouchManager tm;
	
	void Start () {
		
		// cache the singleton
		tm = TouchManager.GetInstance();
		
		// calc the positions and half w/h for the pause button
		UIButton btn = PauseBtn.GetComponent<UIButton>() as UIButton;
		UIButton rbtn = ResumeBtn.GetComponent<UIButton>() as UIButton;
		PauseBtnWHalf = btn.width / 2f;
		PauseBtnHHalf = btn.height / 2f;
		ResumeBtnWHalf = rbtn.width / 2f;
		ResumeBtnHHalf = rbtn.height / 2f;
		
		previewTrail = new GameObject[TrailElements];
		previousTrail = new GameObject[TrailElements];
		
		
		GameObject trailGO = GameObject.Find( "Trails" );
		
		// Needs TrailElements of at least 1 and a Trails object; every slot except the last gets a
		// tracer, and the last gets the X marker.
		for ( int i = 0; i < TrailElements - 1; i++ ) {
			
			previewTrail[i] = Instantiate( PreviewTracerPrefab ) as GameObject;
			previewTrail[i].transform.parent = trailGO.transform;
			
			previousTrail[i] = Instantiate( PreviousTracerPrefab ) as GameObject;
			previousTrail[i].transform.parent = trailGO.transform;
			
		}
		
		previewTrail[TrailElements - 1] = Instantiate( PreviewXPrefab ) as GameObject;
		previewTrail[TrailElements - 1].transform.parent = trailGO.transform;
		
		previousTrail[TrailElements - 1] = Instantiate( PreviousXPrefab ) as GameObject;
		previousTrail[TrailElements - 1].transform.parent = trailGO.transform;
		
		HideTrail( previewTrail );
		HideTrail( previousTrail );
		
	}
	
	void HideTrail( GameObject[] trail ) {
		
		for ( int i = 0; i < TrailElements; i++ ) {
			trail[i].SetActive( false );
		}
		
	}
	
	public void ShowPreviousTrail() {
		
		// The previous trail is shown only after a try has been used, so it stays hidden on a
		// level's first throw.
		bool showX = levelHandlerScript.ActiveLevel.triesRemaining != levelHandlerScript.ActiveLevel.totalTries;
		
		for ( int i = 0; i < TrailElements; i++ ) {
			// Copies wherever the preview trail was last drawn, which is the most recent aim.
			previousTrail[i].transform.position = previewTrail[i].transform.position;
			previousTrail[i].SetActive( showX );
		}
		
	}
	
	public void Pause() {
		
		isPaused = true;
		pausedShotState = shotState;
		// Setting None makes Update skip both shot paths while paused, and the real state is kept
		// in pausedShotState.
		shotState = ShotState.None;
		HideTrail( previousTrail );
		
	}
	
	public void UnPause() {
		
		isPaused = false;
		shotState = pausedShotState;
		
		if ( levelHandlerScript != null && levelHandlerScript.ActiveLevel != null ) {
			if ( levelHandlerScript.ActiveLevel.triesRemaining != levelHandlerScript.ActiveLevel.totalTries ) {
				for ( int i = 0; i < TrailElements; i++ ) {
					previousTrail[i].SetActive( true );
				}
			}
		}
		
	}
	
	public void ReadyUp() {
		
		EnableBallSettled = true;
		shotState = ShotState.Pending;
		ShowPreviousTrail();
		
	}
	
	public void BallDeath() {
		
		ballDeath = true;
		
	}
	
	public void Splosh() {
		
		SploshSFX.Play();
		ballDeath = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( !isPaused && ballObject != null ) {
			
			if ( shotState == ShotState.Released )
				CheckShotProgress();
			else if ( shotState != ShotState.None )
				PerformShot();
			
		}
		
	}
	
	void CheckShotProgress() {
		
		// DEBUG bonus stage 
		if ( levelHandlerScript.lastBonusTick > 0 && tm.touchCount > 0 )
			ballDeath = true;
		
		
		if ( EnableBallSettled ) {
			
			// With the defaults, a ball slower than 150 for more than 0.75 s in total counts as
			// settled.
			if ( ballObject.rigidbody.velocity.magnitude < ballSettleMagnitude ) {
				ballSettledTime += Time.deltaTime;
				if ( ballSettledTime > ballSettleDuration )
					ballDeath = true;
			}
		}
		
		// Both death checks are skipped while EnableBallSettled is false, and Calmer pushes the
		// deadline back when it releases the ball.
		if ( EnableBallSettled && Time.realtimeSinceStartup > ballLaunchTimeToDie )	
			ballDeath = true;
		
		
		if ( ballDeath ) {
			
			shotTouchID = -100;
			shotState = ShotState.None;
			shotDirection = Vector3.one;
			shotForce = Vector3.zero;
			ballSettledTime = 0f;
			ballDeath = false;
			
			if ( ballSettled != null )
				ballSettled();
			else
				Debug.LogError( "ballSettled() is null" );
			
		}
		
	}
	
	public void ShotSuccess() {
		shotTouchID = -100;
		shotState = ShotState.None;
		shotDirection = Vector3.one;
		shotForce = Vector3.zero;
		ballSettledTime = 0f;
		ballDeath = false;
	}
	
	void PerformShot() {
		
		for ( int i = 0; i < tm.touchCount; i++ ) {
			
			TouchManager.Touch touch = tm.GetTouch( i );
			
			switch ( touch.phase ) {
			
			case TouchPhase.Began:
				
				// A new finger starts a shot only from Pending, and only within pinchRadius of the
				// ball on the z = 0 plane.
				if ( touch.fingerId != shotTouchID && shotState == ShotState.Pending ) {
					
					Vector3 pos = rayCamera.ScreenToWorldPoint( new Vector3( touch.position.x, touch.position.y, 0 ) );
					pos.z = 0f;
					Vector3 delta = pos - ballObject.transform.position;
					delta.z = 0f;
					
					if ( delta.magnitude < pinchRadius ) {
						
						shotDirection = delta;
						shotStartPosition = ballObject.transform.position;
						shotState = ShotState.Dragged;
						shotTouchID = touch.fingerId;
						
						if ( onBallAiming != null )
							onBallAiming();
						
					}
				}
				
				break;
				
			case TouchPhase.Moved:
				
				if ( touch.fingerId == shotTouchID && shotState == ShotState.Dragged ) {
					
					Vector3 pos = rayCamera.ScreenToWorldPoint( new Vector3( touch.position.x, touch.position.y, 0 ) );
					pos.y += fingerYoffset;
					pos.z = 0f;
					
					Vector3 origPos = shotStartPosition;
					origPos.z = 0;
					
					Vector3 delta = pos - shotStartPosition;
					// Keeps the aim on one side: a reversed player's positive x becomes -0.1, and
					// a normal player's negative x becomes 0.1.
					if (levelHandlerScript.ActiveLevel.hasReversedPlayer){
						if(delta.x >0)
							delta.x = -.1f;
					}else{
						if(delta.x <0)
							delta.x = .1f;
					}
						
					
					// Moves smaller than FingerWiggle away from the current aim are dropped, which
					// leaves the aim and trail unchanged.
					if ( ( delta - shotDirection).magnitude >= FingerWiggle ) {
						shotDirection = delta;
					} else {
						break;
					}
					
					
					// Strength is clamped by scaling the aim. With minShotStrength 20 and a
					// 10-unit drag, shotDirection doubles; above maxShotStrength it is scaled by
					// maxShotStrength divided by the drag length.
					float magnitudeDelta = Vector3.Distance( pos, origPos );
					if ( magnitudeDelta < levelHandlerScript.ActiveLevel.minShotStrength ) {
						shotDirection *= levelHandlerScript.ActiveLevel.minShotStrength / magnitudeDelta;
					} else if ( magnitudeDelta > levelHandlerScript.ActiveLevel.maxShotStrength ) {
						shotDirection *= levelHandlerScript.ActiveLevel.maxShotStrength / magnitudeDelta;
					}
					
					Debug.Log( "shotDirection: " + shotDirection.ToString() );
					
					shotForce = shotDirection * throwForce;
					
					// Each trail step is one TrailElements-th of the aim; for example, 10 elements
					// and an aim of (50,30,0) give steps of (5,3), each 0.1 lower in z. Stepping
					// stops past maxShotStrength, so the remaining elements stack on the last
					// point.
					Vector3 slope = shotDirection / TrailElements;
					
					Vector3 lastPos = origPos;
					lastPos.z = PreviewTracerPrefab.transform.position.z;
					
					slope.z = -0.1f;
					
					for ( int j = 0; j < TrailElements; j++ ) {
						
						previewTrail[j].transform.position = lastPos;
						previewTrail[j].SetActive( true );
						
						if ( Vector3.Distance( lastPos, origPos ) < levelHandlerScript.ActiveLevel.maxShotStrength )
							lastPos += slope;
						
					}
				}
				
				break;
				
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				
				if ( touch.fingerId == shotTouchID && shotState == ShotState.Dragged ) {
					
					HideTrail( previewTrail );
					HideTrail( previousTrail );
					// The deadline is counted in real time, so time scaling does not stretch it.
					ballLaunchTimeToDie = Time.realtimeSinceStartup + levelHandlerScript.ActiveLevel.Timeout;
					shotState = ShotState.Released;
					
					shotTouchID = -100;
					ballSettledTime = 0f;
					
					ballObject.gameObject.SetActive( true );
					ballObject.Unfreeze();
					ballObject._rigidbody.AddForce( shotForce );
					
					if ( onBallThrown != null )
						onBallThrown();
					
					shotDirection = Vector3.one;
					shotForce = Vector3.zero;
					
					// The int form of Random.Range excludes its upper bound, so a voice line plays
					// only when it returns 0, which is one launch in LaunchVOProbability (for
					// example, 1 in 4).
					if ( Random.Range( 0, LaunchVOProbability ) < 1 )
						LaunchVOs[Random.Range( 0, LaunchVOs.Length )].Play();
					
				}
				
				break;
				
			}
			
		}
		
	}
	
}
