using UnityEngine;

// This piece of code is for Unity to understood that it
// should run the following updates also in editor mode.
// Without this piece, Update() within edit-mode, although
// it will run, animations which are going to adjust shape
// or position during those updates will not occur.

[ExecuteInEditMode()]
public class DebugAID : MonoBehaviour {

}
