/*
 * Runs the ball shop. Awake works out which balls are owned, starts Android billing and builds one
 * list item per itemsName entry with its ball model and name. It also hides buy buttons for owned
 * items and marks the selected ball. Each successful purchase is recorded, and updateBuyButtons
 * marks matching items as bought in memory and in PlayerPrefs. Update restores transactions every
 * 60 seconds of real time and moves the scroll nib.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGearShop : MonoBehaviour
{	
	public LevelHandler levelHandlerScript;
	
	public UIPanel panel;
	public UIScrollList list;
	public GameObject item;
	/// <summary>
	/// itemsIAP, itemsName, itemsBought and Buttons line up by index; index 0 is the item that is
	/// always owned and is never matched against purchases.
	/// </summary>
	public List<string> itemsIAP = new List<string>();
	public string[] itemsName;
	public bool[] itemsBought;
	public bool boughtAllItems;
	public int selectedButton;
	public List<UIStateToggleBtn> Buttons = new List<UIStateToggleBtn>();
	ArrayList transactionList = new ArrayList();
	public Transform scrollExtentMin;
	public Transform scrollExtentMax;
	public Transform scrollNib;
	//Google Play store billing
	public string BillingPublicKey;
	float lastBillingCheckTime = 0;
	
	TouchManager tm;		
	
	void Awake ()
	{
	if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
		// The first item is owned regardless of saved purchases.
		itemsBought[0] = true;

	if (boughtAllItems == true)
	{
		for (int i = 1; i < itemsBought.Length; ++i )
		{
			itemsBought[i] = true;
		}
	}
	else 
	{
		for (int i = 1; i < itemsBought.Length; ++i )
		{
			// Each paid item's ownership comes from an int key made of IAP-, the product id and
			// -Bought; a missing key reads as 0, so the item counts as not bought.
			if(PlayerPrefs.GetInt("IAP-"+itemsIAP[i] + "-Bought") == 1)
			{
			itemsBought[i] = true;
			}
			else
			{
			itemsBought[i] = false;
			}

		}
	}

	//Listen to all areas connecting to the store
	IABAndroidManager.billingSupportedEvent += AndroidIAPReady;
		IABAndroid.init (BillingPublicKey);
		IABAndroid.enableLogging(true);
		// IndexOf gives -1 when the saved ChosenBall name is not among itemsName; the setup loop
		// below then selects CharBallDefault instead.
		selectedButton = System.Array.IndexOf(itemsName, PlayerPrefs.GetString("ChosenBall"));

		//prepare the ui items on load
		List<UIStateToggleBtn> ButtonsTemp = new List<UIStateToggleBtn>();
		for ( int i = 0; i < itemsName.Length; ++i )
		{
			GameObject it = Instantiate( item ) as GameObject;
			UIListItemContainer c = it.GetComponent<UIListItemContainer>();
			UIStateToggleBtn[] buttons = c.transform.GetComponentsInChildren<UIStateToggleBtn>();
			if (buttons.Length > 0)
			{
				ButtonsTemp.Add( buttons[0] );
			}
			list.AddItem( it );
		}
		foreach( UIStateToggleBtn b in ButtonsTemp )
		{
				Buttons.Add( b );
			
		}
		
		//set up the items
		for(int i = 0; i < itemsName.Length; ++i) {
			Transform ball = Buttons[i].transform.Find("ball");
			GameObject ballPivot = Instantiate(Resources.Load("GameShop Balls/" + itemsName[i])) as GameObject;
			ballPivot.transform.parent = ball;
			ballPivot.transform.localPosition = Vector3.zero - Vector3.up * 10;  // -10 so we can fit the "use" text on the button in
			SpriteText buttonText = Buttons[i].transform.Find("name").GetComponent<SpriteText>();
			buttonText.Text = itemsName[i];
			
			//disable the purchase button if this item is unlocked
			if(itemsBought[i] == true)
			{
				Debug.Log("Disabling buy button for button "+i);
				Buttons[i].transform.FindChild("buy_item_Btn").localScale = Vector3.zero;
			}
		
		//if the chosenBall is -1, it's because this is the very first time entering the game shop itemshop list
		if(selectedButton == -1) {
		//compare the two name, otherwise
			if(itemsName[i] == levelHandlerScript.CharBallDefault) {
				
				// Once selectedButton is set here, later iterations take the index branch, so only
				// one button is marked Selected.
				selectedButton = i;
				
				Buttons[i].SetToggleState("Selected");
			}

		}
		//otherwise, we're just comparing the i
		else {
			if(selectedButton == i) {
				  Buttons[i].SetToggleState("Selected");
			}
			
		}
		}
		
	
		list.ScrollPosition = 0;
	}
	
	
	
	/// <summary>
	/// Ignores its flag; subscribes the purchase handlers, then asks billing to restore previous
	/// transactions.
	/// </summary>
	void AndroidIAPReady(bool unknown)
	{
		Debug.Log ("********  Android IAP Ready  *******");
		
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelled;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceeded;
		
		IABAndroid.restoreTransactions();
	}
	
	
	void purchaseSignatureVerifiedEvent(Hashtable payload)
	{
		string signedData = payload["signedData"].ToString();
		string signature = payload["signature"].ToString();
		Debug.Log("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
		
			
	}
	
	void purchaseCancelled(string id, string dev)
	{
		Debug.Log ("******** PURCHASE '"+id+"' CANCELLED *******");
		
	}
	
	
	void purchaseFailed(string id, string dev)
	{
		Debug.Log ("******** PURCHASE '"+id+"' FAILED *******");
		
	}
	
	
	void purchaseSucceeded(string id, string dev)
	{
	Debug.Log ("******** PURCHASE '"+id+"' SUCCEEDED *******");
	
	// transactionList keeps every successful id, repeats included, and updateBuyButtons rescans
	// the whole list each time.
	transactionList.Add(id);
	
	Debug.Log("...added to transactionList");
	
	updateBuyButtons();

	}
	
	
	void updateBuyButtons() {
		int transactionCount = transactionList.Count;
		// For each recorded id the inner loop finds the first itemsIAP entry from index 1 with the
		// same string. It marks that item owned, hides its buy button by scaling it to zero and
		// stores the owned flag; ids that match nothing are only logged.
		for ( int j = 0; j < transactionCount; j++ )
		{
		
			Debug.Log ("Transaction [" + j + "]: " + transactionList[j]);
			for ( int i = 1; i < itemsIAP.Count; ++i )
			{
				
				if (transactionList[j].ToString() == itemsIAP[i].ToString())
				{
					Debug.Log ("Item '" + itemsIAP[i] + "' has been bought.");
					itemsBought[i] = true;
					Buttons[i].transform.FindChild("buy_item_Btn").localScale = Vector3.zero;
					PlayerPrefs.SetInt("IAP-" + itemsIAP[i] + "-Bought", 1);
					
					break; //first instance of this item is found, break out of the loop
				}
			
			}
		}
		
		Debug.Log ("UIGearShop: Transaction count is " + transactionList.Count);
		PlayerPrefs.Save();
	}
	//we use this to check if the ball requires purchase or not
	public bool hasBought(string name) {
		// Matches by display name: the first matching itemsName entry decides, and an unknown name
		// counts as not bought.
		for(int i=0;i<itemsName.Length; i++)
		{
			if(itemsName[i] == name) 
			{
				return itemsBought[i];
			}
		}
		return false;
	}
	
	//we call this when attempting to buy themes
	public void AttemptPurchaseItem(string id)
	{
	Debug.Log("IAPManager: Attempting to Purchase '" + id + "'");
	IABAndroid.purchaseProduct(id);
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

		else {
		
		// For google play store: Every 60 seconds we refresh which items have been purchased 
			   if(Time.realtimeSinceStartup > lastBillingCheckTime + 60f)
				{
					lastBillingCheckTime = Time.realtimeSinceStartup;
					IABAndroid.restoreTransactions();
				}
		
		}
		float position = Mathf.Clamp01( list.ScrollPosition );
		scrollNib.transform.position = scrollExtentMin.transform.position + ( scrollExtentMax.transform.position - scrollExtentMin.transform.position ) * position;

		
	}

}
