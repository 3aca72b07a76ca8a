// Stand-in for the game engine, not the engine itself: only the members that the scripts call,
// and the engine's own part kept small (scene objects, a frame step, Invoke). The host (the
// example or a test) sets input, the screen and the platform, and calls OnTriggerEnter itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

public class Object {
	/// <summary>
	/// Only null tests false here, while in Unity a destroyed object also tests false.
	/// </summary>
	public static implicit operator bool(Object o) => o is not null;
}

public class GameObject : Object {
	internal static readonly List<GameObject> scene = new();
	internal readonly List<Component> components = new();
	public string name, tag;
	public readonly Transform transform;

	public GameObject(string name) {
		this.name = name;
		scene.Add(this);
		transform = AddComponent<Transform>();
	}

	public T AddComponent<T>() where T : Component, new() {
		var component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public static GameObject Find(string name) => scene.Find(g => g.name == name);
	/// <summary>
	/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) => scene.Find(g => g.tag == tag);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
	public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
	public bool CompareTag(string tag) => gameObject.tag == tag;
	public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);
}

public class MonoBehaviour : Component {
	public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, this, methodName));
}

public class Transform : Component {
	/// <summary>
	/// eulerAngles is a plain field here and reads back exactly as set, while Unity derives it from
	/// the rotation and returns angles in 0..360.
	/// </summary>
	public Vector3 position, eulerAngles;

	// Turns forward (+z) toward the target; the angles read back in 0..360.
	public void LookAt(Transform target) {
		Vector3 d = target.position - position;
		eulerAngles = new Vector3(Degrees(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
	}

	static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
}

public class Collider : Component { }
public class Renderer : Component { public Material material = new(); }
public class Material { public Color color; }
public struct Color { public float a; }

public class Rigidbody : Component {
	public Vector3 velocity;
	// Mass 1: a force over the fixed step changes the velocity.
	public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
	N.Quaternion q;
	// Degrees, applied z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) =>
		new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
	public static Vector3 operator *(Quaternion r, Vector3 v) {
		N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
		return new Vector3(t.X, t.Y, t.Z);
	}
}

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	// Turns the short way across 0/360.
	public static float LerpAngle(float a, float b, float t) => Lerp(a, a + ((b - a) % 360 + 540) % 360 - 180, t);
}

public static class Time { public static float deltaTime; }
public static class Screen { public static int width, height; }

public struct Rect {
	float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public enum TouchPhase { Began, Moved, Ended }
public struct Touch { public Vector2 position; public TouchPhase phase; }

public static class Input {
	public static Vector3 mouse;
	public static bool[] buttons = new bool[3];
	internal static bool[] lastButtons = new bool[3];
	public static List<Touch> touches = new();
	public static Dictionary<string, float> axes = new();

	// The engine keeps the mouse position on the single touch while one is down.
	public static Vector3 mousePosition => touches.Count == 1 ? touches[0].position : mouse;
	public static bool GetMouseButton(int button) => buttons[button];
	public static bool GetMouseButtonDown(int button) => buttons[button] && !lastButtons[button];
	public static bool GetMouseButtonUp(int button) => !buttons[button] && lastButtons[button];
	public static int touchCount => touches.Count;
	public static Touch GetTouch(int index) => touches[index];
	/// <summary>
	/// An axis that was never set reads 0 here, while Unity throws for an axis that is not set up.
	/// </summary>
	public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

public static class Application {
	public static RuntimePlatform platform;
	public static string loadedLevelName;
	// Scenes are not written: loading a level records its name.
	public static void LoadLevel(string name) => loadedLevelName = name;
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu(string menuName) { }
}

// The engine's frame loop: Start once, FixedUpdate, physics moving each rigidbody by its
// velocity, Update, due Invokes, LateUpdate.
public static class Engine {
	internal static float time;
	internal static readonly List<(float at, MonoBehaviour behaviour, string method)> invokes = new();
	static readonly HashSet<Component> started = new();

	public static void Reset() {
		GameObject.scene.Clear();
		started.Clear();
		invokes.Clear();
		time = 0;
		Input.mouse = Vector3.zero;
		Input.buttons = new bool[3];
		Input.lastButtons = new bool[3];
		Input.touches.Clear();
		Input.axes.Clear();
		Application.platform = RuntimePlatform.OSXEditor;
		Application.loadedLevelName = null;
	}

	public static void Step(float deltaTime) {
		Time.deltaTime = deltaTime;
		time += deltaTime;
		List<Component> all = GameObject.scene.SelectMany(g => g.components).ToList();
		foreach (var b in all.OfType<MonoBehaviour>().Where(started.Add).ToList())
			Call(b, "Start");
		// FixedUpdate runs exactly once per step with the frame's deltaTime, while Unity runs it
		// zero or more times per frame at its fixed timestep.
		CallAll(all, "FixedUpdate");
		// Bodies move only by their velocity, with no gravity, drag or collisions, while a Unity
		// Rigidbody falls under gravity by default.
		foreach (var body in all.OfType<Rigidbody>())
			body.transform.position += body.velocity * deltaTime;
		CallAll(all, "Update");
		foreach (var due in invokes.Where(i => i.at <= time).ToList()) {
			invokes.Remove(due);
			Call(due.behaviour, due.method);
		}
		CallAll(all, "LateUpdate");
		Input.buttons.CopyTo(Input.lastButtons, 0);
	}

	static void CallAll(List<Component> all, string method) {
		foreach (var b in all.OfType<MonoBehaviour>())
			Call(b, method);
	}

	static void Call(Component c, string method) =>
		c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
}

}
