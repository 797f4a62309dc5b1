/*
 * Wires one shop row's toggle to Trigger and its buy child to Buy. Trigger selects the row only if
 * the shop reports the named item as bought, saving that name under ChosenBall and resetting the
 * other rows to Normal. Buy passes the item at this row's index to the shop's purchase.
 */
using UnityEngine;

public class GearItemSelectButton : MonoBehaviour {
	private UIGearShop gearShopScript;
	private UIButton buyBtn;
	void Start () {
		UIStateToggleBtn st = GetComponent("UIStateToggleBtn") as UIStateToggleBtn;
		st.scriptWithMethodToInvoke = this;
		st.methodToInvoke = "Trigger";
		
		buyBtn = transform.FindChild("buy_item_Btn").GetComponent<UIButton>();
		buyBtn.scriptWithMethodToInvoke = this;
		buyBtn.methodToInvoke = "Buy";
		
		// Needs the shop component exactly four levels up the hierarchy.
		gearShopScript = transform.parent.parent.parent.parent.GetComponent<UIGearShop>();
	}
	
	public void Trigger(){
		int i = 0;
		foreach(UIStateToggleBtn b in gearShopScript.Buttons){
			if(b.gameObject == this.gameObject){
				string itemName = transform.FindChild("name").GetComponent<SpriteText>().Text;
					
				if(gearShopScript.hasBought(itemName)){
					Debug.Log ("Item has been bought");	
					b.SetToggleState("Selected");
					gearShopScript.selectedButton = i;
					
					PlayerPrefs.SetString("ChosenBall", itemName);
					PlayerPrefs.Save();
				}else{
					Debug.Log ("Item not bought ");
					b.SetToggleState("Normal");
				}	
				
			}else{
				b.SetToggleState("Normal");
			}
			
			++i;
		}
		// Keeps the chosen row marked: the toggle has switched the tapped row, and the loop the others.
		gearShopScript.Buttons[gearShopScript.selectedButton].SetToggleState("Selected");
	}
	
	public void Buy(){
		Debug.Log("Buy button hit");
		int i = 0;
		foreach(UIStateToggleBtn b in gearShopScript.Buttons){
			if(b.gameObject == this.gameObject){
				
				string itemName = transform.FindChild("name").GetComponent<SpriteText>().Text;
				// i counts this row's place in Buttons, so Buttons and itemsIAP must list items in
				// the same order.
				gearShopScript.AttemptPurchaseItem(gearShopScript.itemsIAP[i]);
				
			}else{
				b.SetToggleState("Normal");
			}			
			++i;
		}		
	}
}
