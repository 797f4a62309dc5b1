/*
 * Drives the game from text commands, one per line. The constructor resets the engine, clears the
 * billing events, loads saved prefs, registers the scenes and loads Preloader. Execute then splits
 * each line into a verb and its arguments for Command. Most commands act on an object that Find
 * resolves by path and then advance one frame, so their effects show before the next line is read.
 * Results and complaints go to the shared output writer, argument errors are caught per line and
 * echoed with a leading '?', and Execute returns false once the engine has stopped.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the scenes, runs frames and feeds the player's commands, one a
/// line (see the README for the list).
/// </summary>
public class GameHost
{
	readonly TextWriter output;

	public GameHost(string prefsFile, TextWriter output)
	{
		this.output = output;
		// The engine's log lines go to the same writer as command output, so both appear
		// interleaved in order.
		Debug.output = output;
		Engine.Reset();
		// A fresh start of the program: the billing plug-in's listeners from an earlier run are gone.
		IABAndroidManager.billingSupportedEvent = null;
		IABAndroidManager.purchaseSignatureVerifiedEvent = null;
		IABAndroidManager.purchaseSucceededEvent = null;
		IABAndroidManager.purchaseFailedEvent = null;
		IABAndroidManager.purchaseCancelledEvent = null;
		// Prefs are loaded before any scene is built, and Register must run before LoadScene so
		// that "Preloader" and the Resources entries exist when the first scene is built.
		PlayerPrefs.Load(prefsFile);
		Scenes.Register(Path.Combine(AppContext.BaseDirectory, "art"));
		Engine.LoadScene("Preloader");
	}

	public void Frames(int count)
	{
		// Stops early if a command or a script quits the engine, so "frames 100" after a quit runs
		// none.
		for (int i = 0; i < count && !Engine.Stopped; i++)
			Engine.Step();
	}

	/// <summary>
	/// Runs one command; false once the game has quit.
	/// </summary>
	public bool Execute(string line)
	{
		// A null separator splits on any whitespace; blank lines and lines starting with '#' are
		// skipped as comments and keep the game running.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		try
		{
			return Command(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			output.WriteLine("? " + line.Trim() + " (" + e.Message + ")");
			return true;
		}
	}

	bool Command(string verb, string[] args)
	{
		switch (verb)
		{
		case "frames":
			Frames(int.Parse(args[0]));
			break;
		case "seconds":
			// Seconds become whole fixed steps: with a step of 0.02, "seconds 1.5" gives
			// Math.Round(75) = 75 frames.
			Frames((int)Math.Round(Number(args[0]) / Engine.FixedStep));
			break;
		case "tap":
			Tap(Find(Joined(args)));
			break;
		case "send":
			Send(Find(args[0]), args[1], args.Length > 2 ? Value(args[2]) : null);
			break;
		case "touch":
			// The phase name is matched case-insensitively, so "began" works; the touch is set,
			// then one frame lets scripts read it.
			Input.SetTouch(0, (TouchPhase)Enum.Parse(typeof(TouchPhase), args[0], true), Number(args[1]), Number(args[2]));
			Frames(1);
			break;
		case "back":
			Input.PressKey(KeyCode.Escape);
			Frames(1);
			break;
		case "contact":
			Contact(Find(args[0]), args.Length > 1 ? args[1] : "enter");
			break;
		case "move":
			Find(args[0]).transform.position = new Vector3(Number(args[1]), Number(args[2]), args.Length > 3 ? Number(args[3]) : 0);
			Frames(1);
			break;
		case "show":
			Show(Find(Joined(args)));
			break;
		case "prefs":
			output.WriteLine("AudioListener.volume = " + AudioListener.volume);
			foreach (var pair in PlayerPrefs.All)
				output.WriteLine(pair.Key + " = " + pair.Value);
			break;
		case "quit":
			Engine.Quit();
			break;
		default:
			output.WriteLine("? unknown command '" + verb + "'");
			break;
		}
		// Every command reports whether the engine still runs, so "quit" makes Execute return
		// false.
		return !Engine.Stopped;
	}

	static string Joined(string[] args) { return string.Join(" ", args); }

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Types the optional third word of "send": "3" becomes an int, "0.5" a float, anything else
	/// stays a string.
	/// </summary>
	static object Value(string text)
	{
		int whole;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
			return whole;
		float number;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			return number;
		return text;
	}

	/// <summary>
	/// A path of names from any object in the scene (active ones first, inactive too); "#N" is the
	/// Nth child, so list rows are "MissionSelect/List/Mover/#0/Button"; '+' stands for a space.
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Replace('+', ' ').Split('/');
		// Active matches sort first; OrderBy is stable, so among equals the engine's scene order
		// decides, and only the first match is used as the root.
		GameObject[] named = Engine.SceneObjects().Where(go => go.name == parts[0]).OrderBy(go => go.activeInHierarchy ? 0 : 1).ToArray();
		if (named.Length == 0)
			throw new ArgumentException("no object '" + parts[0] + "'");
		Transform at = named[0].transform;
		foreach (string part in parts.Skip(1))
		{
			// "#2" takes the third child by index; an index past the end throws from the child
			// list, which Execute reports.
			at = part.StartsWith("#") ? at.GetChild(int.Parse(part.Substring(1))) : at.Find(part);
			if (at == null)
				throw new ArgumentException("no '" + part + "' in '" + path + "'");
		}
		return at.gameObject;
	}

	void Tap(GameObject target)
	{
		UIControl control = target.GetComponent<UIControl>();
		UIButton button = control as UIButton;
		// Only shown controls are tapped: active in the hierarchy and, for a UIButton, not hidden;
		// either way one frame still runs.
		if (control == null || !target.activeInHierarchy || (button != null && button.hidden))
			output.WriteLine("(" + target.name + " is not a shown control)");
		else
			control.Tap();
		Frames(1);
	}

	void Send(GameObject target, string method, object arg)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			Engine.Send(script, method, arg);
		Frames(1);
	}

	void Contact(GameObject target, string phase)
	{
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		if (ball == null)
			output.WriteLine("(no ball in play)");
		else
			Engine.Contact(ball, target, char.ToUpper(phase[0]) + phase.Substring(1));
		Frames(1);
	}

	void Show(GameObject target)
	{
		output.WriteLine(target.name + ": active=" + target.activeInHierarchy + " (self " + target.activeSelf + ") position=" + target.transform.position);
		foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(f => f.Name + "=" + Format(f.GetValue(component)));
			Behaviour behaviour = component as Behaviour;
			string state = behaviour != null && !behaviour.enabled ? "(disabled) " : "";
			output.WriteLine("  " + component.GetType().Name + ": " + state + string.Join(", ", fields));
		}
	}

	static string Format(object value)
	{
		if (value is UnityEngine.Object)
		{
			Material material = value as Material;
			if (material != null && material.properties.Count > 0)
				return material.name + "{" + string.Join(" ", material.properties.Select(p => p.Key + "=" + Format(p.Value))) + "}";
			// A destroyed object equals null through the overloaded operator, so it prints as
			// "null" rather than its name.
			return (UnityEngine.Object)value == null ? "null" : value.ToString();
		}
		if (value is IEnumerable && !(value is string))
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Take(12).Select(Format)) + "]";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
