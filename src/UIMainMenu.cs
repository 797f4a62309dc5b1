/*
 * Drives the main menu panel: on start it restores the saved audio setting and moves three buttons
 * left by a configurable amount, and each button press brings in a named panel through
 * UIPanelManager. A context overlay is hidden a few frames after every enable and flipped on
 * demand afterwards, with a flag tracking whether it is showing. Mute state is saved as a string
 * preference that Start reads back on the next launch.
 */
using UnityEngine;
using System.Collections;

public class UIMainMenu : MonoBehaviour {

	public GameObject contextRoot;
	public GameObject infoScreen;
	public GameObject background;
	
	public UIScrollList achievementsScrollList;
	public Transform scrollExtentMin;
	public Transform scrollExtentMax;
	public Transform scrollNib;

	/// <summary>
	/// Subtracted from the world x position of each shifted button; the default of 0 leaves them
	/// where they are.
	/// </summary>
	public float AndroidShiftLeft = 0f;
	
	private bool bContextActive;
	private bool firstTimePlaying = true;
	public void Start()
	{
		// A missing key counts as "On", so a first launch plays audio.
		if(PlayerPrefs.GetString("Audio", "On") == "On")
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		
		shiftLeft("MyGearBtn");
		shiftLeft("AchievementsBtn");
		shiftLeft("MoreGlobeBtn");
	}
	
	private void shiftLeft(string btn)
	{
		Transform item = transform.FindChild(btn);
		Vector3 pos = item.position;
		pos.x-=AndroidShiftLeft;
		item.position = pos;
	}
	
	private void RemoveExit()
	{
	}
	
	public void OnExit()
	{
		Debug.LogError("*** QUIT ***");
		Application.Quit();
	}

	public void OnPlayButton()
	{
		// Only the first press in this component's lifetime shows the tutorial; later presses go
		// straight to mission select.
		if (firstTimePlaying)
		{
			UIPanelManager.instance.BringIn("TutorialScreen");
			firstTimePlaying = false;
		}
		else{
			UIPanelManager.instance.BringIn("MissionSelect");
		}
	}

	public void OnGearButton()
	{
		UIPanelManager.instance.BringIn("GearShopScreen");
	}
	
	public void OnAchievementButton()
	{
		UIPanelManager.instance.BringIn("AchievementsScreen");
	}
	
	public void OnBackToMainMenu()
	{
		RemoveExit();

		UIPanelManager.instance.BringIn("MainMenuScreen");

	}
	
	public void OnEnable()
	{
		StartCoroutine(_waitOneFrame());
	}

	public IEnumerator _waitOneFrame()
	{

		yield return 0;
		yield return 0;
		yield return 0;
		

		RemoveExit();

		bContextActive = false;
		contextRoot.SetActiveRecursively(false);

	}
	
	public void OnToggleContext()
	{
		// The flag and the object's active state are kept in step by this toggle and the
		// coroutine that hides the root.
		bContextActive = !bContextActive;
		contextRoot.SetActiveRecursively(bContextActive);
	}
	
	public void OnMuteToggle()
	{
		// Any nonzero volume counts as on, so this flips between exactly 0 and 1 and stores the
		// matching string that Start compares against.
		AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;
		PlayerPrefs.SetString("Audio", AudioListener.volume == 0 ? "Off" : "On");
		PlayerPrefs.Save();
	}

	public void OnInfoScreenButton()
	{
		OnToggleContext();
		UIPanelManager.instance.BringIn("InfoScreen");
	}
	
	public void OnInfoScreenButtonClose()
	{
		infoScreen.SetActiveRecursively(false);
	}
	
	public void OnHelpScreenButton()
	{
	}
	
	public void OnHelpScreenCloseButton()
	{
	}
	
	public void OnMoreGlobeButton()
	{
		UIPanelManager.instance.BringIn("MoreGlobetrottersScreen");
	}
	
	public void OnMoreGlobeCloseButton()
	{
	}

		
	public void OnAchievementsCloseButton()
	{
	}
}
