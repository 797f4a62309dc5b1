/*
 * A data-only component that holds a single faceRight flag.
 */
using UnityEngine;

public class HoopPosition : MonoBehaviour {
	public bool faceRight;
}
