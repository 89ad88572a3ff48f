// Stand-in for Unity's API, written from what these scripts call: the player loop, time, input,
// prefs, level loading, and what the engine shows (sounds, animations, spawns, labels, prints),
// each printed as one line. Engine is the stand-in's own door for the host part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	// Set by the host part: builds the named level.
	public static Action<string> builder;
	static int frame;
	internal static bool loading;
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Object> destroyQueue = new List<Object>();
	internal static string pendingLevel;
	static readonly List<(MonoBehaviour owner, IEnumerator routine, float resume)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
	static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	internal static IEnumerable<GameObject> Scene => objects.Where(o => o.inScene).ToList();
	static IEnumerable<MonoBehaviour> Behaviours => Scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

	public static void Log(string line) => Console.WriteLine($"f{frame} {line}");

	// Starts a new game: no objects, no prefs, time at zero; then loads the level.
	public static void Start(string level) {
		// Prefs are erased at each start, unlike Unity, where they persist between sessions.
		PlayerPrefs.DeleteAll();
		frame = 0;
		Time.time = 0;
		Load(level);
	}

	static void Load(string level) {
		foreach (var o in objects.ToList()) DestroyNow(o);
		objects.Clear();
		coroutines.Clear();
		Physics.touching.Clear();
		Application.loadedLevelName = level;
		Log("load " + level);
		loading = true;
		try { builder(level); } finally { loading = false; }
		foreach (var b in Behaviours) Awaken(b);
	}

	internal static void Awaken(MonoBehaviour b) {
		if (b.awoken) return;
		b.awoken = true;
		Send(b, "Awake");
		Send(b, "Main");
	}

	public static void Frame() {
		frame++;
		foreach (var b in Behaviours.Where(b => !b.started && b.enabled)) { b.started = true; Send(b, "Start"); }
		// FixedUpdate runs exactly once per frame, whereas Unity may run it zero or several times
		// in a frame.
		Each("FixedUpdate");
		Physics.Step();
		Each("Update");
		foreach (var c in coroutines.Where(c => c.resume <= Time.time).ToList()) {
			coroutines.Remove(c);
			if (c.owner) Resume(c.owner, c.routine);
		}
		foreach (var a in Scene.SelectMany(o => o.GetComponents<Animation>())) a.Advance();
		Each("LateUpdate");
		Each("OnGUI");
		foreach (var o in destroyQueue.ToList()) DestroyNow(o);
		destroyQueue.Clear();
		Input.EndFrame();
		Time.time += Time.deltaTime;
		if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; Load(level); }
	}

	static void Each(string message) {
		foreach (var b in Behaviours) if (b && b.started && b.enabled) Send(b, message);
	}

	// Calls the named message, public or private, as Unity does; an error is printed and play goes on.
	internal static void Send(MonoBehaviour b, string message, params object[] args) {
		var type = b.GetType();
		if (!messages.TryGetValue((type, message), out var method))
			messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null || !b) return;
		try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
		catch (TargetInvocationException e) { Log($"error in {type.Name}.{message}: {e.InnerException?.GetType().Name}: {e.InnerException?.Message}"); }
	}

	public static void SendTo(GameObject o, string message, params object[] args) {
		foreach (var b in o.GetComponents<MonoBehaviour>()) Send(b, message, args);
	}

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(owner, routine);

	static void Resume(MonoBehaviour owner, IEnumerator routine) {
		try {
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		} catch (Exception e) { Log($"error in {owner.GetType().Name} coroutine: {e.GetType().Name}: {e.Message}"); }
	}

	internal static void DestroyNow(Object o) {
		if (!o) return;
		if (o is GameObject g) {
			if (g.inScene) Log("destroy " + g.name);
			g.transform.parent?.children.Remove(g.transform);
			DestroyTree(g);
		} else if (o is Component c) {
			if (c.gameObject.inScene) Log($"destroy {c.GetType().Name} on {c.name}");
			Disable(c);
			c.gameObject.components.Remove(c);
		} else o.destroyed = true;
	}

	static void DestroyTree(GameObject g) {
		foreach (var child in g.transform.children.ToList()) DestroyTree(child.gameObject);
		foreach (var c in g.components.ToList()) Disable(c);
		g.destroyed = true;
		objects.Remove(g);
	}

	static void Disable(Component c) {
		if (c is MonoBehaviour b && b.enabled && b.awoken) Send(b, "OnDisable");
		c.destroyed = true;
	}

	// Clones an object with its children and components; references that pointed inside the
	// original point to the matching parts of the clone.
	internal static Object Clone(Object original, Vector3 position, Quaternion rotation) {
		if (original is Component c) {
			var copy = (GameObject)Clone(c.gameObject, position, rotation);
			return copy.components[c.gameObject.components.IndexOf(c)];
		}
		var map = new Dictionary<Object, Object>();
		var root = CloneTree((GameObject)original, null, map);
		root.name += "(Clone)";
		root.transform.position = position;
		root.transform.rotation = rotation;
		foreach (var component in map.Values.OfType<Component>()) Remap(component, map);
		Log($"spawn {root.name} at {position}");
		if (!loading) foreach (var b in map.Values.OfType<MonoBehaviour>().ToList()) Awaken(b);
		return root;
	}

	static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
		var copy = new GameObject(original.name) { tag = original.tag, hideFlags = original.hideFlags };
		map[original] = copy;
		map[original.transform] = copy.transform;
		copy.transform.SetParent(parent, false);
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		copy.transform.localScale = original.transform.localScale;
		foreach (var c in original.components.Where(c => c is not Transform && c)) {
			var cc = c.Copy();
			cc.gameObject = copy;
			if (cc is MonoBehaviour b) b.awoken = b.started = false;
			copy.components.Add(cc);
			map[c] = cc;
		}
		foreach (var child in original.transform.children.Where(t => t)) CloneTree(child.gameObject, copy.transform, map);
		return copy;
	}

	static void Remap(Component component, Dictionary<Object, Object> map) {
		for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
			foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				var value = field.GetValue(component);
				if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
				else if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e))) {
					var copy = (Object[])array.Clone();
					for (int i = 0; i < copy.Length; i++) if (copy[i] is not null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
					field.SetValue(component, copy);
				}
			}
	}
}

