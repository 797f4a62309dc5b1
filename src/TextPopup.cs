using UnityEngine;

/// <summary>
/// Floats the text up by floatUpwards over timeExist seconds, then destroys the popup.
/// </summary>
public class TextPopup : MonoBehaviour {
	public SpriteText text;
	private float time = 0.0f;
	
	public float timeExist = 2.0f;
	
	public float floatUpwards = 10;
	
	private Vector3 stPosition = Vector3.zero;
	
	void Start ()
	{
		stPosition = text.transform.position;
	}
	
	public void Update ()
	{
		time += Time.deltaTime;
		float timePercent = time / timeExist;
		// The rise is measured from where the text stood at Start.
		text.transform.position = stPosition + new Vector3(0,(floatUpwards *timePercent),0);
		if(timePercent >= 1){
			Destroy(gameObject);
		}
		
	}
	
}
