/*
 * Keeps the in-game HUD labels in step with the level handler, whose callbacks Start assigns. A
 * failed shot shows the lives count passed in, and a new or restarted level shows livesRemaining.
 * The pause button opens the pause menu only when the handler's Pause call returns true.
 */
using UnityEngine;

public class UIInGameInterface : MonoBehaviour
{
	public LevelHandler lvlHandler;
	
	public SpriteText score;
	public SpriteText bonus;
	public SpriteText lives;
	public int livesRemaining;
	
	public void Start()
	{
	
		lvlHandler.onShotAttemptFailed = OnShotAttemptFailed;
		lvlHandler.onLevelCompleted = OnLevelCompleted;
		lvlHandler.onLevelFailed = OnLevelFailed;
		lvlHandler.onLoadingNewLevel = OnLoadingNewLevel;
		lvlHandler.onRestartingLevel = OnRestartingLevel;
	
	}

	public void OnShotAttemptFailed( int livesRemain ) 
	{
		UpdateLivesRemaining(livesRemain);
	}

	
	public void OnLoadingNewLevel()
	{
		// livesRemaining is the Inspector value shown as the starting count for a new or restarted
		// level.
		UpdateLivesRemaining(livesRemaining);
	}

	public void OnRestartingLevel(){
	
		UpdateLivesRemaining(livesRemaining);
		
	}
	
	public void OnLevelCompleted( Level lvl )
	{
		Debug.Log("UIInGameInterface:OnLevelCompleted");
	}

	public void OnLevelFailed( Level lvl )
	{
	}	

	public void UpdateLivesRemaining(int livesRemain)
	{
		lives.Text = (livesRemain).ToString();	
	}	
	
	public void UpdateBonus(int newBonus)
	{
		bonus.Text = (newBonus).ToString();
	}
	
	public void OnPauseButton()
	{
		if( lvlHandler.Pause() )
		{
			UIPanelManager.instance.BringIn( "PauseMenu" );
		}
	}
}
