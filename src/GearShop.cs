/*
 * Keeps one GearShop and each gear item's unlocked flag. The flags are read from and written to
 * PlayerPrefs under gear_item_ plus the item id.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearShop : MonoBehaviour {
	private static GearShop instance;
	
	public static GearShop Instance {
		get {
			if (instance == null) {
	            // The instance is found in the scene on first access, or created on a new
	            // GameObject if none exists, and it is cleared on quit.
	            instance = FindObjectOfType(typeof(GearShop)) as GearShop;
				if (instance == null) {
	                instance = new GameObject("GearShop").AddComponent<GearShop>();
	            }
	        }
	        return instance;
		}
	}
	
	public Basketball eqippedBasketball;
	public Player equippedPlayer;
	public Skill equippedSkill;
	
	[System.Serializable]
	public class GearItem {
		enum GearItemEnum{
			Ball,
			Clothing,
			Skill
		}
		
		public string name;
		public int id;
		public bool unlocked;
		public Basketball ball;
		public Player player;
		public Skill skill;
	}
	
	public List<GearItem> gearItems = new List<GearItem>();
	
	public void OnApplicationQuit () {
		instance = null;
	}
	
	public void Awake () {
		Load ();
	}
	
	public void Load () {
		foreach (GearItem item in gearItems) {
				
			// A missing key reads as 0, so items never unlocked load as locked, and items that
			// share an id share one key.
			if (PlayerPrefs.GetInt ("gear_item_" + item.id) == 1) {
				item.unlocked = true;
			} else {
				item.unlocked = false;
			}
			
		}
	}
	
	public void Unlock (int id) {
		foreach (GearItem item in gearItems) {
			if (item.id == id) {
				item.unlocked = true;
				PlayerPrefs.SetInt ("gear_item_" + id, 1);
				break;
			}
		}
	}
}
