// Stand-in for the Unity engine: the members the scripts call and a frame loop, Scene.Frame.
// 2D: every rotation is about z, every collider a circle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2 { public float x, y; }

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	public static float Distance (Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z); }
}

// A turn by a about z: z = sin (a/2), w = cos (a/2).
public struct Quaternion {
	public float x, y, z, w;
	public Vector3 eulerAngles {
		get => new Vector3 (0, 0, (MathF.Atan2 (z, w) * 2 * Mathf.Rad2Deg + 360) % 360);
		set { z = MathF.Sin (value.z * Mathf.Deg2Rad / 2); w = MathF.Cos (value.z * Mathf.Deg2Rad / 2); }
	}
}

public static class Mathf {
	public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
	public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp (t, 0, 1);
	public static float Clamp (float v, float min, float max) => Math.Clamp (v, min, max);
	public static float Abs (float f) => MathF.Abs (f);
	public static float Sin (float f) => MathF.Sin (f);
	public static float Cos (float f) => MathF.Cos (f);
	public static float Atan2 (float y, float x) => MathF.Atan2 (y, x);
}

public class Object {
	internal bool m_destroyed;

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject g = (GameObject)original.MemberwiseClone ();
		g.components = g.components.ConvertAll (c => { Component t_copy = (Component)c.MemberwiseClone (); t_copy.gameObject = g; return t_copy; });
		g.transform.position = position;
		g.transform.rotation = rotation;
		Scene.objects.Add (g);
		return g;
	}

	/// <summary>
	/// The object reads as null at once, in the same frame, and leaves Scene.objects only at the
	/// end of Frame. Unity's Destroy takes effect after the current Update loop, and until then the
	/// object still compares as non-null.
	/// </summary>
	public static void Destroy (Object obj) {
		obj.m_destroyed = true;
		if (obj is GameObject g) g.components.ForEach (c => c.m_destroyed = true);
	}

	// A destroyed object reads as null.
	static bool Alive (Object o) => o?.m_destroyed == false;
	public static bool operator == (Object a, Object b) => Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true;
	public static bool operator != (Object a, Object b) => !(a == b);
}

public class GameObject : Object {
	public string name, tag;
	internal List<Component> components = new ();
	public GameObject (string name) { this.name = name; AddComponent<Transform> (); }
	public Transform transform => (Transform)components[0];
	public GameObject gameObject => this;
	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	public T AddComponent<T> () where T : Component, new() { T c = new T { gameObject = this }; components.Add (c); return c; }
	public static GameObject Find (string name) => Scene.objects.Find (g => g.name == name);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
	public Collider2D collider2D => GetComponent<Collider2D> ();
	public T GetComponent<T> () => gameObject.GetComponent<T> ();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
	internal bool m_started;
	public static void print (object message) => Debug.Log (message);
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 eulerAngles => rotation.eulerAngles;
	public Vector3 localEulerAngles { set => rotation.eulerAngles = value; }
	public void Rotate (float x, float y, float z) => rotation.eulerAngles = new Vector3 (0, 0, eulerAngles.z + z);
}

public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collider2D : Behaviour { public float radius; }
public struct ContactPoint2D { public Vector2 normal; }
public class Collision2D { public GameObject gameObject; public ContactPoint2D[] contacts; }

public class Camera : Behaviour {
	public static Camera main;
	public float orthographicSize;
	// An 800 by 600 pixel screen, origin at the bottom left.
	public Vector3 ScreenToWorldPoint (Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3 (c.x + (p.x - 400) * orthographicSize / 300, c.y + (p.y - 300) * orthographicSize / 300, c.z + p.z);
	}
}

public enum KeyCode { Escape }

// Set by the host for the coming frame.
public static class Input {
	public static HashSet<string> pressed = new ();
	public static Vector3 mousePosition;
	public static bool GetButtonDown (string name) => pressed.Contains (name);
	public static bool GetKeyDown (KeyCode key) => pressed.Contains (key.ToString ());
}

/// <summary>
/// A fixed 0.02 seconds every frame, whereas Unity's deltaTime is a property giving the measured
/// length of the last frame.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; }
public struct Color { public static Color red; }

public static class Debug {
	public static bool developerConsoleVisible;
	public static void Log (object message) => Console.WriteLine (message);
	public static void DrawLine (Vector3 start, Vector3 end, Color color) { } // no renderer
}

public static class Application {
	public static bool quit;
	public static void Quit () => quit = true;
}

public static class Scene {
	public static List<GameObject> objects = new ();
	static HashSet<(Collider2D, Collider2D)> s_touching = new ();

	static List<T> All<T> () => objects.SelectMany (g => g.components.OfType<T> ()).ToList ();

	// By name, as Unity does.
	static void Send (IEnumerable<MonoBehaviour> scripts, string method, params object[] args) {
		// Only non-public instance methods are looked up, so a public Start or Update is never
		// called here. Unity sends these messages whatever their access.
		foreach (MonoBehaviour b in scripts.ToList ())
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (b, args);
	}

	// The normal: from other's centre toward self's.
	static void Enter (Collider2D self, Collider2D other, float l) {
		Vector3 d = self.transform.position - other.transform.position;
		Send (self.gameObject.components.OfType<MonoBehaviour> (), "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = new Vector2 { x = d.x / l, y = d.y / l } } } });
	}

	// One frame: Start, physics, Update; then destroyed objects leave and input clears.
	public static void Frame () {
		List<MonoBehaviour> t_new = All<MonoBehaviour> ().FindAll (b => !b.m_started);
		t_new.ForEach (b => b.m_started = true);
		Send (t_new, "Start");
		foreach (Rigidbody2D r in All<Rigidbody2D> ()) {
			r.transform.position.x += r.velocity.x * Time.deltaTime;
			r.transform.position.y += r.velocity.y * Time.deltaTime;
		}
		// Once when two circles begin to overlap, to the body first.
		List<Collider2D> t_colliders = All<Collider2D> ().FindAll (c => c.enabled);
		HashSet<(Collider2D, Collider2D)> t_touching = new ();
		foreach (Collider2D a in t_colliders.FindAll (c => c.rigidbody2D != null))
			foreach (Collider2D b in t_colliders.FindAll (c => c != a && !t_touching.Contains ((c, a)))) {
				float l = Vector3.Distance (a.transform.position, b.transform.position);
				if (l < a.radius + b.radius && t_touching.Add ((a, b)) && !s_touching.Contains ((a, b))) {
					Enter (a, b, l);
					Enter (b, a, l);
				}
			}
		s_touching = t_touching;
		Send (All<MonoBehaviour> (), "Update");
		objects.RemoveAll (g => g.m_destroyed);
		Input.pressed.Clear ();
	}
}
