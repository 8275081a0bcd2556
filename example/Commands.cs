// Example host: the typed commands that stand in for the player's fingers, the device and the other players (no device or network here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands
{
	/// <summary>
	/// Sink for every line of command feedback, including help and errors; assigning another action
	/// sends the output elsewhere.
	/// </summary>
	public static Action<string> Print = Console.WriteLine;
	/// <summary>
	/// Set only by the quit command and cleared only by Reset.
	/// </summary>
	public static bool Quitting;
	/// <summary>
	/// Ids of touches still held down by drag; they stay down until release lifts them all, while
	/// tap lifts its own touch before returning and never adds here.
	/// </summary>
	static readonly List<int> fingers = new List<int>();
	/// <summary>
	/// Numbers always parse with a dot as the decimal separator, whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	// A fresh start (Game.Setup): no finger down, not quitting.
	public static void Reset()
	{
		fingers.Clear();
		Quitting = false;
	}

	public static void Run(string line)
	{
		// Splitting drops repeated spaces, so "drag  Stick 1 2" gives the words drag, Stick, 1 and
		// 2.
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		// Everything after the command word, with its inner spaces kept, so names with spaces
		// work; "gui  Start Game " gives "Start Game".
		string rest = line.Trim().Substring(a[0].Length).Trim();
		try
		{
			switch (a[0])
			{
				case "load":
					int index;
					// A whole number loads the scene at that build index ("load 2"); any other
					// text loads the scene by name.
					if (int.TryParse(rest, out index)) Application.LoadLevel(index); else Application.LoadLevel(rest);
					StandIn.Step();
					break;
				case "wait": StandIn.Run(F(a[1])); break;
				case "tap": Tap(rest); break;
				// The dragged finger stays down after the command; release lifts it.
				case "drag": Drag(a[1], F(a[2]), F(a[3])); break;
				case "release":
					// Lifts every finger left down by drag, then empties the list so Finger can
					// hand out ids from 0 again.
					foreach (int id in fingers) StandIn.TouchUp(id);
					fingers.Clear();
					StandIn.Step();
					break;
				case "gui":
					if (!StandIn.ClickButton(rest)) Print("no button \"" + rest + "\" drawn");
					StandIn.Step();
					break;
				case "type": StandIn.TypeText(rest); StandIn.Step(); break;
				case "tilt": StandIn.Tilt(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
				// The axis name is every word between the command and the last word; "axis Mouse X
				// 0.5" sets "Mouse X" to 0.5.
				case "axis": StandIn.SetAxis(string.Join(" ", a, 1, a.Length - 2), F(a[a.Length - 1])); break;
				case "pause": StandIn.Pause(true); break;
				case "resume": StandIn.Pause(false); break;
				case "show": Show(rest); break;
				case "screen": Screen(); break;
				case "prefs": foreach (string p in StandIn.PrefsLines()) Print(p); break;
				case "net":
					// A word other than off, on or drop does nothing.
					if (a[1] == "off") PhotonCloud.Reachable = false;
					else if (a[1] == "on") PhotonCloud.Reachable = true;
					else if (a[1] == "drop") PhotonCloud.Drop();
					break;
				case "peer": Peer(a); break;
				case "quit": Quitting = true; break;
				case "help":
					Print("load SCENE | wait S | tap NAME | drag NAME DX DY | release | gui TEXT | type TEXT | tilt X Y Z | axis NAME V");
					Print("pause | resume | show NAME | screen | prefs | net off|on|drop | peer room NAME N [LOCATION] | peer join NAME | peer leave NAME");
					Print("peer spawn PREFAB SPOT [OWNER [DATA...]] | peer move ID X Y Z [STATE] | quit");
					break;
				default: Print("unknown command: " + a[0] + " (help lists them)"); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Print("bad arguments: " + line);
		}
	}

	/// <summary>
	/// Throws FormatException on text that is not a number, which Run reports as bad arguments.
	/// </summary>
	static float F(string s) { return float.Parse(s, inv); }

	// The active object of that name; one that the camera sees on screen wins over others.
	public static GameObject Find(string name)
	{
		// Returns the first on-screen match as soon as it is reached; otherwise the first active
		// match in All's order, or null.
		GameObject found = null;
		foreach (GameObject go in All())
		{
			if (go.name != name || !go.activeInHierarchy) continue;
			if (OnScreen(go)) return go;
			if (found == null) found = go;
		}
		return found;
	}

	/// <summary>
	/// Falls back to inactive objects, so show can inspect objects that tap and drag cannot reach.
	/// </summary>
	static GameObject FindAny(string name)
	{
		GameObject go = Find(name);
		if (go != null) return go;
		foreach (GameObject g in All()) if (g.name == name) return g;
		return null;
	}

	// Every scene object under an active root, inactive children too.
	static List<GameObject> All()
	{
		// Climbs from each found Transform to its root and keeps each root once, because many
		// transforms share a root.
		var roots = new List<Transform>();
		foreach (Object o in Object.FindObjectsOfType(typeof(Transform)))
		{
			Transform t = (Transform)o;
			while (t.parent != null) t = t.parent;
			if (!roots.Contains(t)) roots.Add(t);
		}
		var list = new List<GameObject>();
		// Depth-first, parent before children and children in sibling order; this order decides
		// which same-named object Find returns.
		foreach (Transform r in roots) Walk(r, list);
		return list;
	}

	static void Walk(Transform t, List<GameObject> list)
	{
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), list);
	}

	static bool OnScreen(GameObject go)
	{
		Vector2 p = StandIn.ScreenPoint(go);
		// The bounds are inclusive, so a point exactly on the screen edge counts as on screen.
		return p.x >= 0 && p.y >= 0 && p.x <= UnityEngine.Screen.width && p.y <= UnityEngine.Screen.height;
	}

	static int Finger()
	{
		// Lowest id no held finger uses; with fingers 0 and 1 held by drags, the next touch gets
		// 2.
		int id = 0;
		while (fingers.Contains(id)) id++;
		return id;
	}

	static void Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) { Print("no active object " + name); return; }
		// A finger reaches only what is on screen (as `screen` lists it).
		if (!OnScreen(go)) { Print(name + " is not on screen"); return; }
		// Press and release fall in separate steps, so the receiver sees the touch begin before it
		// ends.
		int id = Finger();
		StandIn.TouchDown(id, StandIn.ScreenPoint(go));
		StandIn.Step();
		StandIn.TouchUp(id);
		StandIn.Step();
	}

	static void Drag(string name, float dx, float dy)
	{
		GameObject go = Find(name);
		if (go == null) { Print("no active object " + name); return; }
		int id = Finger();
		// Registered so release can lift it later and no other touch reuses its id meanwhile.
		fingers.Add(id);
		Vector2 p = StandIn.ScreenPoint(go);
		StandIn.TouchDown(id, p);
		StandIn.Step();
		// Five moves, each a fifth further along; with dx 10 the finger sits 2, 4, 6, 8 and 10
		// screen units from its start.
		for (int i = 1; i <= 5; i++)
		{
			StandIn.TouchMove(id, p + new Vector2(dx, dy) * (i / 5f));
			StandIn.Step();
		}
	}

	static void Show(string name)
	{
		GameObject go = FindAny(name);
		if (go == null) { Print("no object " + name); return; }
		Transform t = go.transform;
		Print(go.name + ": active " + go.activeInHierarchy + " (self " + go.activeSelf + "), tag " + go.tag
			+ ", position " + t.position + ", angles " + t.eulerAngles);
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
		{
			var parts = new List<string>();
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				// Skips fields declared by the engine's own classes, leaving the script's own
				// public fields.
				if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				string v = Value(f.GetValue(b), true);
				// Fields whose type Value cannot print are left out of the line.
				if (v != null) parts.Add(f.Name + "=" + v);
			}
			Print("  " + b.GetType().Name + (b.enabled ? "" : " (disabled)") + ": " + string.Join(", ", parts));
		}
	}

	static string Value(object v, bool allowArray)
	{
		if (v == null) return "null";
		// A destroyed Unity object compares equal to null only through Unity's overloaded ==,
		// hence the cast before comparing.
		if (v is Object) return (Object)v == null ? "null" : ((Object)v).name;
		// Newlines are escaped so each script stays on one printed line.
		if (v is string) return "\"" + ((string)v).Replace("\n", "\\n") + "\"";
		// At most three decimals: 1.23456 prints as 1.235, and 2 prints as 2.
		if (v is float) return ((float)v).ToString("0.###", inv);
		if (v is double) return ((double)v).ToString("0.###", inv);
		if (v is bool || v is int || v is Enum || v is Vector2 || v is Vector3 || v is Quaternion || v is Color || v is Rect)
			return Convert.ToString(v, inv);
		// Arrays print only one level deep; a nested array or any element Value cannot print
		// leaves out the whole field.
		if (v is Array && allowArray)
		{
			var items = new List<string>();
			foreach (object o in (Array)v)
			{
				string s = Value(o, false);
				if (s == null) return null;
				items.Add(s);
			}
			return "[" + string.Join(", ", items) + "]";
		}
		return null;
	}

	static void Screen()
	{
		foreach (string item in StandIn.GUIItems) Print("GUI " + item);
		foreach (Object o in Object.FindObjectsOfType(typeof(TextMesh)))
		{
			TextMesh tm = (TextMesh)o;
			if (!string.IsNullOrEmpty(tm.text)) Print("Text " + tm.name + ": " + tm.text.Replace("\n", " | "));
		}
		var buttons = new List<string>();
		foreach (Object o in Object.FindObjectsOfType(typeof(TouchReceiver)))
		{
			GameObject go = ((TouchReceiver)o).gameObject;
			// Names only on-screen buttons, each once, even when several objects share a name.
			if (OnScreen(go) && !buttons.Contains(go.name)) buttons.Add(go.name);
		}
		Print("Buttons: " + string.Join(" ", buttons));
	}

	static void Peer(string[] a)
	{
		switch (a[1])
		{
			case "room":
				// A location makes it a room of that location's lobby (the version its scripts connect with); else every lobby's.
				PhotonCloud.AddRoom(a[2], int.Parse(a[3]), 10, a.Length > 4 ? Utils.gameVersion + "_" + a[4] : null);
				break;
			case "join": PhotonCloud.PeerJoin(a[2]); break;
			case "leave": PhotonCloud.PeerLeave(a[2]); break;
			case "spawn":
				GameObject spot = Find(a[3]);
				if (spot == null) { Print("no active object " + a[3]); return; }
				// Data after the owner is the instantiation data (the master's wind object: direction, max, min),
				// else the spot's name, as PlayerManagerNET reads it.
				object[] data = { spot.name };
				if (a.Length > 5)
				{
					data = new object[a.Length - 5];
					// A word containing a dot becomes a float, any other an int; "peer spawn
					// Glider SpawnSpot1 Bob 1.5 30 5" gives data 1.5, 30 and 5 with owner Bob.
					for (int i = 5; i < a.Length; i++) data[i - 5] = a[i].Contains(".") ? (object)F(a[i]) : int.Parse(a[i]);
				}
				GameObject go = PhotonCloud.PeerSpawn(a[2], spot.transform.position, spot.transform.rotation, a.Length > 4 ? a[4] : "Peer", data);
				// The printed view id is what "peer move" expects.
				if (go != null) Print("peer spawned " + go.name + ", view " + go.GetComponent<PhotonView>().viewID.ID);
				break;
			case "move":
				int id = int.Parse(a[2]);
				bool found = false;
				// A world position; each matching view is sent it as an offset from that view's
				// current position.
				Vector3 pos = new Vector3(F(a[3]), F(a[4]), F(a[5]));
				foreach (Object o in Object.FindObjectsOfType(typeof(PhotonView)))
				{
					PhotonView v = (PhotonView)o;
					// PlayerManagerNET reads: offset from its own position, rotation, velocity, state bits.
					if (v.viewID.ID != id) continue;
					found = true;
					// No rotation, no velocity, and state bits 0 unless a sixth word gives them.
					PhotonCloud.PeerState(id, pos - v.transform.position, Quaternion.identity, Vector3.zero, a.Length > 6 ? int.Parse(a[6]) : 0);
				}
				if (!found) Print("no view " + id);
				break;
		}
	}
}
