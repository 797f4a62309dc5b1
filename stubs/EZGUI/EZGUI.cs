// Stand-in for the EZ GUI add-on, not its code: the panels, controls and lists that the game's
// screens call, written from those calls. Controls keep their state (text, value, toggle state,
// animation and frame, hidden, size, texture) so the host can show it; a tap raises a control's
// value-changed delegates and invokes methodToInvoke on scriptWithMethodToInvoke.
using UnityEngine;

public interface IUIObject { }

public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>
/// Shows one child panel at a time: BringIn deactivates the panel shown before.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { Forwards, BACKWARD }

	public static UIPanelManager instance;

	GameObject shown;

	void Awake()
	{
		instance = this;
		foreach (Transform panel in transform)
			if (panel.gameObject.activeSelf)
				shown = panel.gameObject;
	}

	public void BringIn(string panelName)
	{
		GameObject panel = transform.Find(panelName).gameObject;
		if (shown != null && shown != panel)
			shown.SetActive(false);
		shown = panel;
		panel.SetActive(true);
	}

	public void Dismiss(MENU_DIRECTION direction)
	{
		if (shown != null)
			shown.SetActive(false);
		shown = null;
	}
}

public class UIPanel : MonoBehaviour { }

public class UIListItemContainer : MonoBehaviour { }

/// <summary>
/// Items go under the list's own "Mover" child.
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public float ScrollPosition;

	public void AddItem(GameObject item)
	{
		item.transform.parent = transform.Find("Mover");
	}
}

public class UIControl : MonoBehaviour, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	EZValueChangedDelegate valueChanged;

	public void AddValueChangedDelegate(EZValueChangedDelegate del) { valueChanged += del; }

	/// <summary>
	/// The player's tap.
	/// </summary>
	public void Tap()
	{
		OnTapped();
		if (valueChanged != null)
			valueChanged(this);
		if (scriptWithMethodToInvoke != null && methodToInvoke != "")
			Engine.Send(scriptWithMethodToInvoke, methodToInvoke);
	}

	protected virtual void OnTapped() { }
}

public class UIButton : UIControl
{
	public string Text = "";
	public float width;
	public float height;
	public Texture2D texture;
	public bool hidden;

	public void SetTexture(Texture2D tex) { texture = tex; }

	public void Hide(bool hide) { hidden = hide; }
}

/// <summary>
/// A tap moves on to the next state.
/// </summary>
public class UIStateToggleBtn : UIControl
{
	public string[] states = { "Normal", "Selected" };
	public int StateNum;

	public void SetToggleState(string stateName) { StateNum = System.Array.IndexOf(states, stateName); }

	protected override void OnTapped() { StateNum = (StateNum + 1) % states.Length; }
}

/// <summary>
/// One of a group: the radio buttons under the same parent.
/// </summary>
public class UIRadioBtn : UIControl
{
	bool isOn;

	public bool Value
	{
		get { return isOn; }
		set
		{
			if (value)
				foreach (UIRadioBtn other in transform.parent.GetComponentsInChildren<UIRadioBtn>())
					other.isOn = false;
			isOn = value;
		}
	}

	protected override void OnTapped() { Value = true; }
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class PackedSprite : MonoBehaviour
{
	public float width;
	public float height;
	public string animName = "";
	public int frame;
	public bool hidden;

	public void PlayAnim(string anim) { PlayAnim(anim, 0); }

	public void PlayAnim(string anim, int startFrame)
	{
		animName = anim;
		frame = startFrame;
	}

	public void Hide(bool hide) { hidden = hide; }

	public void SetSize(float newWidth, float newHeight)
	{
		width = newWidth;
		height = newHeight;
	}
}
