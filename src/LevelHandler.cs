/*
 * Runs one level of a basketball trick-shot game. Load builds the level prefab, hoop, ball and
 * player figure, and points the callbacks of the shot controller, hoop, stars and trigger points
 * back into this class. Play runs from the intro panel to aiming and throwing, then ends in either
 * the hoop callback (score, unlock, save) or the settled callback (spend a try, then reset or
 * fail). A bonus counts down in real time in FixedUpdate while lastBonusTick is nonzero. Look
 * choices read from PlayerPrefs pick the animation prefab paths and the material colours.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelHandler : MonoBehaviour 
{
	public delegate void BallThroughHoopDelegate();
	public delegate void LevelCompletedDelegated(Level lvl);
	public delegate void LevelFailedDelegate(Level lvl);
	public delegate void ShotAttemptFailedDelegate(int livesRemaining);
	public delegate void LoadingNewLevelDelegate();
	public delegate void RestartingLevelDelegate();

	public GameObject	PlayerRenderTarget;
	public GameObject	LevelIntroPanel;
	public GameObject 	GameCompletePanel;
	public GameObject 	mainMenuBackground;
	
	public CameraTrackAndPan cameraTrack;
	public ShotController shotControl;
	
	public Vector3 PlayerAnimOffsetMale;
	public Vector3 PlayerAnimOffsetFemale;
	
	public Vector3 BallLaunchOffsetMale;
	public Vector3 BallLaunchOffsetFemale;
	
	/// <summary>
	/// One in this many settled balls plays a fail voice line; OnBallSettled draws an integer in
	/// [0, N) and plays only on 0.
	/// </summary>
	public int ShotFailVOProbability;
	public int ShotPassVOProbability;
	
	public AudioSource[]		SuccessVOs;
	public AudioSource[]		FailVOs;
	
	/// <summary>
	/// Grey levels indexed by CharSkin and CharHair; each value is used for all three colour
	/// channels.
	/// </summary>
	public float[]				SkinColours;
	public float[]				HairColours;
	
	//Player PrefStuff
	public string 	CharGender;
	public string	CharBallDefault;
	/// <summary>
	/// Zero-based; PlayerPrefs holds this value plus one so that a stored 0 means "not chosen".
	/// </summary>
	public int		CharSkin;
	public int		CharHair;
	
	/// <summary>
	/// The level-flow callbacks below are raised by this class; onLevelCompleted is overwritten in
	/// Start.
	/// </summary>
	public BallThroughHoopDelegate	onBallThroughHoop;
	public LevelCompletedDelegated	onLevelCompleted;
	public LevelFailedDelegate		onLevelFailed;
	public ShotAttemptFailedDelegate onShotAttemptFailed;
	public LoadingNewLevelDelegate	onLoadingNewLevel;
	public RestartingLevelDelegate	onRestartingLevel;
	
	public UIMissionSelect		missionSelectScript;
	public UIInGameInterface	IngameInterfaceScript;
	public UIPauseMenu			pauseMenuScript;

	public PackedSprite		goldDigits;
	
	private Level activeLevel;
	public Level ActiveLevel
	{
		get
		{
			return activeLevel;
		}
	}

	private Basketball activeBall;
	private GameObject currentPlayerAnim;
	private GameObject currentPlayerRT;
	
	/// <summary>
	/// Zero means the bonus timer is stopped; otherwise it holds the realtimeSinceStartup of the
	/// last bonus tick.
	/// </summary>
	[HideInInspector]
	public float lastBonusTick;
	
	List<TriggerPoint> triggerPoints = new List<TriggerPoint>();
	
	private Texture2D LevelIntroTex;
	
	private int currentBonusScore;
	
	TouchManager tm;

	void Start () 
	{
		tm = TouchManager.GetInstance ( );
		getPlayerPrefs();
		
		//hook up callbacks
		shotControl.onBallThrown = new ShotController.ThrownDelegate( OnBallThrown );
		// Plain assignment replaces any handler already on the shot controller.
		shotControl.ballSettled = new ShotController.SettledDelegate( OnBallSettled );
		// Any listener assigned before Start is replaced here.
		onLevelCompleted = new LevelCompletedDelegated( OnLevelCompleted );
		shotControl.onBallAiming	=	new ShotController.BallAimingDelegate( OnBallAimed );
		shotControl.rayCamera = cameraTrack.camera;
	}

	public void getPlayerPrefs()
	{
		string strprefs;
		
		strprefs= PlayerPrefs.GetString("ChosenBall");
		// A missing key reads back as an empty string, so the default ball is written once and
		// later reads use it.
		if (strprefs == null || strprefs == string.Empty)
			PlayerPrefs.SetString("ChosenBall",CharBallDefault);

		strprefs = PlayerPrefs.GetString("ChosenGender");
			if (strprefs != null && strprefs != string.Empty)
				CharGender   = strprefs;

		int iprefs = PlayerPrefs.GetInt("ChosenSkin");
		// Skin and hair are stored one higher than the index, so 0 (the value for a missing key)
		// keeps the inspector default; a stored 3 gives CharSkin 2.
		if (iprefs >0)
			CharSkin = iprefs-1;

			iprefs = PlayerPrefs.GetInt("ChosenHair");
		if (iprefs>0)
			CharHair = iprefs-1;
	}

	public void savePlayerPrefDetails()
	{
		PlayerPrefs.SetString("ChosenGender",this.CharGender);
		// The +1 pairs with the -1 in getPlayerPrefs.
		PlayerPrefs.SetInt("ChosenSkin",this.CharSkin+1);
		PlayerPrefs.SetInt("ChosenHair",this.CharHair+1);
		PlayerPrefs.Save();
	}
	
	void OnBallThrown()
	{
		cameraTrack.canPan = false;
		cameraTrack.Track( activeBall.transform );
		activeLevel.hoop.Reset();
		
		// Replacing the figure with the Shot animation also hides its held ball (see
		// setPlayerAnim), because the real ball is now in flight.
		setPlayerAnim("Shot");
	}
	
	void OnBallAimed()
	{
		AdMobAndroid.hideBanner ( true );
		cameraTrack.canPan = false;
		
		setPlayerAnim("Aim");
	}

	public void OnLevelIntroTap()
	{
		Debug.Log ("Dismissing level intro");
		LevelIntroPanel.active = false;

		// Clearing both the button texture and the field drops the references to the intro image,
		// so UnloadUnusedAssets can release it.
		LevelIntroPanel.GetComponent<UIButton> ().SetTexture (null);
		LevelIntroTex = null;
		Resources.UnloadUnusedAssets ( );
		// A nonzero tick time starts the bonus countdown in FixedUpdate from this moment.
		lastBonusTick = Time.realtimeSinceStartup;
		
		cameraTrack.canPan = true;
		shotControl.gameObject.active = true;
	}
	
	public void Load( int levelIndex)
	{
		Debug.Log ("Loading -> " + levelIndex);
		if (activeLevel != null)
		{
			Destroy ( activeLevel.gameObject );
		} // if
		// Stops the bonus countdown until the intro is dismissed.
		lastBonusTick = 0;
		
		//create instance of the level prefab
		activeLevel = ((GameObject)Instantiate ( Resources.Load("levels/level"+levelIndex), Vector3.zero, Quaternion.identity ) ).GetComponent<Level>();
		activeLevel.LoadData ( );
		
		if (onLoadingNewLevel != null )
		{
			onLoadingNewLevel ( );
		}
		
		// setup star collectables
		Debug.Log ("Collectable Stars: "+ activeLevel.collectableStars.Count);
		foreach( Star s in activeLevel.collectableStars ) 
		{
			// Each new level instance has its own stars, so the += does not stack across loads.
			s.starCollected += new Star.StarCollectedDelegate(OnStarCollected);
		}
		
		// setup trigger points
		triggerPoints.Clear();
		TriggerPoint[] tpoints = activeLevel.GetComponentsInChildren<TriggerPoint>();
		if (tpoints.Length > 0)
		{
			triggerPoints.InsertRange(0, tpoints );
			
			foreach(TriggerPoint tp in triggerPoints)
			{
				tp.onPointTriggered = new TriggerPoint.PointTriggered(OnTriggerPointTriggered);
			}
		}
		
		Transform hp = activeLevel.transform.FindChild ( "HoopPosition" );
		
		if (hp == null)
		{
			Debug.LogError ("HoopPosition component was not found in level:"+ActiveLevel.name);
		}
		
		// A nonzero Y rotation on HoopPosition selects the mirrored hoop prefab.
		activeLevel.hoop = ((GameObject)Instantiate (Resources.Load ( hp.transform.eulerAngles.y != 0 ? "Hoop Reverse" : "Hoop" ) ) ).GetComponent<Hoop>();
		
		activeLevel.hoop.transform.parent = hp;
		// Zeroing the local pose puts the hoop exactly on HoopPosition before it is reparented
		// below.
		activeLevel.hoop.transform.localPosition = Vector3.zero; 
		activeLevel.hoop.transform.localEulerAngles = Vector3.zero;
		
		if (activeLevel.hoopParent != null )
		{
			// Unity keeps the world pose when the parent changes, so the hoop stays where
			// HoopPosition put it.
			activeLevel.hoop.transform.parent = activeLevel.hoopParent;
		} // if
		
		activeLevel.hoop.ballThroughHoop = new Hoop.BallThroughHoop( OnBallThroughHoop );
		activeLevel.hoop.stopBonusTimer = new Hoop.StopBonusTimer (OnStopBonusTimer);
		
		//setup camera
		if (cameraTrack != null)
		{
			// Extents are given as left x, top y, right x and bottom y, each read from its
			// boundary object.
			cameraTrack.SetExtents( activeLevel.leftCameraBoundry.transform.position.x, 
									activeLevel.topCameraBoundry.transform.position.y, 
									activeLevel.rightCameraBoundry.transform.position.x, 
									activeLevel.bottomCameraBoundry.transform.position.y
								  );
		}

		LevelIntroTex = Resources.Load ("Level Intro Tex/preview_"+(levelIndex + 1)) as Texture2D;
		LevelIntroPanel.GetComponent<UIButton> ().SetTexture (LevelIntroTex);
		
		LevelIntroPanel.active = true;
		// Shooting stays off until OnLevelIntroTap dismisses the intro panel.
		shotControl.gameObject.active = false;
		
		ResetBall( );
		
		//position camera
		cameraTrack.canPan = false;
		
		setPlayerAnim("Idle");
		//update scores
	 	currentBonusScore = activeLevel.bonusTotal;
		IngameInterfaceScript.UpdateBonus(currentBonusScore);

		IngameInterfaceScript.score.Text = activeLevel.score.ToString();
	}
	
	/// <summary>
	/// Swaps the player figure for the named animation prefab. For example, gender "Male" and "Aim"
	/// load "3DPlayers/Male/Male-Aim". The figure is then recoloured, its held ball is hidden or
	/// re-skinned, and it is positioned when a level is active.
	/// </summary>
	void setPlayerAnim( string strAnim)
	{
		
		if (currentPlayerAnim != null )
		{
			// Only one figure exists at a time; the previous animation object is destroyed before
			// the new one is made.
			Destroy ( currentPlayerAnim );
			currentPlayerAnim = null;
		}

		currentPlayerAnim = ((GameObject)Instantiate ( Resources.Load ( "3DPlayers/"+ CharGender+ "/" + CharGender+"-"+strAnim )));

		updatePlayerColours ( currentPlayerAnim );

		Transform ball = currentPlayerAnim.transform.Find("ball/ballmesh");

		if (ball != null)
		{
			if ( strAnim == "Shot" )
			{
				ball.gameObject.active = false;
			}
			else
			{
				ball.gameObject.renderer.material = Resources.Load ( "3D Ball Mats/" + PlayerPrefs.GetString("ChosenBall") ) as Material;
			}
		} // if

		
		// Without an active level the figure keeps the prefab's own position and scale.
		if (activeLevel != null )
		{
			currentPlayerAnim.transform.position = activeLevel.ballStartPosition.position;
			currentPlayerAnim.transform.localScale = new Vector3(1.25f,1.25f,1.25f);

			Vector3 offset = CharGender == "Male" ? PlayerAnimOffsetMale : PlayerAnimOffsetFemale;
			// The figure always sits 175 units lower than the configured gender offset.
			offset.y -= 175;
			
			if (activeLevel.hasReversedPlayer)
			{
				// For reversed levels the X offset is mirrored and the Y rotation negated, so the
				// figure faces the other way.
				currentPlayerAnim.transform.position += new Vector3(-offset.x, offset.y, offset.z);
				currentPlayerAnim.transform.eulerAngles = new Vector3(0, -currentPlayerAnim.transform.eulerAngles.y, 0);
			}
			else
			{
				currentPlayerAnim.transform.position += offset;
			}
		}
	}

	public void updatePlayerColours(GameObject playerAnim)
	{
		// Covers every renderer in the figure's hierarchy. Material names containing "hair" are
		// checked before "skin", so a name with both gets the hair colour.
		Renderer[] rendChildren = playerAnim.GetComponentsInChildren<Renderer> ( );

		foreach (Renderer rChild in rendChildren )
		{

			foreach (Material matChild in rChild.materials )
			{
				if	(matChild.name.Contains("hair"))
				{
					matChild.SetColor ("_Color", new Color ( HairColours[CharHair], HairColours[CharHair], HairColours[CharHair] ) );
				}
				else if (matChild.name.Contains("skin"))
				{
					matChild.SetColor ("_Color", new Color ( SkinColours[CharSkin], SkinColours[CharSkin], SkinColours[CharSkin] ) );
				}
			} // foreach
		} // foreach
	} // updatedPlayerColours : func
	
	public void Unload()
	{
		// Unload tears down in this order: render target, camera tracking, ball, level, figure,
		// then releases unused assets.
		if (currentPlayerRT != null)
		{
			Destroy ( currentPlayerRT );
			currentPlayerRT = null;
		}
		
		// stop tracking camera
		cameraTrack.Track ( null );
		
		// remove ball
		if (activeBall != null &&  activeBall.gameObject != null)
		{
			Destroy ( activeBall.gameObject );
			activeBall = null;
		}
		
		// remove level
		if (activeLevel)
		{
			Destroy ( activeLevel.gameObject );
			activeLevel = null;
		}
		
		// remove player
		if (currentPlayerAnim)
		{
			Destroy ( currentPlayerAnim );
			currentPlayerAnim = null;
		} // if
	
		Resources.UnloadUnusedAssets ( );
	}
	
	/// <summary>
	/// Returns whether pausing took place; callers use the result to decide whether to show the
	/// pause menu.
	/// </summary>
	public bool Pause()
	{
		//only Pause when you are in gameplay performing a shot
		if (LevelIntroPanel.active	||  activeLevel==null ) 
			return false;
		  else 
		  {
			//only pause the game if the ball can be aimed and has been thrown ie after trap door is open
			Hoop h = activeLevel.gameObject.GetComponentInChildren<Hoop>();
			  // Refuses to pause while the hoop's trap door object is inactive.
			  if (!h.TrapDoor.active) // if trap door not open dont pause the game, the ball isn't being aimed
				return false;
		  }

		Time.timeScale = 0;
		// The bonus uses real time, which a zero timeScale does not stop, so the countdown is
		// halted here; Unpause restarts it from the current time, so paused time is not charged.
		lastBonusTick = 0;
		pauseMenuScript.SetChallenge ( missionSelectScript.levelIndex );
		shotControl.Pause ();
		cameraTrack.canPan = false;
		
		return true;
	}
	
	public void Unpause()
	{
		Time.timeScale = 1;
		shotControl.UnPause();
		cameraTrack.canPan = true;
		
		lastBonusTick = Time.realtimeSinceStartup;
	}
	
	void FixedUpdate()
	{
		if (activeLevel == null )
		{
			return;
		}
		
		// Unity does not call FixedUpdate while timeScale is 0, so this back-button check only
		// runs while the game is unpaused.
		if (tm && tm.AndroidBackBtnPressed())
		{
		 	if (Pause())	
				UIPanelManager.instance.BringIn("PauseMenu");
		} // if
			
		// check if we need to tick the bonus
		if (lastBonusTick > 0 && Time.realtimeSinceStartup > lastBonusTick + activeLevel.TickSecs)
		{
			lastBonusTick = Time.realtimeSinceStartup;
			
			//dont let the bonus go below 0
			if (currentBonusScore > activeLevel.bonusDecPerTick)
			{
				currentBonusScore -= activeLevel.bonusDecPerTick;
			}
			else
			{
				currentBonusScore = 0;
			}
			IngameInterfaceScript.UpdateBonus(currentBonusScore);
		}
	}
	
	void OnBallSettled()
	{
		// Random.Range on ints excludes the upper bound, so a probability of 4 gives a 1-in-4
		// chance.
		if (UnityEngine.Random.Range (0, ShotFailVOProbability) < 1 )
		{
			FailVOs [Random.Range ( 0, FailVOs.Length )].Play ( );
		}

		// The Lose animation plays even when no level is active.
		setPlayerAnim("Lose");
		
		if (activeLevel == null)
		{
			return;
		}
		
		// The try is spent before the check, so the last try leaves triesRemaining at 0 and ends
		// the level.
		int triesLeft = --activeLevel.triesRemaining;

Debug.Log ("Ball Settled, tries remaining is: "+ activeLevel.triesRemaining);
		// out of ball has failed to score level
		if (activeLevel.triesRemaining < 1)
		{
			// remove the ball
			Destroy(  activeBall.gameObject );
			activeBall = null;
			
			if (onShotAttemptFailed != null)
			{
				// On failure listeners get 0 tries, then the results screen is shown, then
				// onLevelFailed fires.
				onShotAttemptFailed(activeLevel.triesRemaining);
			}
			
			// give ouput
			UIPanelManager.instance.BringIn("GameResultsScreen");
			
			if (onLevelFailed != null)
			{
Debug.Log ("Calling onLevelFailed( )");
				onLevelFailed(activeLevel);
			} else {
				Debug.LogError ("onLevelFailed is null");
			} // if-else
		}
		else // more balls
		{
			
			if ( onShotAttemptFailed != null )
			{
				onShotAttemptFailed( activeLevel.triesRemaining );
			} else {
				Debug.LogError ("onShotAttemptFailed is null");
			} // if-else
			
			// A fresh ball is placed for the next try.
			ResetBall ( );
		} // if-else
	}
	
	void OnStopBonusTimer()
	{
		// Raised by the hoop; it freezes the bonus at its current value.
		lastBonusTick = 0;
	}
	
	void OnBallThroughHoop()
	{
		Debug.Log ("LevelHandler: OnBallThroughHoop");
		shotControl.ShotSuccess(  );
		
		// The camera moves back to the start position, and the ball is made kinematic below so
		// physics stops moving it.
		cameraTrack.Track ( activeLevel.ballStartPosition  );

		if (UnityEngine.Random.Range (0, ShotPassVOProbability) < 1 )
		{
			SuccessVOs [Random.Range ( 0, SuccessVOs.Length )].Play ( );
		}

		setPlayerAnim("Win");
		
		activeBall.rigidbody.isKinematic = true;

		// Score gains the hoop value plus a per-try amount; with 2 tries left that is
		// SCORE_THROUGH_HOOP + 2 * SCORE_REMAINING_SHOT.
		activeLevel.score += GameConfig.SCORE_THROUGH_HOOP;
		activeLevel.score += GameConfig.SCORE_REMAINING_SHOT * activeLevel.triesRemaining;
		
		// The displayed score is set before the bonus is added, so the shown text excludes
		// currentBonusScore.
		IngameInterfaceScript.score.Text = activeLevel.score.ToString();
		
		activeLevel.score += currentBonusScore;
		Debug.Log ("Calling onLevelCompleted");
		// Unlocks and saves once, before the listener shows the saved result.
		OnLevelCompleted ( activeLevel );
		onLevelCompleted(activeLevel);
	}
	
	void OnTriggerPointTriggered(TriggerPoint tp)
	{
		Debug.Log ("Trigger Point!");
	}
	
	void OnStarCollected()
	{
		Debug.Log ("Star Collected!");
		
		activeLevel.score += GameConfig.SCORE_BONUS_OBJECT;
		IngameInterfaceScript.score.Text = activeLevel.score.ToString();
	}
	
	
	void OnLevelCompleted ( Level lvl )
	{
		Debug.Log ("LevelHandler: OnLevelCompleted");
		// Unlocks the level the mission select reports as next, then persists the level's data.
		lvl.Unlock (missionSelectScript.GetNextLevel());
		lvl.SaveData();
	}
	
	void ResetBall()
	{
		// clean up the old ball
		if (activeBall != null )
		{
			// Instantiate below places the new ball at the start position plus the gender's launch
			// offset, then parents it to that start transform.
			Destroy ( activeBall.gameObject );
		}
		
		GameObject go = ( Instantiate (Resources.Load ("3D Balls/"+PlayerPrefs.GetString("ChosenBall")), 
										activeLevel.ballStartPosition.position +( CharGender == "Male" ? BallLaunchOffsetMale : BallLaunchOffsetFemale ), Quaternion.identity ) as GameObject );

		activeBall = go.GetComponent < Basketball > ( );

		// The shot controller must point at the new ball, or it would keep aiming the destroyed
		// one.
		shotControl.ballObject = activeBall;
		
		activeBall.transform.parent = activeLevel.ballStartPosition.transform;
		
		activeBall.onCollided = new Basketball.Collided(BallCollided);
		
		// begin tracking
		cameraTrack.Track( activeBall.transform );
		
		if (activeLevel.isInDarkness)
		{
			activeBall.EnableDarkness();
		}
		
		//hide renderer for ball so it doesnt show in preview anim
		activeBall.renderer.active = false;
		
		//start camera limited tracking after
		cameraTrack.canPan = true;
		shotControl.ReadyUp();

		AdMobAndroid.hideBanner ( false );
		AdMobAndroid.refreshAd ( );
	}
	
	public void Restart()
	{
		Debug.Log ("Restarting Level");
		// The index is read before Load destroys the current level.
		Load ( activeLevel.levelIndex );
		//make sure game is interactive again

		UIPanelManager.instance.BringIn("InGameInterface");

		if (onRestartingLevel != null)
		{
			onRestartingLevel ( );
		} // if
	}
	
	public void onUpgradeTap()
	{

		
		// Opens the store page, then returns to the main menu.
		Application.OpenURL(
	                  "http://itunes.apple.com/us/app/trick-shots/idYOUR_APP_STORE_ID?ls=1&mt=8");
		onGameCompleteTap();
		
	}
	
	public void onShareTap()
	{
		
		int levelsPassed = 0;
		// Counts the shown levels whose unlocked flag is 1. Entries in levelOrder are one-based:
		// an entry of 5 reads "level4_unlocked".
		for (int i = 0; i < missionSelectScript.LevelsToShow; i++)
		{
			
			if (PlayerPrefs.GetInt("level"+(missionSelectScript.levelOrder[i]-1)+"_unlocked",0) == 1)
			{
				levelsPassed++;
				
			}
		}
		
		// Builds a Facebook feed-dialog link with the level count, the current points and a
		// picture name made from the stored one-based gender, skin and hair values.
		Application.OpenURL(
	                  "https://m.facebook.com/" +
	                  "dialog/feed?app_id=YOUR_FACEBOOK_APP_ID" +
	                  "&link=" + "http://apps.facebook.com/trickshots" +
	                  "&picture=" + "http://www.share-media.example/gettrickshots/share_banner_" + PlayerPrefs.GetString("ChosenGender") + "_" + PlayerPrefs.GetInt("ChosenSkin") + "_" + PlayerPrefs.GetInt("ChosenHair") +".jpg"  +
	                  "&name=" + "Can%20you%20top%20my%20score%20in%20The%20Skyline%20Dunkers%20Trick%20Shots%3F" +
	                  "&description=" +"I%20just%20completed%20all%20challenges%20in%20The%20Skyline%20Dunkers%20Trick%20Shots%20and%20have%20reached%20level%20"+(levelsPassed)
					   +"%20with%20a%20score%20of%20"+ LevelingSystem.Instance.currentPoints +".%20"+
	                   "Think%20you%20can%20do%20better?%20Let's%20see%20what%20you've%20got!"
	                     + "&redirect_uri=" + "http://apps.facebook.com/trickshots");
		onGameCompleteTap();
	}

	public void onGameCompleteTap()
	{
		Unload();
		///show MainMenu again
		Unpause();
		UIPanelManager.instance.BringIn("MainMenuScreen");
		mainMenuBackground.active = true;
	}
	
	public void NextLevel()
	{
		// At the last shown level (index LevelsToShow - 1) the game-complete screen is shown
		// instead of loading another level.
		if (missionSelectScript.levelIndex == missionSelectScript.LevelsToShow - 1)
		{
			int levelsPassed = 0;
			for (int i = 0; i < missionSelectScript.LevelsToShow; i++)
			{
				
				// Counts the shown levels whose star pref equals 3; the count picks the frame of
				// the digits animation.
				if (PlayerPrefs.GetInt("level"+(missionSelectScript.levelOrder[i]-1)+"_star",0) == 3)
				{
					levelsPassed++;
				
				}
			}
			
		UIPanelManager.instance.BringIn("Game Complete");
		goldDigits.PlayAnim("Digits", levelsPassed);	
		
		shotControl.gameObject.active = false;
		cameraTrack.canPan = false;

		}
		else
		{
			missionSelectScript.levelIndex++;
			Debug.Log ("Mission Select Level Index now "+missionSelectScript.levelIndex);
			Debug.Log ("Loading Next Level"+missionSelectScript.levelOrder[missionSelectScript.levelIndex]);
			// levelOrder entries are one-based, so an entry of 4 loads prefab level3.
			Load ( missionSelectScript.levelOrder[missionSelectScript.levelIndex]-1 );
			
			//make sure game is interactive again
			UIPanelManager.instance.BringIn("InGameInterface");
			
			if (onLoadingNewLevel != null)
			{
				onLoadingNewLevel ( );
			} // if
		}
	}
	
	void ResetTriggerPoints()
	{
		foreach(TriggerPoint tp in triggerPoints)
		{
			tp.TriggerReset();
		}
	}
	
	void BallCollided(Collision other)
	{
	}
}
