// The typed commands: what the player, the engine's physics and the scene's PlayMaker graphs would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns one typed line into engine actions on the loaded scene; objects are looked up through
/// Scene.Get, so inactive objects and paths such as FTUp2/fire truck/FireRedL are found too.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Folds object names into single words, then switches on the first word joined with the word
	/// count, so "move Cube 1 2 3" selects "move/5"; a wrong count or an unparsable argument breaks
	/// out to the unknown-command message.
	/// </summary>
	public static void Run(string line)
	{
		List<string> w = new List<string>(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
		if (w.Count == 0) return;
		// an object's name may hold spaces (Main Camera, FTUp2/fire truck/FireRedL): the longest run of words that names one
		GameObject go = null, other = null;
		// key, wait and pref take no object; for the rest, Name folds a spaced name into word 1 so
		// the counts below hold. A lone word such as "show" leaves go null and matches no case.
		if (w[0] != "key" && w[0] != "wait" && w[0] != "pref" && w.Count > 1 && (go = Name(w, 1)) == null) { Console.WriteLine("no object named " + w[1]); return; }
		// This runs after the first name is folded, so the second object starts at word 2.
		if (w[0] == "collide" && w.Count > 2 && (other = Name(w, 2)) == null) { Console.WriteLine("no object named " + w[2]); return; }
		// Words past the method name are rejoined into one argument, so "send Cube Go Main Camera"
		// passes "Main Camera" whole.
		if (w[0] == "send" && w.Count > 4) w = new List<string> { w[0], w[1], w[2], string.Join(" ", w.GetRange(3, w.Count - 3)) };
		float f;
		switch (w[0] + "/" + w.Count)
		{
			// An argument is passed as the object of that name when one exists, otherwise as text;
			// an inactive object is only reported, since SendMessage would skip it anyway.
			case "send/3": case "send/4":
				if (!go.activeInHierarchy) Console.WriteLine(w[1] + " is inactive: the message is not sent");
				else if (w.Count == 3) go.SendMessage(w[2]);
				else go.SendMessage(w[2], Scene.Get(w[3]) ?? (object)w[3]);
				return;
			// The pressed key moves into Input.down during the Frame that follows, so GetKeyDown
			// is true for that one frame only.
			case "key/2":
				Engine.PressKey(w[1]);
				Engine.Frame();
				return;
			case "click/2":
				go.SendMessage("OnMouseDown");
				return;
			case "collide/3":
				// Both sides get OnCollisionEnter naming the other, with one contact at the
				// midpoint of their positions: (0,0,0) and (4,2,0) give (2,1,0).
				ContactPoint contact = new ContactPoint { point = (go.transform.position + other.transform.position) / 2f };
				go.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
				other.SendMessage("OnCollisionEnter", new Collision { gameObject = go, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
				return;
			case "move/5":
				float x, y, z;
				if (!Number(w[2], out x) || !Number(w[3], out y) || !Number(w[4], out z)) break;
				go.transform.position = new Vector3(x, y, z);
				return;
			case "active/3":
				if (w[2] != "true" && w[2] != "false") break;
				go.SetActive(w[2] == "true");
				return;
			case "wait/2":
				if (!Number(w[1], out f)) break;
				Engine.Run(f);
				return;
			case "var/3": case "var/4":
				Var(go, w);
				return;
			case "pref/2":
				Console.WriteLine(w[1] + " = " + PlayerPrefs.GetInt(w[1]));
				return;
			case "pref/3":
				int value;
				if (!int.TryParse(w[2], out value)) break;
				PlayerPrefs.SetInt(w[1], value);
				return;
			case "show/2":
				Show(go);
				return;
		}
		Console.WriteLine("unknown command: " + line.Trim());
	}

	/// <summary>
	/// Tries the longest run of words first, so "Main Camera" wins over "Main". On a hit those
	/// words become one, and ["show","Main","Camera"] becomes ["show","Main Camera"]. On a miss, w
	/// is left unchanged and null is returned.
	/// </summary>
	static GameObject Name(List<string> w, int at)
	{
		for (int n = w.Count - at; n > 0; n--)
		{
			GameObject go = Scene.Get(string.Join(" ", w.GetRange(at, n)));
			if (go == null) continue;
			w[at] = string.Join(" ", w.GetRange(at, n));
			w.RemoveRange(at + 1, n - 1);
			return go;
		}
		return null;
	}

	static bool Number(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	static void Var(GameObject go, List<string> w)
	{
		PlayMakerFSM fsm = go.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		if (fsm == null) { Console.WriteLine(w[1] + " has no FSM"); return; }
		// The value's form picks the variable's kind: an integer first, then true or false, then
		// an object name. So "7" always sets an int, even if an object is named 7.
		if (w.Count == 4)
		{
			int i;
			GameObject target = Scene.Get(w[3]);
			if (int.TryParse(w[3], out i)) fsm.FsmVariables.GetFsmInt(w[2]).Value = i;
			else if (w[3] == "true" || w[3] == "false") fsm.FsmVariables.GetFsmBool(w[2]).Value = w[3] == "true";
			else if (target != null) fsm.FsmVariables.GetFsmGameObject(w[2]).Value = target;
			else Console.WriteLine("no object named " + w[3]);
			return;
		}
		object v = fsm.FsmVariables.Find(w[2]);
		Console.WriteLine(w[1] + "." + w[2] + " = " + (v == null ? "(none)" : v));
	}

	static void Show(GameObject go)
	{
		Transform t = go.transform;
		Console.WriteLine(go.name + ": " + (go.activeSelf ? "active" : "inactive") + (go.activeSelf && !go.activeInHierarchy ? " (parent inactive)" : "")
			+ ", tag " + go.tag + ", position " + t.position + ", scale " + t.localScale + ", rotation " + t.eulerAngles
			+ (t.parent != null ? ", parent " + t.parent.name : "") + (t.GetChildCount() > 0 ? ", children " + Format(Children(t)) : ""));
		foreach (Component c in go.GetComponents(typeof(Component)))
		{
			if (c is Transform) continue;
			List<string> values = new List<string>();
			// Fields are gathered from the component's own type up to, but not including,
			// Component or MonoBehaviour. A Light thus shows Behaviour's enabled, while a script's
			// enabled is added below.
			for (Type type = c.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.Name.Contains("<")) values.Add(field.Name + "=" + Format(field.GetValue(c)));
			if (c is MonoBehaviour) values.Add("enabled=" + Format(((MonoBehaviour)c).enabled));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	static List<string> Children(Transform t)
	{
		List<string> names = new List<string>();
		for (int i = 0; i < t.GetChildCount(); i++) names.Add(t.GetChild(i).name);
		return names;
	}

	/// <summary>
	/// Strings are tested before IEnumerable, so they print quoted and not as characters. A
	/// destroyed object prints null through its bool conversion, and floats keep at most three
	/// decimals, so 2.50001 gives 2.5.
	/// </summary>
	static string Format(object value)
	{
		if (value == null) return "null";
		if (value is bool) return (bool)value ? "true" : "false";
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is string) return "\"" + value + "\"";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? value.ToString() : "null";
		if (value is IEnumerable)
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)value) items.Add(Format(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return value.ToString();
	}
}
