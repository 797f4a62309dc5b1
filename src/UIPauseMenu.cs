/*
 * Pause panel that passes restart, resume and quit choices to the level handler and shows the
 * current challenge number as a frame of a digit sprite. The chosen number is kept in level so
 * that every enable shows it again.
 */
using UnityEngine;

public class UIPauseMenu : MonoBehaviour {

	public LevelHandler lvlHandler;
	public GameObject mainMenuBackground;
	public PackedSprite Digits;

	private TouchManager tm;
	int level = 0;

	void Awake()
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}

		Digits.PlayAnim("Digits", level);
	}

	void OnEnable()
	{
		Digits.PlayAnim("Digits", level);
	}

	public void SetChallenge(int num)
	{
		Debug.Log ("----------------- Setting Digits anim frame to "+num);

		level = num;
		Digits.PlayAnim("Digits", num);

	}

	void OnRestartButton()
	{
		lvlHandler.Unpause();
		lvlHandler.Restart();
	}
	
	void OnMainMenuButton()
	{
		// Unloads before unpausing, then redraws the mission rows so that new progress appears.
		lvlHandler.Unload();
		lvlHandler.Unpause();
		
		mainMenuBackground.active = true;
		
		UIPanelManager.instance.BringIn("MissionSelect");
		lvlHandler.missionSelectScript.UpdateMissionSelectItems();
	}
	
	void OnResumeButton()
	{
		lvlHandler.Unpause();
		UIPanelManager.instance.BringIn("InGameInterface");
	}

	private void Update()
	{
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnMainMenuButton();
		}
	}
}
