/*
 * An empty component that GearShop uses as a field type.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
}
