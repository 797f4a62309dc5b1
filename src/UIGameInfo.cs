/*
 * Builds a scrolling help screen once in Awake. It instantiates one list item per entry in
 * paragraphs and collects the first SpriteText of each. Each of those texts is filled with its
 * paragraph and shifted by levelIndexTransition. Update handles the Android back button and moves
 * scrollNib between the two extent transforms in step with the list's scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGameInfo : MonoBehaviour
{
		public delegate void OnMissionSelected( int mission );
		public OnMissionSelected onMissionSelected;
		public UIPanel panel;
		public UIScrollList list;
		public GameObject item;
		public Transform scrollExtentMin;
		public Transform scrollExtentMax;
		public Transform scrollNib;
	

	[HideInInspector]
	public List< SpriteText > SpriteTexts = new List<SpriteText>();
	
	public string[] paragraphs;
	
		TouchManager tm;
		
		Vector3 levelIndexTransition = new Vector3(10f, 0, -10f);
		
		void Awake(  )
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
				
		//create text area
		List<SpriteText> SpriteTextTemp = new List<SpriteText>();
		for ( int i = 0; i < paragraphs.Length; ++i )
		{
			GameObject it = Instantiate( item ) as GameObject;
			UIListItemContainer c = it.GetComponent<UIListItemContainer>();
			SpriteText[] spriteTexts = c.transform.GetComponentsInChildren<SpriteText>();
			
			if (spriteTexts.Length > 0)
			{
				SpriteTextTemp.Add( spriteTexts[0] );
			}
			
			list.AddItem( it );
		}
		foreach( SpriteText b in SpriteTextTemp )
		{
				SpriteTexts.Add( b );
		}
		for ( int i = 0; i < paragraphs.Length; ++i )
		{
			SpriteText  missionDescText = SpriteTexts[i].transform.GetComponent<SpriteText>();
			missionDescText.Text = paragraphs[i].ToString();
			// Translate works in local space by default, so the shift of 10 along x and -10 along
			// z follows the text's own orientation.
			missionDescText.transform.Translate(levelIndexTransition);
		}
		
	}
	
	void OnBackToMainMenu() 
	{
		UIPanelManager.instance.Dismiss( UIPanelManager.MENU_DIRECTION.BACKWARD );
		UIPanelManager.instance.BringIn( "MainMenuScreen" );	
	}
	
	void Update() {
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnBackToMainMenu();
		}
		
		// Clamping keeps the nib between the extents during overscroll; at 0.5 it sits midway
		// between scrollExtentMin and scrollExtentMax.
		float position = Mathf.Clamp01( list.ScrollPosition );
		scrollNib.transform.position = scrollExtentMin.transform.position + ( scrollExtentMax.transform.position - scrollExtentMin.transform.position ) * position;
		
	}
}
