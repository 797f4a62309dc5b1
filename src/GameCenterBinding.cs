using UnityEngine;

/// <summary>
/// This Android build has no Game Center: an achievement is recorded in PlayerPrefs under its id,
/// which is what the achievements screen reads.
/// </summary>
public class GameCenterBinding {
	
	public static void reportAchievement( string achievementId, float percentComplete ) {
		PlayerPrefs.SetInt( achievementId, (int)percentComplete );
		PlayerPrefs.Save();
	}
	
}
