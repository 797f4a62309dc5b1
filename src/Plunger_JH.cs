/*
 * Moves this object between m_YBottom and m_YTop as a per-frame state machine. Falling or lifting
 * adds velocity and acceleration on each Update. Crossing a bound switches to a wait state that
 * holds the object at that bound for a number of frames. The wait then starts the opposite motion
 * with its configured velocity and acceleration.
 */
using UnityEngine;

public class Plunger_JH : MonoBehaviour
{
	public ePlungerStates m_State;
	public ePlungerStates m_InitTransition;
	public float m_YTop;
	public float m_YBottom;
	public float m_PauseTop;
	public float m_PauseBottom;
	public float m_DropYVel;
	public float m_DropYAccel;
	public float m_LiftYVel;
	public float m_LiftYAccel;

	public float m_YAccel = 0;
	public float m_YVel = 0;

	public Vector3 m_Pos;
	public float m_Timer = 0f;

	private void Start () {
	
		m_Pos = this.transform.position;
		
		m_YAccel = 0;
		m_YVel = 0;
		
		m_Timer = 0f;
	}
	
	private void Update () {
				
		switch(m_State) {

		case ePlungerStates.PS_INIT:
		default: {
			m_State = m_InitTransition;
			if(m_State == ePlungerStates.PS_LIFT) {
				m_YAccel = m_LiftYAccel;
				m_YVel = m_LiftYVel;
			}
			else if(m_State == ePlungerStates.PS_FALL) {
				m_YAccel = m_DropYAccel;
				m_YVel = m_DropYVel;				
			}
		}
		break;
	
		case ePlungerStates.PS_FALL:
		case ePlungerStates.PS_LIFT: {
			// The position is written before stepping, so the transform trails m_Pos by one frame
			// and any overshoot past a bound is never shown; the wait state clamps to the bound
			// instead.
			transform.position = m_Pos;
			m_Pos.y += m_YVel;
			m_YVel += m_YAccel;
			
			if(m_Pos.y < m_YBottom) { 
				m_Timer = m_PauseBottom;
				m_State = ePlungerStates.PS_WAIT_BOTTOM;
			}
			else if(m_Pos.y > m_YTop) {
				m_Timer = m_PauseTop;
				m_State = ePlungerStates.PS_WAIT_TOP;
			}
		}
		break;
		
		case ePlungerStates.PS_WAIT_BOTTOM: {
			m_Pos.y = m_YBottom;
			transform.position = m_Pos;
			// m_Timer counts Updates, not seconds: a pause of 2 goes 1, 0, then -1, so the object
			// waits three frames before moving.
			m_Timer--;
			if(m_Timer < 0) {
				m_YAccel = m_LiftYAccel;
				m_YVel = m_LiftYVel;
				m_State = ePlungerStates.PS_LIFT;
			}
		}
		break;
		
		case ePlungerStates.PS_WAIT_TOP: {
			m_Pos.y = m_YTop;
			transform.position = m_Pos;
			m_Timer--;
			if(m_Timer < 0) {
				m_YAccel = m_DropYAccel;
				m_YVel = m_DropYVel;
				m_State = ePlungerStates.PS_FALL;
			}
		}
		break;
		
		}
	}
}
