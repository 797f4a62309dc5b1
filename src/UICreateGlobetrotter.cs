/*
 * Holds a public creation callback slot; its button handler OnCreateButton has an empty body.
 */
using UnityEngine;

public class UICreateGlobetrotter : MonoBehaviour
{
	public delegate void OnCreatedGlobetrotter();
	public OnCreatedGlobetrotter onCreatedGlobetrotter;
	
	void OnCreateButton()
	{
		
	}
}
