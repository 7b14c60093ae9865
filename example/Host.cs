// The host's part at run time: the frame loop at a fixed step and the player's input actions.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Host
{
	public static float Dt = 1f / 30f;
	public static Action<string> Out = Console.WriteLine;
	// Where relative paths in actions start (the action file's folder).
	public static string BaseDir = ".";
	public static bool Booted;

	// Registers the scenes and loads the first one (the logo); fresh wipes the saved data first.
	public static void Boot(bool fresh)
	{
		if (fresh)
		{
			PlayerPrefs.DeleteAll();
		}
		Engine.Reset();
		// A fixed seed: the same actions give the same game.
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		Application.LoadLevel(0);
		Booted = true;
		Frames(1);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Step(Dt);
		}
	}

	public static void Wait(float seconds)
	{
		Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / Dt)));
	}

	// Actions: send <object> <Message> [arg] | click <object> | drag <object> <dx> | tap <x> <y> | tapat <object>
	// | type <object> <text> | show <object> <member>... | key <KeyCode> | mouse <x> <y> | mouse <object> | axis <name> <value>
	// | pause <bool> | screen <w> <h> | wait <seconds> | load <scene> | prefs | fresh | obb <folder> | # comment
	// (fresh: start as a new player, the saved data wiped; obb: the device's expansion folder, set before the start)
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		Out("> " + line);
		List<string> words = Split(line);
		string verb = words[0];
		words.RemoveAt(0);
		switch (verb)
		{
		case "fresh":
			Boot(true);
			return;
		case "prefs":
			Out(File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "(no saved data)");
			return;
		case "obb":
			GooglePlayDownloader.ExpansionFolder = Path.GetFullPath(Path.Combine(BaseDir, words[0]));
			return;
		case "wait":
			Wait(ParseFloat(words[0]));
			return;
		case "send":
			object arg = words.Count > 2 ? Arg(words[words.Count - 1]) : null;
			if (arg != null)
			{
				words.RemoveAt(words.Count - 1);
			}
			string msg = words[words.Count - 1];
			words.RemoveAt(words.Count - 1);
			GameObject target = Find(string.Join(" ", words));
			if (target != null)
			{
				if (arg == null) target.SendMessage(msg); else target.SendMessage(msg, arg);
			}
			break;
		case "click":
			GameObject button = Find(string.Join(" ", words));
			if (button != null && !UICamera.Click(button))
			{
				Out("  (the click does not reach " + button.name + ")");
			}
			break;
		case "drag":
			float dx = ParseFloat(words[words.Count - 1]);
			words.RemoveAt(words.Count - 1);
			UICamera.Drag(Find(string.Join(" ", words)), new Vector2(dx, 0f));
			break;
		case "tap":
			FingerGestures.Tap(new Vector2(ParseFloat(words[0]), ParseFloat(words[1])));
			break;
		case "tapat":
			Vector2 p;
			if (At(words, "tap", out p))
			{
				FingerGestures.Tap(p);
			}
			break;
		case "type":
			GameObject field = Find(words[0]);
			if (field != null)
			{
				field.GetComponent<UIInput>().text = string.Join(" ", words.GetRange(1, words.Count - 1));
			}
			break;
		case "show":
			Show(Find(words[0]), words.GetRange(1, words.Count - 1));
			return;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[0]));
			break;
		case "mouse":
			float mx;
			if (words.Count == 2 && float.TryParse(words[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mx))
			{
				Engine.SetMouse(new Vector3(mx, ParseFloat(words[1]), 0f));
			}
			else if (At(words, "mouse", out p))
			{
				Engine.SetMouse(p);
			}
			break;
		case "axis":
			Engine.SetAxis(words[0], ParseFloat(words[1]));
			break;
		case "load":
			Application.LoadLevel(words[0]);
			break;
		case "pause":
			Engine.Pause(bool.Parse(words[0]));
			break;
		case "screen":
			Engine.SetScreen((int)ParseFloat(words[0]), (int)ParseFloat(words[1]));
			break;
		default:
			Out("  unknown action " + verb);
			return;
		}
		Frames(1);
	}

	// Prints members (fields or properties, a.b for a member's member) of the object's components or its own.
	public static void Show(GameObject go, List<string> members)
	{
		if (go == null)
		{
			return;
		}
		foreach (string m in members)
		{
			foreach (object o in new List<object>(go.GetComponents<Component>()) { go })
			{
				object v = o;
				foreach (string part in m.Split('.'))
				{
					System.Reflection.MemberInfo[] mi = v == null ? new System.Reflection.MemberInfo[0] : v.GetType().GetMember(part);
					v = mi.Length == 0 ? o : mi[0] is System.Reflection.FieldInfo field ? field.GetValue(v) : ((System.Reflection.PropertyInfo)mi[0]).GetValue(v);
					if (mi.Length == 0) break;
				}
				if (v == o) continue;
				Out("  " + go.name + "." + m + " = " + v);
				break;
			}
		}
	}

	// A name or path of an active object.
	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Out("  no active object " + name);
		}
		return go;
	}

	// Where the main camera shows an object: its collider's centre (a unit's body) or its position.
	public static Vector2 ScreenPoint(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		Vector3 p = Camera.main.WorldToScreenPoint(box != null ? go.transform.TransformPoint(box.center) : go.transform.position);
		return new Vector2(p.x, p.y);
	}

	// The screen point of the object the words name, said in the log as "<what> at x y".
	static bool At(List<string> words, string what, out Vector2 p)
	{
		GameObject go = Find(string.Join(" ", words));
		p = go != null ? ScreenPoint(go) : default(Vector2);
		if (go != null)
		{
			Out("  " + what + " at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y));
		}
		return go != null;
	}

	static float ParseFloat(string s)
	{
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static object Arg(string s)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(s, out i)) return i;
		if (float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(s, out b)) return b;
		return null;
	}

	// Words, or "quoted words" as one.
	static List<string> Split(string line)
	{
		List<string> r = new List<string>();
		int i = 0;
		while (i < line.Length)
		{
			if (line[i] == ' ')
			{
				i++;
				continue;
			}
			int end;
			if (line[i] == '"')
			{
				end = line.IndexOf('"', i + 1);
				if (end < 0) end = line.Length;
				r.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
			}
			else
			{
				end = line.IndexOf(' ', i);
				if (end < 0) end = line.Length;
				r.Add(line.Substring(i, end - i));
				i = end;
			}
		}
		return r;
	}
}
