/*
 * Keeps the player's total levelling points in PlayerPrefs and derives a level from a table of
 * cumulative thresholds. Each ComputePlayersLevel call adds a score to the stored total, saves it,
 * and sets currentLevel and pointsToNextLevel. Start runs it with 0, so the values load without
 * adding points, and Instance finds or creates the single component.
 */
using UnityEngine;

public class LevelingSystem : MonoBehaviour {
	
	static LevelingSystem instance;
	
	public int currentLevel = 0;
	public int pointsToNextLevel = 0;
	public int currentPoints = 0;
	
	/// <summary>
	/// The thresholds rise in order, and the level is the index of the first entry above the total,
	/// so any total of 0 or more reaches at least level 1.
	/// </summary>
	int[] pointsRequiredToLevel = { 0, 30000, 70000, 120000, 185000, 270000, 375000, 
			510000, 675000, 875000, 1125000, 1425000, 1825000, 2325000,
			2925000, 3725000, 4725000, 5925000, 7325000, 8925000, 10725000,
			12725000, 14925000, 17325000, 19925000, 22725000, 25725000, 28925000,
			32325000, 35925000, 39725000, 43725000, 47925000, 52325000, 56925000,
			61725000, 66725000, 71925000, 77325000, 82925000, 88725000, 94725000,
			100925000, 107325000, 113925000, 120725000, 127725000, 134925000,
			142325000, 149925000, 157725000, 165725000, 173925000, 182325000,
			190925000, 199725000, 208725000, 217925000, 227325000, 236925000,
			246725000, 256725000, 266925000, 277325000, 287925000, 298725000,
			309725000, 320925000, 332325000, 343925000, 355725000, 367725000,
			379925000, 392325000, 404925000, 417725000, 430725000, 443925000,
			457325000, 470925000, 484725000, 498725000, 512925000, 527325000, 
			541925000, 556725000, 571725000, 586925000, 602325000, 617925000,
			633725000, 649725000, 665925000, 682325000, 698925000, 715725000,
			732725000, 749925000, 767325000, 784925000 };
	
	
	public static LevelingSystem Instance {
		get {
			if (instance == null) {
	            instance = FindObjectOfType(typeof(LevelingSystem)) as LevelingSystem;
				if (instance == null) {
	                instance = new GameObject("LevelingSystem").AddComponent<LevelingSystem>();
	            }
	        }
	        return instance;
		}
	}
	
	public void OnApplicationQuit () {
		instance = null;
	}
	// Use this for initialization
	void Start () {
		ComputePlayersLevel(0);
	}
	
	public void ComputePlayersLevel(int score)
	{
		currentPoints = PlayerPrefs.GetInt("LevellingPoints", 0) + score;
		PlayerPrefs.SetInt("LevellingPoints",currentPoints);
		PlayerPrefs.Save();
		
		// At or past the last threshold no entry is above the total: the level is past the table.
		currentLevel = pointsRequiredToLevel.Length;
		for(int i = 0; i < pointsRequiredToLevel.Length; i++)
		{
			if(currentPoints < pointsRequiredToLevel[i])
			{
				currentLevel = i;
				break;
			}
		}
		
		
		
		// pointsToNextLevel holds the total to reach, not the gap. With 50000 points the first
		// entry above is 70000 at index 2, so the level is 2 and pointsToNextLevel is 70000.
		if(currentLevel < pointsRequiredToLevel.Length)
			pointsToNextLevel = pointsRequiredToLevel[currentLevel];
		else
			pointsToNextLevel = 0;
		
		Debug.Log("Level:" +currentLevel);
		Debug.Log("points To Next Level:" + pointsToNextLevel);
		
	}
	
}
