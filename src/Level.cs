/*
 * Holds one level's tuning, score and star state. On Awake it swaps each child star marker for a
 * spawned "Star" resource it listens to, and records the parallax layers' starting positions.
 * Every LateUpdate it slides those layers horizontally against the game camera. Progress is kept
 * in PlayerPrefs under keys built from the level index: an unlocked flag, a high score and a star
 * rating. SaveData writes these, then walks the mission menu's level order to report Game Center
 * achievements.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Level defines the fundatmental behavior of a mode, which can be extended by specific levels
public class Level : MonoBehaviour {
	
	public UnityEngine.AudioSource sfxStarCollected;
	public UnityEngine.AudioSource sfxAllStarsCollected;

	// Behavoiral variables
	public int minShotStrength = 100;
	public int maxShotStrength = 600;
	public bool isInDarkness = false;
	public bool hasReversedPlayer = false;
	
	public int Timeout = 10;  // InGame Timeout = 10, Fan on = 20, Cannon on = 20
	public int totalTries = 2;
	
	public List<Star> collectableStars = new List<Star>();
	
	public int bonusTotal = 10000; // if finish with 100s =(100-1) * 1%
	public int bonusDecPerTick = 10;
	public float TickSecs = 0.1f;
	
	// Score in blocks
	public int scoreFor1Star = 15000;
	public int scoreFor2Star = 30000;
	public int scoreFor3Star = 45000;
	
	public int triesRemaining = 2;
	
	public int highScore = 0;
	public int score = 0;
	
	public int starsCollected = 0;

	public int levelIndex = 0;  // variable storing what the number is current level
	
	[Serializable]
    public class ParallaxLayer
    {
        public GameObject Layer;
        public float Scale;
    }
	
	// Layer and CameraBoundry as child objects
	public ParallaxLayer[] ParallaxLayers;
	
	public Transform leftCameraBoundry;
	public Transform rightCameraBoundry;
	public Transform topCameraBoundry;
	public Transform bottomCameraBoundry;
	
	public Transform hoopParent;
	public Transform ballStartPosition;
	public Hoop hoop;

	public Vector3[] layerStartPos;
	private Camera GameCam;
	
	/// <summary>
	/// Needs an object tagged "GameCamera" and one named "Level Handler" in the scene. Start
	/// positions are captured before the first UpdateParallax, so layers are always placed from
	/// where they were authored.
	/// </summary>
	void Awake(){
		triesRemaining = totalTries;
		
		StarStartPosition[] allStarStartPos = GetComponentsInChildren<StarStartPosition>();
		Debug.Log ("Star Positions: " + allStarStartPos.Length);
		
		foreach (StarStartPosition pos in allStarStartPos){
			// Each marker is replaced by a Star at the same position and rotation, parented to
			// this level so it moves with it. The marker is then destroyed.
			GameObject thisStar = (GameObject)Instantiate(Resources.Load("Star"), pos.transform.position, pos.transform.rotation);
			Star script = thisStar.GetComponent<Star>();
			script.starCollected += StarCollected;
			script.transform.parent = this.transform;
			collectableStars.Add(script);
			Destroy(pos.gameObject);
		} 
		
		GameCam = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Camera>();
		layerStartPos = new Vector3[ParallaxLayers.Length];
		for (int i = 0; i < layerStartPos.Length; i++)
		{
			layerStartPos[i] = ParallaxLayers[i].Layer.transform.position;
		}
	
		UpdateParallax();
		
		missionSelectScript = GameObject.Find("Level Handler").GetComponent<LevelHandler>().missionSelectScript;
	}
	
	void OnDisable(){
		 
		// Only the Star components are destroyed. The list keeps its entries.
		foreach (Star thisStar in collectableStars){
			Destroy(thisStar);
		}
	}

	void LateUpdate() {
		UpdateParallax();
	}
	
	void UpdateParallax(){
		for (int i = 0; i < layerStartPos.Length; ++i){
            Vector3 newLayerPos = ParallaxLayers[i].Layer.transform.position;
            // Only x changes. With start x 10, camera x 4 and Scale 2, x becomes (10 - 4) * 0.5 *
            // 2 = 6; y and z keep their current values.
            newLayerPos.x = (layerStartPos[i].x - GameCam.transform.position.x) * 0.5f * ParallaxLayers[i].Scale;
            ParallaxLayers[i].Layer.transform.position = newLayerPos;
        }	
	}
	
	void StarCollected(){
		Debug.Log("Level.cs: Star Collected");
		starsCollected ++;
		
		// With three spawned stars, the first two play the single-star sound and the third plays
		// the all-stars sound.
		if (starsCollected == collectableStars.Count){
			sfxAllStarsCollected.Play();	
		}
		else {
			sfxStarCollected.Play();
		}
	}
	
	public void LoadData(){
		// LevelKey = "level" + levelIndex + "_highscore"
		highScore = PlayerPrefs.GetInt ("level" + levelIndex + "_highscore");
	}
	
	public void Unlock(){
		// LevelKey = level_unlocked
		string levelKey = "level" + levelIndex + "_unlocked";
		
		Debug.Log ("Unlocking Level:" + levelKey);
		PlayerPrefs.SetInt (levelKey,1);
		PlayerPrefs.Save ();
	}
	
	public void Unlock(int levelnum){
		// LevelKey = level_unlocked
		string levelKey = "level" + levelnum + "_unlocked";
		
		Debug.Log ("Unlocking Level:" + levelKey);
		PlayerPrefs.SetInt (levelKey,1);
		PlayerPrefs.Save ();
	}
	
	public void Lock(){
		// Writes 0 rather than deleting the key, so CheckAchievements' HasKey test still counts
		// this level as reached.
		PlayerPrefs.SetInt("level"+levelIndex+"_unlocked", 0);
		PlayerPrefs.Save();
	}
	
	public void SaveData(){
		// The star rating is stored from the best score so far. The leveling system gets this
		// run's score.
		if (score > highScore){
			highScore = score; // if score > highscore, save score to highscore
		}
		
		// setting highest score
		PlayerPrefs.SetInt("level"+levelIndex+"_highscore", highScore); 
		PlayerPrefs.SetInt("level"+levelIndex+"_star", StarRating(highScore));
		PlayerPrefs.Save();
		
		LevelingSystem.Instance.ComputePlayersLevel(score);
		
		// Check achievements here
		CheckAchievements();
		
	}
	
	void CheckAchievements(){
		
		int nofBronze = 0;
		int nofSilver = 0;
		int nofGold = 0;
		int levelreached = 0;
		
		// levelOrder holds one-based numbers, so 1 is subtracted to form the key index. The walk
		// stops at the first level without an unlocked key. levelreached then counts the
		// consecutive reached levels, or equals LevelsToShow if none was missing.
		for (levelreached = 0; levelreached < missionSelectScript.LevelsToShow; levelreached++){
			
			int lvlIndex = missionSelectScript.levelOrder[levelreached] - 1;

			if (!PlayerPrefs.HasKey("level" + lvlIndex + "_unlocked")){
				break;
			}
			
			string levelstarkey = "level" + lvlIndex + "_star";
			
			if (PlayerPrefs.HasKey(levelstarkey)){
				int nofstar = PlayerPrefs.GetInt(levelstarkey);
				
				// A level with 3 stars counts toward bronze, silver and gold. Stored ratings of 3,
				// 1 and 2 give bronze 3, silver 2 and gold 1.
				if (nofstar>0){
					nofBronze ++;
				}
				if (nofstar>1){
					nofSilver ++;
				}
				if (nofstar>2){
					nofGold ++;
				}
			}
		}
		
		if(levelreached > 0){ // Level Complete
			GameCenterBinding.reportAchievement("LEVELCOMPLETE", 100.0f);
		}
		
		// Each "> n" threshold means at least n + 1 levels, so "> 4" needs five.
		if(levelreached > 4){ // Reached 05
			GameCenterBinding.reportAchievement("REACHED05", 100.0f);
		}
	
		if(levelreached > 9){ // Reached 10
			GameCenterBinding.reportAchievement("REACHED10", 100.0f);
		}
	
		if(levelreached > 19){ // Reached 20
			GameCenterBinding.reportAchievement("REACHED20", 100.0f);
		}
		
		if(levelreached == missionSelectScript.LevelsToShow){ // Completed all
			GameCenterBinding.reportAchievement("COMPLETEDALL", 100.0f);
		}
		
		if (levelreached > 7){
			GameCenterBinding.reportAchievement("CANNONSHOT", 100.0f);
			GameCenterBinding.reportAchievement("FANSHOT", 100.0f);
		}
		
		if (nofBronze > 4){
			GameCenterBinding.reportAchievement("BRONZE05", 100.0f);
		}
		
		if (nofBronze > 9){
			GameCenterBinding.reportAchievement("BRONZE10", 100.0f);
		}
		
		if (nofBronze > 19){
			GameCenterBinding.reportAchievement("BRONZE20", 100.0f);
		}
		
		if (nofBronze == missionSelectScript.LevelsToShow){
			GameCenterBinding.reportAchievement("BRONZEALL", 100.0f);
		}
		
		if (nofSilver > 4){
			GameCenterBinding.reportAchievement("SILVER05", 100.0f);
		}
		
		if (nofSilver > 9){
			GameCenterBinding.reportAchievement("SILVER10", 100.0f);
		}
		
		if (nofSilver > 19){
			GameCenterBinding.reportAchievement("SILVER20", 100.0f);
		}
		
		if (nofSilver == missionSelectScript.LevelsToShow){
			GameCenterBinding.reportAchievement("SILVERALL", 100.0f);
		}
		
		
		if (nofGold > 4){
			GameCenterBinding.reportAchievement("GOLD05", 100.0f);
		}
		
		if (nofGold > 9){
			GameCenterBinding.reportAchievement("GOLD10", 100.0f);
		}
		
		if (nofGold > 19){
			GameCenterBinding.reportAchievement("GOLD20", 100.0f);
		}
		
		if (nofGold == missionSelectScript.LevelsToShow){
			GameCenterBinding.reportAchievement("GOLDALL", 100.0f);
		}
		
	}
	
	public bool Locked(){
		// Both a missing key and a stored 0 count as locked.
		if (PlayerPrefs.GetInt("level" + levelIndex + "_unlocked", 0) == 0){
			return true;
		}
		else{
			return false;	
		}
	}
	
	public int StarRating(int thisScore){
		
		int scorestars = 0;
		
		// highScore is raised from the current score whatever thisScore is passed.
		if (score > highScore){
			highScore = score; // if score > highscore, save score to highscore
		}
		
		// Uses GameConfig thresholds, not the scoreFor fields. The checks run in ascending order,
		// so the highest threshold met wins, and a score below bronze gives 0.
		if (thisScore >= GameConfig.SCORE_BRONZE){
			scorestars = 1;
		}
		
		if (thisScore >= GameConfig.SCORE_SILVER){
			scorestars = 2;
		}
		
		if (thisScore >= GameConfig.SCORE_GOLD){
			scorestars = 3;
		}
		
		Debug.Log ("StarRating - returning " + scorestars);
		return scorestars;
	}
	
	/// <summary>
	/// Set in Awake from the "Level Handler" object. CheckAchievements relies on it.
	/// </summary>
	UIMissionSelect missionSelectScript;
}
