/*
 * Drives the end-of-level panel: Awake hands its two handlers to the level handler. The completed
 * layout shows score, high score, the share, restart and next buttons and up to three stars. The
 * failed layout shows the main-menu and restart buttons and no stars. The button methods forward
 * to the level handler, and restart and next also reset the time scale.
 */
using UnityEngine;

public class UIChallengeComplete : MonoBehaviour
{
	public LevelHandler lvlHandler;
	
	public UIButton nextLevelButton;
	public SpriteText highScoreText;
	public SpriteText scoreText;
	public PackedSprite levelFailedLabel;
	public PackedSprite levelCompletedLabel;
	public UIButton shareBtn;
	public UIButton restartBtn;
	public UIButton nextBtn;
	public UIButton mainMenuBtn;
	public UIButton restartFailBtn;
	public PackedSprite star1Spr, star1noSpr;
	public PackedSprite star2Spr, star2noSpr;
	public PackedSprite star3Spr, star3noSpr;
	
	public GameObject mainMenuBackground;
	
	public void Awake()
	{
	
		lvlHandler.onLevelCompleted = OnLevelCompleted;
		lvlHandler.onLevelFailed = OnLevelFailed;
		
	}
	
	//Player has clicked the Share button.
	public void OnShareButton()
	{
		// Opens a share dialog in the browser. The picture file name is built from the saved
		// ChosenGender, ChosenSkin and ChosenHair prefs, and the description includes the active
		// level's score.
		Application.OpenURL("https://m.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http://apps.facebook.com/trickshots&picture=http://www.studio.example/gettrickshots/share_banner_"+PlayerPrefs.GetString("ChosenGender")+"_"+PlayerPrefs.GetInt("ChosenSkin")+"_"+PlayerPrefs.GetInt("ChosenHair")+".jpg&name=The%20Court%20Legends%20Trick%20Shots%20High%20Score!&description=I%20just%20earned%20a%20new%20top%20score%20of%20"+lvlHandler.ActiveLevel.score+"%20in%20the%20The%20Court%20Legends%20Trick%20Shots%20iOS%20game.%20Think%20you%20can%20top%20that%3F%20Let's%20see%20you%20try.&redirect_uri=http://apps.facebook.com/trickshots");
	}
	
	//Player has clicked the Restart button.
	public void OnRestartButton()
	{
		lvlHandler.Restart();
		// Resets Time.timeScale to 1 so gameplay runs at normal speed after restarting.
		Time.timeScale = 1;
	}
	
	
	//Player has clicked the Next Level button.
	public void OnNextButton()
	{
		lvlHandler.NextLevel();
		Time.timeScale = 1;
	}
	
	//Player has clicked the Main Menu button.
	public void OnMainMenuButton()
	{
		lvlHandler.Unload();
		mainMenuBackground.active = true;
		UIPanelManager.instance.BringIn( "MainMenuScreen" );	
	} 
	
	public void OnLevelCompleted(Level lvl) 
	{
		Debug.Log("UIChallengeComplete: OnLevelCompleted");
		
		lvlHandler.missionSelectScript.UpdateMissionSelectItems();
		
		highScoreText.Text=lvl.highScore.ToString();
		scoreText.Text=lvl.score.ToString();
		shareBtn.Hide(false);
		restartBtn.Hide(false);
		nextBtn.Hide(false);
		mainMenuBtn.Hide(true);
		restartFailBtn.Hide(true);
		levelFailedLabel.Hide(true);
		levelCompletedLabel.Hide(false);
		// All stars are hidden first and the rating then reveals them from the first: a rating of
		// 2 shows star1 and star2, and any rating outside 1 to 3 leaves all hidden.
		star1Spr.Hide(true);
		star2Spr.Hide(true);
		star3Spr.Hide(true);
		int stars = lvl.StarRating(lvl.score);
		if (stars == 3)
		{
			star1Spr.Hide(false);
			star2Spr.Hide(false);
			star3Spr.Hide(false);
		}
		else if(stars == 2)
		{
			star1Spr.Hide(false);
			star2Spr.Hide(false);
		}
		else if(stars == 1)
		{
			star1Spr.Hide(false);
		}
		
		nextLevelButton.gameObject.SetActiveRecursively( true );
		
	}

	public void OnLevelFailed(Level lvl)
	{
		highScoreText.Text = lvlHandler.ActiveLevel.highScore.ToString();
		scoreText.Text = lvlHandler.ActiveLevel.score.ToString();
		shareBtn.Hide(true);
		restartBtn.Hide(true);
		nextBtn.Hide(true);
		mainMenuBtn.Hide(false);
		restartFailBtn.Hide(false);
		levelFailedLabel.Hide(false);
		levelCompletedLabel.Hide(true);
		star1Spr.Hide(true);
		star2Spr.Hide(true);
		star3Spr.Hide(true);
		
		// The next level button is switched off only when the level reports Locked; otherwise it
		// keeps its current state, and OnLevelCompleted always switches it back on.
		if ( lvl.Locked() )
		{
			nextLevelButton.gameObject.SetActiveRecursively( false );
		}
	}
}
