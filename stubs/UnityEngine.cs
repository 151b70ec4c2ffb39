// Stand-in for the Unity engine (not Unity): only the members that the game's scripts and the start
// call, written from those callers. No rendering: a plain scene of objects, a frame loop that calls
// the scripts' methods by name, a flat floor at y = 0 and round trigger colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's entry: starts with the scenes by build index, loads them and runs the frames.
	/// </summary>
	public static class Engine
	{
		static Action[] scenes;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static int sceneToLoad = -1;

		public static void Start(params Action[] sceneBuilders)
		{
			scenes = sceneBuilders;
			scene.Clear();
			timers.Clear();
			Time.time = 0f;
			Load(0);
		}

		/// <summary>
		/// Drops the scene's objects but those kept by DontDestroyOnLoad, builds the scene, then
		/// awakes every new object once the whole scene exists.
		/// </summary>
		static void Load(int index)
		{
			scene.RemoveAll(o => !o.kept);
			touching.Clear();
			int first = scene.Count;
			scenes[index]();
			foreach (GameObject o in scene.Skip(first).ToList()) Awake(o);
		}

		/// <summary>
		/// Takes an object out of the scene, so that it only serves as a prefab for Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject o)
		{
			Remove(o);
			return o;
		}

		/// <summary>
		/// One frame: Start, Update, triggers, LateUpdate, due timers, then a requested scene load.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
			Triggers();
			foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
			foreach (var timer in timers.Where(t => t.Key <= Time.time).ToList()) { timers.Remove(timer); timer.Value(); }
			Input.buttonUp = null;
			int index = sceneToLoad;
			sceneToLoad = -1;
			if (index >= 0) Load(index);
		}

		internal static IEnumerable<GameObject> Active()
		{
			return scene.Where(o => o.activeInHierarchy);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		internal static void Awake(GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (Transform child in o.transform.children) Awake(child.gameObject);
		}

		internal static void Remove(GameObject o)
		{
			scene.Remove(o);
			foreach (Transform child in o.transform.children) Remove(child.gameObject);
		}

		internal static void After(float delay, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
		}

		/// <summary>
		/// Calls the named method, private or inherited, as Unity does; an exception is logged.
		/// </summary>
		internal static void Call(Component target, string name, params object[] args)
		{
			var key = Tuple.Create(target.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type type = key.Item1; method == null && type != null; type = type.BaseType)
					method = type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			try { method?.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		/// <summary>
		/// Every overlapping pair of colliders gets OnTriggerStay on both sides, and OnTriggerExit
		/// once they part.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = Active().Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
						now.Add(Tuple.Create(colliders[i], colliders[j]));
			foreach (var pair in now) Touch(pair, "OnTriggerStay");
			foreach (var pair in touching.Except(now)) Touch(pair, "OnTriggerExit");
			touching = now;
		}

		static void Touch(Tuple<Collider, Collider> pair, string message)
		{
			foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>()) Call(b, message, pair.Item2);
			foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>()) Call(b, message, pair.Item1);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies the prefab with its children and components into the scene, then awakes the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return copy;
		}

		public static void Destroy(GameObject obj, float t)
		{
			Engine.After(t, () => Engine.Remove(obj));
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Active().SelectMany(o => o.components).OfType<T>().ToArray();
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(o => o.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(o => o.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(o => o.tag == tag).ToArray(); }

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			if (parent != null) copy.transform.parent = parent;
			Engine.scene.Add(copy);
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal virtual Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		/// <summary>
		/// Follows a path of child names, such as "Rex/root/spine0"; null when a name is missing.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string name in path.Split('/'))
				found = found?.children.FirstOrDefault(c => c.name == name);
			return found;
		}

		internal override Component Copy(GameObject owner)
		{
			Transform copy = (Transform)base.Copy(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the named method after time seconds, then every repeatRate seconds while the
		/// object is in the scene.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.After(time, () =>
			{
				if (!Engine.scene.Contains(gameObject)) return;
				Engine.Call(this, methodName);
				InvokeRepeating(methodName, repeatRate, repeatRate);
			});
		}
	}

	public class SerializeField : Attribute { }

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("PlayOneShot " + clip.name + " " + volumeScale);
		}
	}

	/// <summary>
	/// Holds its parameters only: there are no clips, so no state is ever playing.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public void SetFloat(string name, float value) { parameters[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		internal override Component Copy(GameObject owner)
		{
			Animator copy = (Animator)base.Copy(owner);
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) { return false; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, freezeRotation;
		public Vector3 velocity;
		public float mass = 1f;
	}

	/// <summary>
	/// A sphere of the given radius around the object's position.
	/// </summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	/// <summary>
	/// Looks straight down on the floor: the screen point (x, y) lies over the floor point (x, 0, y).
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0f, -1f, 0f));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>
		/// The only thing to hit is the floor, the plane y = 0 on the layer "Floor".
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			direction = direction.normalized;
			float distance = -origin.y / direction.y;
			hitInfo = new RaycastHit { point = origin + direction * distance, normal = new Vector3(0f, 1f, 0f) };
			return (layerMask & LayerMask.GetMask("Floor")) != 0 && distance >= 0f && distance <= maxDistance;
		}
	}

	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Floor" };

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Select(n => Array.IndexOf(layers, n)).Where(i => i >= 0).Sum(i => 1 << i);
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	/// <summary>
	/// Input as the host hands it in for one frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static string buttonUp;

		public static bool GetButtonUp(string buttonName) { return buttonUp == buttonName; }
	}

	public static class Screen
	{
		public static int height = 1920;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName;
		public static string streamingAssetsPath = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "StreamingAssets");
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>
	/// Reads the file at its address at once.
	/// </summary>
	public class WWW
	{
		public readonly byte[] bytes;
		public readonly bool isDone = true;

		public WWW(string url) { bytes = File.ReadAllBytes(url); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Presses on buttons reach their handlers directly, so no tap is ever over one.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }

		public bool IsPointerOverGameObject() { return false; }
	}
}