public static class Time {
	static readonly Stopwatch clock = Stopwatch.StartNew();
	/// <summary>
	/// This is fixed at 0.02 s per frame, unlike Unity, which measures it each frame, so Time.time
	/// reads exactly 1 after 50 frames.
	/// </summary>
	public static float deltaTime => 0.02f;
	public static float fixedDeltaTime => 0.02f;
	public static float time { get; internal set; }
	/// <summary>
	/// timeScale is kept but nothing here reads it, so setting it does not slow time as it does in
	/// Unity.
	/// </summary>
	public static float timeScale = 1;
	public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
}

public static class Input {
	static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
	static Dictionary<string, float> axes = new Dictionary<string, float>();
	static bool reset;

	// Host part: the buttons and keys held and the axis values from the next frame on; a key held
	// here is down on that frame.
	public static void Hold(IEnumerable<string> names, IDictionary<string, float> axisValues) {
		held = new HashSet<string>(names);
		axes = new Dictionary<string, float>(axisValues);
		before.Clear();
	}
	/// <summary>
	/// Gives the set value at once, without the gravity and sensitivity smoothing Unity applies to
	/// keyboard axes. A held button name reads as an axis value of 1.
	/// </summary>
	public static float GetAxis(string name) => reset ? 0 : axes.TryGetValue(name, out var v) ? v : held.Contains(name) ? 1 : 0;
	public static bool GetButton(string name) => !reset && held.Contains(name);
	public static bool GetKeyDown(string name) => GetButton(name) && !before.Contains(name);
	public static void ResetInputAxes() => reset = true;
	internal static void EndFrame() { before = new HashSet<string>(held); reset = false; }
}

public static class PlayerPrefs {
	static readonly SortedDictionary<string, float> values = new SortedDictionary<string, float>();
	public static IEnumerable<KeyValuePair<string, float>> all => values;
	public static float GetFloat(string key) => values.TryGetValue(key, out var v) ? v : 0;
	/// <summary>
	/// Reads an int from the float stored under the key by truncating it. Unity keeps the two types
	/// apart and returns 0 for a key stored as the other type.
	/// </summary>
	public static int GetInt(string key) => (int)GetFloat(key);
	public static void SetFloat(string key, float value) => values[key] = value;
	public static void SetInt(string key, int value) => values[key] = value;
	public static void DeleteAll() => values.Clear();
}

public static class Application {
	public static string loadedLevelName { get; internal set; }
	// At the end of this frame every scene object goes and the level is built again.
	public static void LoadLevel(string name) => Engine.pendingLevel = name;
}

public static class Debug {
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Gizmos {
	public static Color color { get; set; }
	public static void DrawRay(Vector3 from, Vector3 direction) { }
}

public static class GUI {
	public static void Label(Rect position, Texture image) => Engine.Log($"label {image} at {position}");
}
}
