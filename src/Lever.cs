using UnityEngine;

/// <summary>
/// A ball hit plays the lever animation once. When it has finished and the door is settled, the
/// door's lift sequence starts.
/// </summary>
public class Lever : MonoBehaviour {

	public Plunger_JH DoorScript;
	public GameObject lever;

	bool animateLever;
	
	public void OnCollisionEnter(Collision other)
	{
		Debug.Log("***** LEVER HIT *****");
		//if ball hits it, play lever animation

		if(other.gameObject.tag == "Ball")
		{
			// animateLever is never cleared, so the lever fires only once for this object's
			// lifetime.
			if(!animateLever) 
			{
				lever.animation.Play();
				animateLever = true;

			}
		}

	}
	
	void Update () {
		// as soon as animation is over, trigger the door opening

		if(animateLever && DoorScript.m_State == ePlungerStates.PS_SETTLED && !lever.animation.isPlaying ){
			Debug.Log("***** DOOR ACTIVATED *****");
			// Sets the transition before the state, so the door knows where to go when it leaves
			// PS_INIT.
			DoorScript.m_InitTransition = ePlungerStates.PS_LIFT;
			DoorScript.m_State = ePlungerStates.PS_INIT;
		}

	}

}
