// The host's part: starts level1 and plays it from typed commands, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game {
	public static void Start() {
		// Parsing and printing use the invariant culture, so "0.5" reads as a half and numbers
		// print with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The builder must be set before Engine.Start, because its Load calls it.
		Engine.builder = Level.Build;
		Engine.Start("level1");
	}

	public static void Main() {
		Start();
		// Reads commands until the input ends, when ReadLine gives null.
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	public static void Do(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines are skipped, and so are lines whose first word starts with #.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Only ArgumentException is caught, which comes from an unknown object name or a bad axis
		// value. The error is printed and reading goes on.
		try {
			switch (words[0]) {
				// A case whose when test fails falls to default, so "run" with a bad count prints
				// the unknown-command error. Words after the count are inputs.
				case "run" when words.Length > 1 && int.TryParse(words[1], out var frames): Run(frames, words.Skip(2)); break;
				case "set" when words.Length == 3 && float.TryParse(words[2], out var value): PlayerPrefs.SetFloat(words[1], value); break;
				// The name is the rest of the line after the command, so names with spaces work.
				// OnMouseDown goes to every MonoBehaviour on that object.
				case "click" when words.Length > 1: Engine.SendTo(Find(line.Substring(6).Trim()), "OnMouseDown"); break;
				case "show" when words.Length > 1: Show(Find(line.Substring(5).Trim())); break;
				case "prefs": foreach (var p in PlayerPrefs.all) Console.WriteLine($"{p.Key} = {p.Value}"); break;
				default: Console.WriteLine("error: unknown command or wrong words: " + line); break;
			}
		} catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
	}

	// Plays the frames holding the named buttons and keys; NAME=VALUE gives an axis its value.
	static void Run(int frames, IEnumerable<string> inputs) {
		// Words without = are held buttons or keys, "Horizontal=-1" sets that axis, and a bad
		// number throws ArgumentException. The set replaces whatever the last run held. Input.Hold
		// also clears the record of the frame before, so every held key counts as down on this
		// run's first frame. "run 0" only sets the input.
		var axes = new Dictionary<string, float>();
		var held = new List<string>();
		foreach (var input in inputs) {
			var parts = input.Split('=');
			if (parts.Length == 1) held.Add(input);
			else if (float.TryParse(parts[1], out var v)) axes[parts[0]] = v;
			else throw new ArgumentException("not a number: " + input);
		}
		Input.Hold(held, axes);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

	static void Show(GameObject o) {
		var t = o.transform;
		Console.WriteLine($"{o.name} at {t.position} rotation {t.eulerAngles} scale {t.localScale}");
		// Each component is printed by its kind. Any other component lists its public fields
		// through reflection, formatted by Format.
		foreach (var c in o.GetComponents<Component>()) {
			switch (c) {
				case Transform: break;
				case Renderer r: Console.WriteLine($"  {c.GetType().Name} enabled {r.enabled} " + string.Join(", ", r.material.values.Select(v => $"{v.Key} {v.Value}"))); break;
				case AudioSource s: Console.WriteLine($"  AudioSource {s.clip} volume {s.volume:F2} pitch {s.pitch:F2}"); break;
				case Animation a: Console.WriteLine("  Animation playing: " + string.Join(", ", a.Cast<AnimationState>().Where(s => a.IsPlaying(s.name)).Select(s => $"{s.name} at speed {s.speed}"))); break;
				case GUIText g: Console.WriteLine($"  GUIText \"{g.text}\" at {g.pixelOffset}"); break;
				default:
					var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => $"{f.Name}={Format(f.GetValue(c))}");
					Console.WriteLine($"  {c.GetType().Name} " + string.Join(" ", fields));
					break;
			}
		}
	}

	/// <summary>
	/// Destroyed Unity objects test false and print as none. Arrays print only their length, so 141
	/// decals show as [141].
	/// </summary>
	static string Format(object value) => value switch {
		null => "none",
		UnityEngine.Object u => u ? u.name : "none",
		Array a => $"[{a.Length}]",
		float f => f.ToString("0.###"),
		_ => value.ToString(),
	};
}
