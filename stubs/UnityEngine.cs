// A plain stand-in for the Unity engine: only what src/, the iTween replacement, the example and the tests call; no rendering, sound or window.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Space = 32
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index other than 0 or 1 reads or writes z in this stub, where Unity throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity = new Quaternion { w = 1 };

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var half = angle * Math.PI / 360;
			var s = (float)Math.Sin(half);
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(half) };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Mathf
	{
		/// <summary>
		/// C#'s % keeps the sign, so a negative t differs from Unity: t = -1 with length 2 gives -1
		/// here and 1 in Unity.
		/// </summary>
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);

		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.Next(0x1000001) / 0x1000000;

		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>
		/// Unlike Unity, the copy keeps the original's name without (Clone), and only a GameObject
		/// can be copied. Fields of the copied components also still point where the original's
		/// did.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)original.MemberwiseClone();
			copy.components = new List<Component>();
			foreach (var component in ((GameObject)original).components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (clone is Renderer renderer)
				{
					renderer.material = (Material)renderer.material.MemberwiseClone();
				}
			}
			copy.transform = (Transform)copy.GetComponent(typeof(Transform));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.Add(copy);
			return copy;
		}

		/// <summary>
		/// Removal happens at once in this stub, while Unity defers destruction to the end of the
		/// frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			Engine.objects.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

		/// <summary>
		/// Only public methods are found here, and a missing receiver is silently ignored. Unity
		/// also calls non-public methods and by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
			{
				component.Message(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Renderer renderer => (Renderer)gameObject.GetComponent(typeof(Renderer));
		public Rigidbody rigidbody => (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		public GUIText guiText => (GUIText)gameObject.GetComponent(typeof(GUIText));
		public GUITexture guiTexture => (GUITexture)gameObject.GetComponent(typeof(GUITexture));

		internal void Message(string name, object value = null)
		{
			var method = GetType().GetMethod(name);
			if (method != null && !destroyed && !gameObject.destroyed)
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Engine.Send delivers Update, FixedUpdate and OnGUI whatever this flag says, while Unity
		/// skips them on a disabled behaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public void SetColor(string name, Color color)
		{
			this.color = color;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		// The axis of least overlap with another box, or -1 where the two do not overlap.
		internal int Overlap(Collider other)
		{
			var axis = -1;
			var least = float.MaxValue;
			for (var i = 0; i < 3; i++)
			{
				var overlap = (transform.localScale[i] + other.transform.localScale[i]) / 2 - Math.Abs(transform.position[i] - other.transform.position[i]);
				if (overlap <= 0)
				{
					return -1;
				}
				if (overlap < least)
				{
					least = overlap;
					axis = i;
				}
			}
			return axis;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, timeSinceLevelLoad;
		public static int frameCount;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

		// A key pressed by the host is down in the next frame and up in the one after.
		public static void Press(KeyCode key)
		{
			pressed[key] = Time.frameCount + 1;
		}

		public static bool GetKeyDown(KeyCode key) => pressed.TryGetValue(key, out var frame) && frame == Time.frameCount;

		public static bool GetKeyUp(KeyCode key) => pressed.TryGetValue(key, out var frame) && frame == Time.frameCount - 1;
	}

	public static class Screen
	{
		public static int width, height;
		public static bool fullScreen, showCursor;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int next;

		public static void LoadLevel(int index)
		{
			next = index;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Values live only in memory and Engine.Start clears them, while Unity keeps them between
	/// runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class GUI
	{
		public static List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();

		public static void Label(Rect position, Texture image)
		{
			drawn.Add((position, image));
		}
	}

	public static class Physics
	{
		static IEnumerable<Collider> Boxes() => Engine.objects.Select(o => (Collider)o.GetComponent(typeof(Collider))).Where(c => c != null).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
			foreach (var box in Boxes().Where(b => !b.isTrigger))
			{
				float near = float.MinValue, far = float.MaxValue;
				for (var i = 0; i < 3; i++)
				{
					var low = (box.transform.position[i] - box.transform.localScale[i] / 2 - origin[i]) / direction[i];
					var high = (box.transform.position[i] + box.transform.localScale[i] / 2 - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(low, high));
					far = Math.Min(far, Math.Max(low, high));
				}
				if (near >= 0 && near <= far && near <= distance && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = box, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		// Gravity and velocity move each rigidbody; its box is pushed out of solid boxes; triggers hear of what they hold.
		internal static void Simulate()
		{
			var boxes = Boxes();
			foreach (var body in Engine.objects.Select(o => (Rigidbody)o.GetComponent(typeof(Rigidbody))).Where(r => r != null).ToList())
			{
				body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				var box = (Collider)body.gameObject.GetComponent(typeof(Collider));
				foreach (var other in boxes.Where(b => box != null && b != box && !b.isTrigger))
				{
					var axis = box.Overlap(other);
					if (axis >= 0)
					{
						var position = body.transform.position;
						var side = position[axis] < other.transform.position[axis] ? -1 : 1;
						position[axis] = other.transform.position[axis] + side * (box.transform.localScale[axis] + other.transform.localScale[axis]) / 2;
						body.transform.position = position;
						body.velocity[axis] = 0;
					}
				}
			}
			// OnTriggerStay goes only to the trigger's object, for any overlapping box; Unity also
			// tells the other object and needs a Rigidbody on one of them.
			foreach (var trigger in boxes.Where(b => b.isTrigger))
			{
				foreach (var other in boxes.Where(b => b != trigger && trigger.Overlap(b) >= 0))
				{
					trigger.gameObject.SendMessage("OnTriggerStay", other);
				}
			}
		}
	}

	// The host's side: the example and the tests drive the engine through it.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static Action<int> builder;
		public static bool quit;

		// A clean start: every engine state as at launch, then level 0 made by the builder.
		public static void Start(Action<int> build)
		{
			objects.Clear();
			builder = build;
			quit = false;
			Time.time = Time.timeSinceLevelLoad = Time.frameCount = 0;
			Time.timeScale = 1;
			Input.pressed.Clear();
			Input.mousePosition = new Vector3();
			Screen.SetResolution(960, 600, false);
			Screen.showCursor = true;
			PlayerPrefs.values.Clear();
			GUI.drawn.Clear();
			Load(0);
		}

		public static void Step(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			// Awake and Start both wait for the next Step and run together there, while Unity
			// calls Awake as the component is created.
			var fresh = Behaviours().Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			fresh.ForEach(b => b.Message("Awake"));
			fresh.ForEach(b => b.Message("Start"));
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Simulate();
			}
			Send("Update");
			GUI.drawn.Clear();
			Send("OnGUI");
			if (Application.next >= 0)
			{
				Load(Application.next);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

		static void Send(string message)
		{
			foreach (var behaviour in Behaviours().Where(b => b.started).ToList())
			{
				behaviour.Message(message);
			}
		}

		static void Load(int level)
		{
			Application.next = -1;
			foreach (var gameObject in objects.Where(o => !o.kept).ToList())
			{
				Object.Destroy(gameObject);
			}
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			builder(level);
		}
	}
}
