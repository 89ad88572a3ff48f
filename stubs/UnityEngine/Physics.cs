// Stand-in for Unity's API, written from what these scripts call: a plain physics step of its own.
// Bodies take gravity and forces and move their transforms; colliders are boxes along the world
// axes. A body's solid box is pushed out of a solid box that has no body, and the contacts reach
// the scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum ForceMode { Force, VelocityChange }
public enum ConfigurableJointMotion { Locked, Free }

public class ConfigurableJoint : Component {
	public ConfigurableJointMotion xMotion;
}

public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity, angularVelocity, centerOfMass;
	public float maxAngularVelocity = 7;
	public bool freezeRotation;
	Vector3 force, torque;

	public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
	Vector3 worldCenterOfMass => transform.position + transform.rotation * centerOfMass;

	public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) {
		f = transform.TransformDirection(f);
		if (mode == ForceMode.VelocityChange) velocity += f; else force += f;
	}
	public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) {
		t = transform.TransformDirection(t);
		if (mode == ForceMode.VelocityChange) angularVelocity += t; else torque += t;
	}
	public void AddForceAtPosition(Vector3 f, Vector3 position) {
		force += f;
		torque += Vector3.Cross(position - worldCenterOfMass, f);
	}
	// The force falls off linearly to nothing at radius; its direction comes from a point
	// upwardsModifier below the explosion.
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
		var centre = worldCenterOfMass;
		float distance = (centre - explosionPosition).magnitude;
		if (distance >= explosionRadius) return;
		force += (centre - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * (1 - distance / explosionRadius);
	}
	public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);

	// Inertia is taken as the mass about every axis. A joint with xMotion Locked keeps x as it is.
	internal void Step(float dt) {
		velocity += (force / mass + Physics.gravity) * dt;
		angularVelocity += torque / mass * dt;
		if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		if (freezeRotation) angularVelocity = Vector3.zero;
		var joint = GetComponent<ConfigurableJoint>();
		bool lockX = joint && joint.xMotion == ConfigurableJointMotion.Locked;
		if (lockX) velocity.x = 0;
		var centre = worldCenterOfMass;
		var turn = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity);
		var position = centre + velocity * dt + turn * (transform.position - centre);
		if (lockX) position.x = transform.position.x;
		transform.rotation = turn * transform.rotation;
		transform.position = position;
		force = torque = Vector3.zero;
	}
}

// A box along the world axes, centred on its transform, that holds a box of the given size turned
// as the transform is.
public class Collider : Component {
	public Vector3 size = Vector3.one;
	public bool isTrigger;
	Vector3 min => transform.position - extent;
	Vector3 max => transform.position + extent;
	Vector3 extent {
		get {
			var r = transform.rotation;
			Vector3 x = r * new Vector3(size.x / 2, 0, 0), y = r * new Vector3(0, size.y / 2, 0), z = r * new Vector3(0, 0, size.z / 2);
			return new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
		}
	}

	internal bool Overlaps(Collider other, out Vector3 point, out Vector3 normal) {
		point = normal = Vector3.zero;
		float least = float.MaxValue;
		var (a, b, c, d) = (min, max, other.min, other.max);
		var centre = new float[3];
		for (int i = 0; i < 3; i++) {
			float low = Math.Max(a[i], c[i]), high = Math.Min(b[i], d[i]);
			if (low > high) return false;
			centre[i] = (low + high) / 2;
			if (high - low < least) {
				least = high - low;
				normal = Axis(i, transform.position[i] >= other.transform.position[i] ? 1 : -1);
			}
		}
		point = new Vector3(centre[0], centre[1], centre[2]);
		return true;
	}

	// The shortest move along one world axis that takes this box out of the other.
	internal Vector3 Exit(Collider other) {
		var exit = Vector3.zero;
		float least = float.MaxValue;
		for (int i = 0; i < 3; i++)
			foreach (var (distance, sign) in new[] { (other.max[i] - min[i], 1), (max[i] - other.min[i], -1) })
				if (distance < least) {
					least = distance;
					exit = Axis(i, sign * distance);
				}
		return exit;
	}

