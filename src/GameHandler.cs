/*
 * Connects the level handler's completion and failure callbacks and the mission menu's selection
 * callback to this component in Start. Picking a mission hides the menu background, brings in the
 * in-game interface and loads that level index. Completing or failing a level brings in the
 * results screen.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		LvlHandler.onLevelCompleted = OnLevelComplete;
		LvlHandler.onLevelFailed = OnLevelFailed;
		MissionSelect.onMissionSelected = OnMissionSelected;
	}
	
	#region starting level
	void StartLevel(int index){
		LvlHandler.Load (index);
	}
	#endregion
	
	void OnLevelComplete(Level lvl){
		UIPanelManager.instance.BringIn ("GameResultsScreen");
	}
	
	void OnLevelFailed (Level lvl){
		Debug.Log("Displaying Game Results Screen");
		UIPanelManager.instance.BringIn ("GameResultsScreen");
	}
	
	#region selecting mission
	public UIMissionSelect MissionSelect;
	void OnMissionSelected(int mission){
		menuBackground.active = false;
		UIPanelManager.instance.BringIn ("InGameInterface");
		StartLevel (mission);
	}
	
	public LevelHandler LvlHandler;
	public GameObject menuBackground;
	#endregion
}
