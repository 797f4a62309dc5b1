/// <summary>
/// States of a Plunger_JH door.
/// </summary>
public enum ePlungerStates {
	PS_INIT,
	PS_FALL,
	PS_LIFT,
	PS_WAIT_BOTTOM,
	PS_WAIT_TOP,
	PS_SETTLED
}