	// A vector along world axis i.
	static Vector3 Axis(int i, float value) =>
		i == 0 ? new Vector3(value, 0, 0) : i == 1 ? new Vector3(0, value, 0) : new Vector3(0, 0, value);

	// A ray that starts inside the box meets it at distance 0.
	internal bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) {
		float near = float.MinValue, far = float.MaxValue;
		distance = 0; normal = Vector3.zero;
		var (a, b) = (min, max);
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(direction[i]) < 1e-9f) {
				if (origin[i] < a[i] || origin[i] > b[i]) return false;
				continue;
			}
			float t1 = (a[i] - origin[i]) / direction[i], t2 = (b[i] - origin[i]) / direction[i];
			if (t1 > t2) (t1, t2) = (t2, t1);
			if (t1 > near) {
				near = t1;
				normal = Axis(i, direction[i] > 0 ? -1 : 1);
			}
			far = Math.Min(far, t2);
		}
		if (near > far || far < 0) return false;
		distance = Math.Max(near, 0);
		return true;
	}
}

public struct RaycastHit {
	public Vector3 point, normal;
	public float distance;
	public Collider collider;
}

public struct ContactPoint {
	public Vector3 point, normal;
}

public class Collision {
	public GameObject gameObject;
	public ContactPoint[] contacts;
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	static IEnumerable<Collider> Colliders => Engine.Scene.SelectMany(o => o.GetComponents<Collider>());

	// The nearest box that is not a trigger.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = default;
		direction = direction.normalized;
		foreach (var c in Colliders.Where(c => !c.isTrigger))
			if (c.Cast(origin, direction, out var distance, out var normal) && distance <= maxDistance && (!hitInfo.collider || distance < hitInfo.distance))
				hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, distance = distance, collider = c };
		return hitInfo.collider;
	}

	// Moves every body, then tells the scripts of each pair of colliders in different roots, one
	// of them with a body, whose overlap begins, goes on or ends.
	internal static void Step() {
		foreach (var body in Engine.Scene.SelectMany(o => o.GetComponents<Rigidbody>())) body.Step(Time.fixedDeltaTime);
		var colliders = Colliders.ToArray();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++) {
				Collider a = colliders[i], b = colliders[j];
				if (a.transform.root == b.transform.root || !a.transform.root.rigidbody && !b.transform.root.rigidbody) continue;
				if (!a.Overlaps(b, out var point, out var normal)) continue;
				now.Add((a, b));
				Tell(a, b, touching.Contains((a, b)) ? "Stay" : "Enter", point, normal);
				if (a.isTrigger || b.isTrigger) continue;
				if (!b.transform.root.rigidbody) PushOut(a, b);
				else if (!a.transform.root.rigidbody) PushOut(b, a);
			}
		foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList())
			Tell(a, b, "Exit", Vector3.zero, Vector3.zero);
		touching = now;
	}

	// The body is moved out of the fixed box and comes to rest on it: it loses its velocity, into
	// the box and along it, and its spin.
	static void PushOut(Collider moving, Collider fixedBox) {
		if (!moving.Overlaps(fixedBox, out _, out _)) return;
		var body = moving.transform.root.rigidbody;
		body.transform.position += moving.Exit(fixedBox);
		body.velocity = body.angularVelocity = Vector3.zero;
	}

	static void Tell(Collider a, Collider b, string phase, Vector3 point, Vector3 normal) {
		bool trigger = a.isTrigger || b.isTrigger;
		Send(a, b, trigger, "On" + (trigger ? "Trigger" : "Collision") + phase, point, normal);
		Send(b, a, trigger, "On" + (trigger ? "Trigger" : "Collision") + phase, point, -normal);
	}

	// The message goes to the collider's object, and to its root when the root holds the body.
	static void Send(Collider self, Collider other, bool trigger, string message, Vector3 point, Vector3 normal) {
		object argument = trigger ? other : new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
		var root = self.transform.root.gameObject;
		Engine.SendTo(self.gameObject, message, argument);
		if (root != self.gameObject && root.rigidbody) Engine.SendTo(root, message, argument);
	}
}
}
