/*
 * Runs a two-step tutorial. Every enable resets it to the first page, Next swaps in the aiming
 * page and the Go button, and Go, back or the Android back key all leave for the character
 * creation screen.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {

	public GameObject NextBtn;
	public GameObject GoBtn;
	public GameObject Aim;
	public GameObject Text1;
	public GameObject Text2;
    	
	private TouchManager tm;
	void Awake()
	{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
	}

	void OnEnable()
	{
		NextBtn.active = true;
		GoBtn.active = false;
		Aim.active = false;
		Text1.active = true;
		Text2.active = false;
	}
	
	public void OnBackToMainMenu()
	{
		// Back and Go take the same route, dismissing this panel before bringing in character
		// creation.
		UIPanelManager.instance.Dismiss(UIPanelManager.MENU_DIRECTION.Forwards);
		UIPanelManager.instance.BringIn("CreateCharacterScreen");
	}

	public void OnNextBtn()
	{
		Debug.Log("OnNext");
		GoBtn.active = true;
		 Aim.active =  true;
		 Text1.active =  false;
		 Text2.active =  true;
		NextBtn.active = false;	
		
	}
    
    public void OnGoBtn()
    {
		Debug.Log("OnGo");
		UIPanelManager.instance.Dismiss(UIPanelManager.MENU_DIRECTION.Forwards);
		UIPanelManager.instance.BringIn("CreateCharacterScreen");
	}

	private void Update()
	{
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnBackToMainMenu();
		}
	}
}
