// Stand-in for the Unity engine: only the members that the game's scripts call, each doing its
// plain work, so that the scripts run under a host that builds the scenes and runs the frames.
// No collisions, no gravity, no drawing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject (source.name);
			clone.components.Clear ();
			foreach (Component component in source.components) {
				// No Awake or OnEnable runs on the clone here, unlike Unity, which calls them
				// during Instantiate for an active clone.
				Component copy = (Component)component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive (source.activeSelf);
			return clone;
		}

		// Destroys a material, or a game object after calling its scripts' OnDestroy.
		public static void Destroy (Object obj) {
			if (obj is Material) {
				Material.live.Remove ((Material)obj);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			// The object leaves live and OnDestroy runs at once here, while Unity delays
			// destruction until after the current Update loop.
			GameObject.live.Remove (gameObject);
			foreach (Component component in gameObject.components) {
				MethodInfo method = component.GetType ().GetMethod ("OnDestroy", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (component, null);
			}
		}
	}

	public class GameObject : Object {
		public static List<GameObject> live = new List<GameObject> ();
		public string name;
		public bool activeSelf { get; private set; }
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform> ();
			live.Add (this);
		}

		public Transform transform {
			get { return (Transform)GetComponent (typeof (Transform)); }
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}

		public Component GetComponent (Type type) {
			return components.Find (type.IsInstanceOfType);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent (typeof (Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent (typeof (Renderer)); } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// One physics step of 0.02 s on a 1 kg body.
		public void AddForce (Vector3 force) {
			// Velocity changes during the call here, while Unity applies a force at its next
			// physics step.
			velocity += force * 0.02f;
		}

		public void AddTorque (Vector3 torque) {
			angularVelocity += torque * 0.02f;
		}

		public void MovePosition (Vector3 position) {
			transform.position = position;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		bool ownMaterial;

		// The first read copies the shared material for this renderer alone.
		public Material material {
			get {
				if (!ownMaterial)
					material = new Material (sharedMaterial);
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	// Kept in live until destroyed.
	public class Material : Object {
		public static List<Material> live = new List<Material> ();
		public Color color;

		public Material (Color color) {
			this.color = color;
			live.Add (this);
		}

		public Material (Material source) {
			CopyPropertiesFromMaterial (source);
			live.Add (this);
		}

		public void CopyPropertiesFromMaterial (Material source) {
			color = source.color;
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class MeshFilter : Component {
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		// Turns forward (0,0,1) onto view with up (0,1,0): a turn about y, after a tilt about x.
		public void SetLookRotation (Vector3 view) {
			double yaw = Math.Atan2 (view.x, view.z) / 2;
			double pitch = -Math.Asin (view.y / view.magnitude) / 2;
			x = (float)(Math.Cos (yaw) * Math.Sin (pitch));
			y = (float)(Math.Sin (yaw) * Math.Cos (pitch));
			z = (float)(-Math.Sin (yaw) * Math.Sin (pitch));
			w = (float)(Math.Cos (yaw) * Math.Cos (pitch));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Min (Math.Max (value, min), max);
		}

		public static float Min (float a, float b) {
			return Math.Min (a, b);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static int levelCount;
		// The scene asked for by LoadLevel, loaded by the host at the end of the frame; -1 for none.
		public static int levelToLoad = -1;

		public static void LoadLevel (int index) {
			levelToLoad = index;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
