// Stand-in for the Unity engine, which can't run here: objects, scripts, frames, input, sound, GUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
	internal bool destroyed;
	public static implicit operator bool(Object o) => o != null && !o.destroyed;
	public static GameObject Instantiate(GameObject original) => original.Clone(null);
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		GameObject g = original.Clone(null);
		g.transform.position = position;
		g.transform.rotation = rotation;
		return g;
	}
	/// <summary>
	/// Removal happens at once, unlike Unity, where Destroy takes effect after the current Update
	/// loop; children stay listed but turn inactive through their destroyed parent.
	/// </summary>
	public static void Destroy(GameObject g) {
		GameObject.all.Remove(g);
		foreach (Object o in g.components.Append<Object>(g)) o.destroyed = true;
	}
	public static T[] FindObjectsOfType<T>() => GameObject.all.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object {
	internal static List<GameObject> all = new();
	internal List<Component> components = new();
	bool activeSelf = true;
	public string tag;
	public Transform transform;
	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		all.Add(this);
	}
	internal bool active => activeSelf && !destroyed && (transform.parent?.gameObject.active ?? true);
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public void SetActive(bool value) => activeSelf = value;
	public static GameObject Find(string name) => all.Find(g => g.active && g.name == name);
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	internal void Send(string method, object arg = null) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.Call(method, arg);
	}
	internal GameObject Clone(Transform parent) {
		// A clone with no parent is active even when the original is inactive, unlike Unity, whose
		// Instantiate keeps the original's active state.
		GameObject g = new GameObject(name) { tag = tag, activeSelf = activeSelf || !parent };
		g.transform.parent = parent;
		g.transform.localPosition = transform.localPosition;
		g.transform.localRotation = transform.localRotation;
		foreach (Component c in components) if (c != transform) g.components.Add(c.CopyTo(g));
		foreach (Transform t in transform.children) t.gameObject.Clone(g.transform);
		return g;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public new string name => gameObject.name;
	public string tag => gameObject.tag;
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public Camera camera => GetComponent<Camera>();
	public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public void SendMessage(string method, SendMessageOptions options) => gameObject.Send(method);
	internal Component CopyTo(GameObject g) {
		Component c = (Component)MemberwiseClone();
		c.gameObject = g;
		return c;
	}
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = p;
			rotation = r;
		}
	}
	public Vector3 position {
		get => parent ? parent.rotation * localPosition + parent.position : localPosition;
		set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
	}
	public Quaternion rotation {
		get => parent ? parent.rotation * localRotation : localRotation;
		set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
	}
	public Vector3 forward => rotation * new Vector3(0, 0, 1);
	public Vector3 right => rotation * new Vector3(1, 0, 0);
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = q * (position - point) + point;
		rotation = q * rotation;
	}
	public Transform FindChild(string name) => children.Find(t => t.name == name);
}

public class MonoBehaviour : Component {
	internal static List<(MonoBehaviour owner, float due, Action run)> timers = new();
	internal bool started;
	internal void Call(string method, object arg = null) {
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { arg } : null);
	}
	public void Invoke(string method, float time) => timers.Add((this, Time.time + time, () => Call(method)));
	public void StartCoroutine(IEnumerator routine) {
		// A step that yields anything but WaitForSeconds is queued with no delay, so a coroutine
		// started in Update resumes in that same frame's timer pass, unlike Unity, where yield
		// return null waits for the next frame.
		if (routine.MoveNext()) timers.Add((this, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => StartCoroutine(routine)));
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum SendMessageOptions { DontRequireReceiver }

public static class Engine {
	public static void Frame() {
		Time.frames++;
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
			if (!b.started) b.Call("Start");
			b.started = true;
			b.Call("Update");
		}
		foreach (var t in MonoBehaviour.timers.ToList()) if (t.due <= Time.time + 0.001f) {
			MonoBehaviour.timers.Remove(t);
			if (t.owner) t.run();
		}
		Physics.Step();
		GUI.drawn.Clear();
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) b.Call("OnGUI");
		Input.EndFrame();
	}
}

public static class Time {
	internal static int frames;
	/// <summary>
	/// Every frame lasts exactly 1/60 second here, unlike Unity, where deltaTime follows the real
	/// frame time.
	/// </summary>
	public static float deltaTime => 1 / 60f;
	public static float time => frames / 60f;
}

public enum KeyCode { Space, Escape, A, D, S, V, W, Mouse0 }

public static class Input {
	// The host sets the keys and buttons held, at 1, and axes at their value.
	public static Dictionary<string, float> held = new();
	static Dictionary<string, float> before = held;
	public static Vector3 mousePosition;
	public static bool anyKeyDown => Enum.GetNames(typeof(KeyCode)).Any(GetButtonDown);
	public static float GetAxis(string name) => held.GetValueOrDefault(name);
	public static float GetAxisRaw(string name) => GetAxis(name);
	public static bool GetButton(string name) => GetAxis(name) != 0;
	public static bool GetButtonDown(string name) => GetButton(name) && before.GetValueOrDefault(name) == 0;
	public static bool GetKey(KeyCode key) => GetButton(key.ToString());
	public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
	public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
	internal static void EndFrame() => before = new Dictionary<string, float>(held);
}

public static class Screen {
	public static int width = 800, height = 600;
	public static bool lockCursor;
}

public static class Random {
	static System.Random random = new();
	public static float value => (float)random.NextDouble();
}

public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public static class QualitySettings {
	static int level;
	public static int GetQualityLevel() => level;
	public static void SetQualityLevel(int index) => level = index;
}

public static class Application { public static void Quit() => Environment.Exit(0); }

public struct Rect { public Rect(float x, float y, float width, float height) { } }

public static class GUI {
	public static List<string> drawn = new();
	public static void Label(Rect position, string text) => drawn.Add(text);
	public static void DrawTexture(Rect position, Texture image) => drawn.Add(image.GetType().Name);
}

public class Texture : Object { }

/// <summary>
/// Play does nothing in this stub, unlike Unity, where it starts the movie.
/// </summary>
public class MovieTexture : Texture { public void Play() { } }

public class AudioClip : Object { }

public class AudioSource : Component {
	public AudioClip clip;
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

// Animation is not shown.
public class Animator : Component {
	public void SetBool(string name, bool value) { }
	public void SetFloat(string name, float value) { }
	public void SetTrigger(string name) { }
}

public class ParticleSystem : Component { public bool enableEmission = true; }
