// Stand-in for Unity's API, written from what these scripts call: sounds, textures, materials,
// renderers, animations, the camera and on-screen text. Sounds and animations are printed as one
// line each; material values, texts and volumes are kept on their objects for the host part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class AudioClip : Object { }
public class Texture : Object { }
public class Texture2D : Texture { }
public class GUISkin : Object { }
public class ParticleEmitter : Component { }

public class GUIText : Component {
	public string text;
	public Vector2 pixelOffset;
}

public class Camera : Component {
	public static Camera main => Engine.Scene.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
}

public class Material : Object {
	public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
	public void SetTexture(string propertyName, Texture texture) => values[propertyName] = texture;
	public void SetColor(string propertyName, Color color) => values[propertyName] = color;
	public Vector2 mainTextureOffset {
		get => values.TryGetValue("_MainTex offset", out var v) ? (Vector2)v : default;
		set => values["_MainTex offset"] = value;
	}
	internal Material Copy() { var m = new Material { name = name }; foreach (var v in values) m.values[v.Key] = v.Value; return m; }
}

public class Renderer : Component {
	public bool enabled = true;
	Material own;
	/// <summary>
	/// Gives a fresh empty material named after the object, whereas Unity copies the renderer's
	/// shared material on first access.
	/// </summary>
	public Material material => own ??= new Material { name = name };
	internal override Component Copy() { var r = (Renderer)base.Copy(); r.own = own?.Copy(); return r; }
}

public class TrailRenderer : Renderer { }

public class AudioSource : Component {
	public AudioClip clip;
	public float pitch = 1;
	float level = 1;
	// Kept within 0 to 1, as the engine keeps it.
	public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }
	public void Play() => Engine.Log($"sound {clip} on {name} volume {volume:F2} pitch {pitch:F2}");
	public void PlayOneShot(AudioClip oneShot) => Engine.Log($"sound {oneShot} on {name} volume {volume:F2} pitch {pitch:F2}");
	public void Stop() => Engine.Log($"sound stopped on {name}");
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Engine.Log($"sound {clip} at {position} volume {volume:F2}");
}

public class AnimationCurve {
	float timeStart, valueStart, timeEnd, valueEnd;
	public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
		new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
	public float Evaluate(float time) => Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
}

// A clip sets fields of the object's scripts along its curves as it plays.
public class AnimationClip : Object {
	internal readonly List<(string path, Type type, string field, AnimationCurve curve)> curves = new List<(string, Type, string, AnimationCurve)>();
	public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves.Add((relativePath, type, propertyName, curve));
}

public class AnimationState {
	public string name;
	public float speed = 1, time;
	internal bool playing;
	internal AnimationClip clip;
}

// A clip plays until it is stopped.
public class Animation : Component, IEnumerable {
	public AnimationClip clip;
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

	public AnimationState this[string name] {
		get {
			if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
			return s;
		}
	}
	public void AddClip(AnimationClip newClip, string newName) {
		newClip.name = newName;
		this[newName].clip = newClip;
		if (!clip) clip = newClip;
	}
	public bool Play() => clip && Play(clip.name);
	/// <summary>
	/// An unknown name still creates a state and returns true, where Unity returns false. Other
	/// playing states keep playing, whereas Unity's default mode stops those on the same layer.
	/// </summary>
	public bool Play(string animation) {
		var s = this[animation];
		s.playing = true;
		s.time = 0;
		Engine.Log($"animation {animation} plays on {name} at speed {s.speed}");
		return true;
	}
	public void Stop() {
		foreach (var s in states.Values.Where(s => s.playing)) { s.playing = false; Engine.Log($"animation {s.name} stopped on {name}"); }
	}
	public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.playing;
	public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();

	internal void Advance() {
		foreach (var s in states.Values.Where(s => s.playing)) {
			s.time += Time.deltaTime * s.speed;
			foreach (var (path, type, field, curve) in s.clip?.curves ?? new()) {
				var target = path == "" ? transform : transform.Find(path);
				var component = target ? target.GetComponent(type) : null;
				if (component) type.GetField(field).SetValue(component, curve.Evaluate(s.time));
			}
		}
	}
	internal override Component Copy() {
		var a = (Animation)base.Copy();
		a.states = states.ToDictionary(s => s.Key, s => new AnimationState { name = s.Value.name, speed = s.Value.speed, clip = s.Value.clip });
		return a;
	}
}
}
