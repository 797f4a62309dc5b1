/*
 * Shows a scrolling achievement list. On first enable it instantiates one item per achID and keeps
 * the first UIButton of each. On every enable it refreshes each item's title, medal, completion
 * label and description, depending on whether PlayerPrefs holds that achievement's ID. LateUpdate
 * handles the Android back button and, once the list is built, moves scrollNib in step with the
 * scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchievementScreen : MonoBehaviour
{
			public delegate void OnMissionSelected(int mission);

		bool bHasInitialised = false;
		bool bHasInitialisedBtns = false;
		/// <summary>
		/// achID, achTitle, achPreDesc and achPostDesc are parallel arrays indexed together, so
		/// each must be at least as long as achID.
		/// </summary>
		public string[] achID;
		public string[] achTitle;
		public string[] achPreDesc;
		public string[] achPostDesc;
		public UIPanel panel;
		public UIScrollList list;
		public GameObject item;
		public Transform scrollExtentMin;
		public Transform scrollExtentMax;
		public Transform scrollNib;
	
		TouchManager tm;
		
		public OnMissionSelected onMissionSelected;
		
		public AudioSource[] SelectVOs;
		
		public List<UIButton> Buttons = new List<UIButton>();
		
		void OnEnable(  )
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
		// Items are created only once, so re-enabling the panel refreshes the existing buttons
		// instead of adding duplicates.
		if(bHasInitialised == false)
		{
			List<UIButton> ButtonsTemp = new List<UIButton>();
		for ( int i = 0; i < achID.Length; ++i )
		{
			GameObject it = Instantiate( item ) as GameObject;
			UIListItemContainer c = it.GetComponent<UIListItemContainer>();
			UIButton[] buttons = c.transform.GetComponentsInChildren<UIButton>();
			if (buttons.Length > 0)
			{
				ButtonsTemp.Add( buttons[0] );
			}
			list.AddItem( it );
		}
		foreach( UIButton b in ButtonsTemp )
		{
				Buttons.Add( b );
		}		
		bHasInitialised = true;
		}
		
		for ( int i = 0; i < achID.Length; ++i )
		{
			PackedSprite medal = Buttons[i].transform.Find("Medal").GetComponent<PackedSprite>();
			SpriteText CompletedLabel = Buttons[i].transform.Find("CompletedLabel").GetComponent<SpriteText>();
			SpriteText missionName = Buttons[i].transform.Find("Name").GetComponent<SpriteText>();
			missionName.Text = achTitle[i];
			SpriteText missionDescLabel = Buttons[i].transform.Find("Description").GetComponent<SpriteText>();
			// Only the key's presence counts; its stored value is never read.
			if(PlayerPrefs.HasKey( achID[i] ))
			{
				medal.PlayAnim("Achieved");
				CompletedLabel.Text = "COMPLETED";
				missionDescLabel.Text = achPostDesc[i];
				
			}
			else
			{
				medal.PlayAnim("Locked");
				CompletedLabel.Text = string.Empty;
				missionDescLabel.Text = achPreDesc[i];
			}
		}
		
		// Each visit starts at the beginning of the list.
		list.ScrollPosition = 0;
		
		bHasInitialisedBtns = true;
	
	}
	
	public void OnBackToMainMenu()
	{
		UIPanelManager.instance.Dismiss( UIPanelManager.MENU_DIRECTION.BACKWARD );
		UIPanelManager.instance.BringIn( "MainMenuScreen" );	
	}
	
	void LateUpdate()
	{
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnBackToMainMenu();
		}
				
		if( bHasInitialised && bHasInitialisedBtns)
		{
		float position = Mathf.Clamp01( list.ScrollPosition );
		scrollNib.transform.position = scrollExtentMin.transform.position + ( scrollExtentMax.transform.position - scrollExtentMin.transform.position ) * position;
		}}
}
