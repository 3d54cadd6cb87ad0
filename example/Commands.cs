/*
 * Turns one typed line into an action on the running scene and returns text for the console, or ""
 * when there is nothing to print. The first whitespace-separated word picks the command. UI
 * commands find their target by walking the live hierarchy from Host's root objects, skipping
 * anything inactive or scaled to zero, so only what a player could see can be clicked, held or
 * shown; find also searches hidden objects. Ended is the shared stop flag that the input loop
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The typed commands of a player, one a line. Only `wait` runs time, and `click` runs one frame after the click.
public static class Commands
{
	/// <summary>
	/// Set only by quit and read by the input loop; Scene.Build clears it so a rebuilt scene
	/// accepts commands again.
	/// </summary>
	public static bool Ended;
	/// <summary>
	/// Invariant culture keeps numbers as "0.5" both when parsing and when printing, whatever the
	/// machine locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static string Run(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "  key
		// Horizontal  -1 " gives ["key", "Horizontal", "-1"]; a null line acts as an empty one.
		string[] w = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// A blank line prints nothing.
		if (w.Length == 0) return "";
		// Words after the second are read only by key.
		string arg = w.Length > 1 ? w[1] : "";
		float value = 0;
		// A shown ad covers the whole screen: no touch reaches the game until it closes.
		bool covered = ChartboostSDK.Chartboost.isImpressionVisible();
		// Only pointer-style commands are blocked by an ad; show, key, wait, find and quit still
		// run.
		if (covered && (w[0] == "click" || w[0] == "hold" || w[0] == "release")) return "an ad covers the screen";
		switch (w[0])
		{
			case "show":
				return (covered ? "Ad: showing\n" : "") + Show();
			case "click":
				// Names are not unique in the scene, so the first visible match in hierarchy order
				// wins.
				Button b = Active<Button>(arg);
				if (b == null) return "no active button " + arg;
				// Invoking the UnityEvent calls the listeners directly, without checking the
				// Button's interactable state.
				b.onClick.Invoke();
				Host.Frame();
				return "";
			case "hold":
			case "release":
				// Both hold and release look the object up through its pointer-down handler;
				// release then calls the up handlers on that same object.
				GameObject p = (Active<IPointerDownHandler>(arg) as Component)?.gameObject;
				if (p == null) return "no active hold button " + arg;
				if (w[0] == "hold") foreach (IPointerDownHandler h in p.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(null));
				else foreach (IPointerUpHandler h in p.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(null));
				return "";
			case "key":
				// key needs both the axis and a number: "key Horizontal -1" passes -1 to the axis.
				if (w.Length < 3 || !float.TryParse(w[2], NumberStyles.Float, Inv, out value)) return "usage: key AXIS VALUE";
				// For space, any nonzero value presses the key and "key space 0" releases it.
				if (arg == "Horizontal" || arg == "Vertical") Input.SetAxis(arg, value);
				else if (arg.ToLowerInvariant() == "space") Input.SetKey(KeyCode.Space, value != 0);
				else return "unknown key " + arg;
				return "";
			case "wait":
				// "wait 0" is accepted; negative or unparsable seconds are rejected.
				if (!float.TryParse(arg, NumberStyles.Float, Inv, out value) || value < 0) return "usage: wait SECONDS";
				Host.Run(value);
				return "";
			case "find":
				// Hidden objects are searched too; the stable sort puts active matches first and
				// otherwise keeps hierarchy order.
				GameObject g = All(false).Where(o => o.name == arg).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
				if (g == null) return "no object " + arg;
				Vector3 pos = g.transform.position;
				// Position is shown to one decimal and the Y rotation in whole degrees.
				return string.Format(Inv, "{0}: {1}, position ({2:0.0}, {3:0.0}, {4:0.0}), facing {5:0}", arg,
					g.activeInHierarchy ? "active" : "inactive", pos.x, pos.y, pos.z, g.transform.eulerAngles.y);
			case "quit":
				Host.Quit();
				// Setting Ended lets the input loop stop after this line.
				Ended = true;
				return "";
			default:
				return "unknown command " + w[0];
		}
	}

	// Active, visible objects in hierarchy order: each Text as `name: text`, Button as `[name]`, Slider as `name: value`.
	static string Show()
	{
		var sb = new StringBuilder();
		foreach (GameObject g in All(true))
		{
			if (g.GetComponent<Button>() != null) sb.AppendLine("[" + g.name + "]");
			Text t = g.GetComponent<Text>();
			// A disabled Text prints nothing, but its object's other components and its children
			// are still listed.
			if (t != null && t.enabled) sb.AppendLine(g.name + ": " + t.text);
			Slider s = g.GetComponent<Slider>();
			if (s != null) sb.AppendLine(g.name + ": " + s.value.ToString("0.00", Inv));
		}
		// TrimEnd drops the final line break, so an empty screen returns "".
		return sb.ToString().TrimEnd();
	}

	static T Active<T>(string name) where T : class
	{
		// Only visible objects qualify; GetComponent also works with an interface type such as
		// IPointerDownHandler.
		return All(true).Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	static IEnumerable<GameObject> All(bool visibleOnly)
	{
		// ToArray takes a snapshot of the roots before the lazy walk starts, so the walk covers
		// the roots as they were at its start.
		foreach (GameObject root in Host.RootObjects.ToArray())
			foreach (GameObject g in Tree(root.transform, visibleOnly))
				yield return g;
	}

	// Visible: active, and not scaled to nothing by a tween.
	static IEnumerable<GameObject> Tree(Transform t, bool visibleOnly)
	{
		// A hidden object cuts off its whole subtree; only the object's own X or Y scale is
		// tested.
		if (visibleOnly && (!t.gameObject.activeInHierarchy || t.localScale.x == 0 || t.localScale.y == 0)) yield break;
		yield return t.gameObject;
		// Depth-first and parent before children, which gives the hierarchy order that Show and
		// Active rely on.
		foreach (Transform c in t)
			foreach (GameObject g in Tree(c, visibleOnly))
				yield return g;
	}
}
