/*
 * Builds and refreshes the scrolling mission list. On the first enable it clones one list item per
 * shown level, labels each item's first button with its row index and registers a change handler;
 * every enable then redraws all rows from saved preferences. Rows map to levels through
 * levelOrder, whose entries sit one above the level numbers used in preference keys and in the
 * selection callback. LateUpdate keeps the scrollbar nib in step with the list and handles the
 * Android back key.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMissionSelect : MonoBehaviour
{
	public delegate void OnMissionSelected(int mission);
	public OnMissionSelected onMissionSelected;
	
	public GameObject CharSelectScreen;

	public AudioSource[] SelectVOs;

	// Reference to EZGUI's UIPanel and ScrollList.
	public UIPanel panel;
	public UIScrollList list;
	public GameObject item;
	/// <summary>
	/// Must not exceed the length of levelOrder, since every row indexes it directly.
	/// </summary>
	public int LevelsToShow;
	public int[] levelOrder;
	public string[] levelDescriptions;

	[HideInInspector]
	public int levelIndex;
	public bool unlockLevels = false;
	
	// Reference to the scrollbar nib.
	public Transform scrollExtentMin;
	public Transform scrollExtentMax;
	public Transform scrollNib;
	
	private bool bHasInitialisedBtns = false;
	private bool bHasInitialised = false;

	public List<UIButton> Buttons = new List<UIButton>();
	
	private TouchManager tm;	

	void OnEnable()
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}

		list.ScrollPosition = 0;
		if(!bHasInitialised)
		{
			bHasInitialised = true;

			List<UIButton> buttons = new List<UIButton>();
	
			for(int i = 0; i < LevelsToShow; ++i)
			{ 
				GameObject newItem = Instantiate(item) as GameObject;
				
				UIListItemContainer uilic = newItem.GetComponent<UIListItemContainer>();
				
				// Only the first UIButton found in each cloned item is kept; it becomes that row's
				// entry in Buttons.
				UIButton[] btns = uilic.transform.GetComponentsInChildren<UIButton>();

				if(btns.Length > 0)
				{
					buttons.Add(btns[0]);
				}
				
				list.AddItem(newItem);
							
			}
			
			int count = 0;
			foreach(UIButton uib in buttons)
			{
				uib.AddValueChangedDelegate(new EZValueChangedDelegate(ValueChanged));
				// The row index stored as button text is what ValueChanged later parses back into
				// levelIndex.
				uib.Text = (count++).ToString();
				Buttons.Add(uib);
			}

			// First level no matter what needs to be unlocked.
			PlayerPrefs.SetInt("level" + (levelOrder[0]-1) + "_unlocked", 1);
		}
		
		PlayerPrefs.Save();
		bHasInitialisedBtns = true;

		UpdateMissionSelectItems();
	}

	public void UpdateMissionSelectItems()
	{
		if(!bHasInitialisedBtns)
		{
			return;
		}
		
		for(int i = 0; i < LevelsToShow; ++i)
		{		

			int state;
			// For example, a levelOrder entry of 4 reads the keys "level3_star", "level3_unlocked"
			// and "level3_highscore", and the description at index 3.
			int thisLevelToUnlock = levelOrder[i]-1;

			state = PlayerPrefs.GetInt("level" + thisLevelToUnlock + "_star", 0);

			PackedSprite starSprite = Buttons[i].transform.Find("Medal").GetComponent<PackedSprite>();

			SpriteText thisStatus = Buttons[i].transform.Find("CompletedLabel").GetComponent<SpriteText>();
			SpriteText thisReward = Buttons[i].transform.Find("StarsLabel").GetComponent<SpriteText>();
			SpriteText thisChallengeNumber = Buttons[i].transform.Find("Challenge#").GetComponent<SpriteText>();
			thisChallengeNumber.Text = "Challenge #" + (i+1).ToString();


			SpriteText udText = Buttons[i].transform.Find("control_text").GetComponent<SpriteText>();
			udText.Text = string.Empty;
	
			SpriteText thisCondition = Buttons[i].transform.Find("Description").GetComponent<SpriteText>();
			thisCondition.Text = levelDescriptions[thisLevelToUnlock].ToString();

			// unlockLevels overrides saved progress and shows every row as unlocked.
			if(unlockLevels || PlayerPrefs.GetInt("level" + thisLevelToUnlock + "_unlocked", 0) == 1)
			{
				if(PlayerPrefs.GetInt("level" + thisLevelToUnlock + "_highscore", 0) > 0)
				{
					thisStatus.Text = Color.yellow + "COMPLETED";
				}
				else
				{
					thisStatus.Text = string.Empty;
				}
				// The saved star value picks the medal: 3 gold, 2 silver, 1 bronze, any other
				// value the plain unlocked look.
				switch(state)
				{
				case 3:
					// Gold
					thisReward.Text = "GOLD";
					starSprite.PlayAnim("Gold");
					break;
				case 2:
					// Silver
					thisReward.Text = "SILVER";
					starSprite.PlayAnim("Silver");
					break;
				case 1:
					// Bronze
					thisReward.Text = "BRONZE";
					starSprite.PlayAnim("Bronze");
					break;
				default:
					// Unlocked
					starSprite.PlayAnim("Unlocked");
					break;
				}

			}
			else
			{
				// Locked
				thisStatus.Text = Color.white + "LOCKED";

				starSprite.PlayAnim("Locked");
			}
			
		}

		list.ScrollPosition = 0;
	}
		
	
	private void ValueChanged ( IUIObject obj )
	{
		if(onMissionSelected != null && bHasInitialisedBtns)
		{
			levelIndex = int.Parse((obj as UIButton).Text);

			// Locked rows are ignored, so no voice line plays and no listener is called.
			if(unlockLevels || PlayerPrefs.GetInt("level" + (levelOrder[levelIndex]-1) + "_unlocked", 0) == 1)
			{
				// Play random selection VO //
				SelectVOs[Random.Range(0, SelectVOs.Length)].Play();
				
				// Listeners receive the level number with one subtracted, not the row index.
				onMissionSelected((levelOrder[levelIndex])-1);
			}
		}
	}

	public void OnBackToMainMenu()
	{
        Debug.Log("MissionSelect: OnBackToMainMenu()");
		UIPanelManager.instance.BringIn("MainMenuScreen");		
	}
	
	public int GetNextLevel()
	{
		// Returns the level of the next row, or 0 after the last row; with levelIndex 1,
		// LevelsToShow 3 and levelOrder {1,5,3}, it returns 3-1 = 2.
		if (levelIndex < LevelsToShow - 1)
		{
			return levelOrder[levelIndex+1]-1;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
		/// Update the nib position.
	/// </summary>
	void LateUpdate()
	{
		if(tm && tm.AndroidBackBtnPressed())
		{
            Debug.Log("MissionSelect: Back to main menu.");
			OnBackToMainMenu();
		}

		if(bHasInitialised && bHasInitialisedBtns)
	    {
		    // The clamped 0..1 scroll position interpolates the nib linearly between the two
		    // extent markers.
		    float scrollProgress = Mathf.Clamp01(list.ScrollPosition);
		    scrollNib.transform.position = scrollExtentMin.transform.position + (scrollExtentMax.transform.position - scrollExtentMin.transform.position) * scrollProgress;
		}
	}
}
