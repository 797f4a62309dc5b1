/*
 * Opens external web pages from the panel's buttons and returns to the main menu on its back
 * button or the Android back key. OnSocialNetworkClick maps indexes 0 to 2 onto three social
 * profile pages; any other index opens nothing.
 */
using UnityEngine;

public class UIMoreGlobetrotters : MonoBehaviour {

	private TouchManager tm;
	void Awake()
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
	}

	void OnNewsClick()
	{
		Application.OpenURL("http://www.team-site.example/news?utm_source=app&utm_medium=game&utm_campaign=trick-shots");
	}
	
	void OnGetTicketsClick()
	{
		Application.OpenURL("http://www.team-site.example/tickets?utm_source=app&utm_medium=game&utm_campaign=trick-shots");
	}
	
	void OnLinkClick()
	{
		Application.OpenURL("http://www.team-site.example/?utm_source=app&utm_medium=game&utm_campaign=trick-shots");
	}
	
	void OnSocialNetworkClick(int index)
	{
		switch(index)
		{
			case 0:
				Application.OpenURL("https://www.facebook.com/ExampleTeam");
				break;
			case 1:
				Application.OpenURL("http://twitter.com/exampleteam");
				break;
			case 2:
				Application.OpenURL("http://www.youtube.com/exampleteam");
				break;
		}
	}
	
	void OnBackToMainMenu()
	{
		// The current panel is dismissed before the main menu is brought in.
		UIPanelManager.instance.Dismiss(UIPanelManager.MENU_DIRECTION.Forwards);
		UIPanelManager.instance.BringIn("MainMenuScreen");

	}

	private void Update()
	{
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnBackToMainMenu();
		}
	}
}
