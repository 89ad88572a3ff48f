// Stand-in for Unity's API, written from what these scripts call: objects, components, transforms
// and behaviours. Every GameObject made is in the scene, except a level's prefabs (isPrefab), which
// are kept only to be cloned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

/// <summary>
/// Only these two values exist in this stub; Unity's HideFlags also has the single flags that make
/// up HideAndDontSave.
/// </summary>
public enum HideFlags { None = 0, HideAndDontSave = 61 }

[AttributeUsage(AttributeTargets.Class)]
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

[AttributeUsage(AttributeTargets.Class)]
public class ExecuteInEditMode : Attribute { }

public class Object {
	string objectName;
	public virtual string name { get => objectName; set => objectName = value; }
	public HideFlags hideFlags { get; set; }
	internal bool destroyed;

	// False when null or destroyed, as the scripts' if(x) expects.
	public static implicit operator bool(Object o) => o is not null && !o.destroyed;
	public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }
	public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	/// <summary>
	/// Gives the bare name in this stub; Unity's ToString adds the object's type in brackets after
	/// the name.
	/// </summary>
	public override string ToString() => name;
}

public class GameObject : Object {
	public string tag = "Untagged";
	// Set by the host part on a level's prefab: it is not in the scene and gets no messages.
	public bool isPrefab;
	internal readonly List<Component> components = new List<Component>();
	public Transform transform { get; }

	public GameObject(string name, params Type[] components) {
		this.name = name;
		transform = (Transform)AddComponent(typeof(Transform));
		foreach (var type in components) AddComponent(type);
		Engine.objects.Add(this);
	}

	internal bool inScene => this && !transform.root.gameObject.isPrefab;

	public Component AddComponent(Type type) {
		var component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		if (!Engine.loading && component is MonoBehaviour b && inScene) Engine.Awaken(b);
		return component;
	}
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
	public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
	public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => c).ToArray();

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public Animation animation => GetComponent<Animation>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Renderer renderer => GetComponent<Renderer>();
	public GUIText guiText => GetComponent<GUIText>();

	// A name, or a path whose first part names an object and whose rest names its children.
	public static GameObject Find(string path) {
		var parts = path.Split('/', 2);
		foreach (var o in Engine.Scene.Where(o => o.name == parts[0])) {
			var found = parts.Length == 1 ? o.transform : o.transform.Find(parts[1]);
			if (found) return found.gameObject;
		}
		return null;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public Rigidbody rigidbody => gameObject.rigidbody;
	public Animation animation => gameObject.animation;
	public AudioSource audio => gameObject.audio;
	public Renderer renderer => gameObject.renderer;
	public GUIText guiText => gameObject.guiText;
	public Component GetComponent(Type type) => gameObject.GetComponent(type);
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

	// Lets a component copy what it must not share with its original when its object is cloned.
	internal virtual Component Copy() => (Component)MemberwiseClone();
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	internal readonly List<Transform> children = new List<Transform>();
	public Transform parent { get; private set; }

	/// <summary>
	/// With worldPositionStays this stub keeps only world position and rotation; Unity also changes
	/// localScale to keep the world scale.
	/// </summary>
	public void SetParent(Transform newParent, bool worldPositionStays) {
		var (p, r) = (position, rotation);
		parent?.children.Remove(this);
		parent = newParent;
		newParent?.children.Add(this);
		if (worldPositionStays) { position = p; rotation = r; }
	}

	public Transform root => parent ? parent.root : this;
	public Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;

	public Vector3 position {
		get => parent ? parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) : localPosition;
		set {
			if (!parent) { localPosition = value; return; }
			var local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
			var s = parent.lossyScale;
			localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
	}
	public Quaternion rotation {
		get => parent ? parent.rotation * localRotation : localRotation;
		set => localRotation = (parent ? Quaternion.Inverse(parent.rotation) * value : value).normalized;
	}
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
	public Vector3 up => rotation * Vector3.up;

	public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = (localRotation * Quaternion.Euler(xAngle, yAngle, zAngle)).normalized;
	public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
	public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

	public Transform Find(string path) {
		var t = this;
		foreach (var part in path.Split('/'))
			if (!(t = t.children.FirstOrDefault(c => c && c.name == part))) return null;
		return t;
	}
	public Transform FindChild(string name) => Find(name);
}

public class MonoBehaviour : Component {
	bool isEnabled = true;
	internal bool awoken, started;
	// A behaviour that is not enabled gets no FixedUpdate, Update, LateUpdate or OnGUI.
	public bool enabled {
		get => isEnabled;
		// Only disabling sends a message in this stub; Unity also calls OnEnable when an active
		// behaviour is enabled again.
		set { if (isEnabled && !value && awoken) Engine.Send(this, "OnDisable"); isEnabled = value; }
	}
	public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	/// <summary>
	/// This stub logs the message with a leading "print ", which Unity's print does not add.
	/// </summary>
	public static void print(object message) => Engine.Log("print " + message);
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
}
