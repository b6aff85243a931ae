// Stand-in for the game engine's API (Unity's UnityEngine namespace): objects, components, the
// life cycle, scenes and the frame loop, only as far as the game scripts call them. Rendering,
// physics and the editor are not rebuilt. EngineHost is the side the host program (example/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string m_name = string.Empty;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = EngineHost.CopyHierarchy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					EngineHost.CopyFields(pair.Key, pair.Value, map);
				}
			}
			foreach (Object o in map.Values)
			{
				if (o is MonoBehaviour)
				{
					EngineHost.Wake((MonoBehaviour)o);
				}
			}
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			EngineHost.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		/// <summary>
		/// Inactive objects are searched too in this stub, while Unity's FindObjectOfType skips
		/// inactive objects.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineHost.objects)
			{
				T found = go.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
			// object's behaviours.
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				EngineHost.Wake((MonoBehaviour)c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		/// <summary>
		/// Inactive children are included in this stub; Unity's GetComponentsInChildren without an
		/// argument leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		// Called when the component's object leaves its parent by being destroyed.
		internal virtual void OnLeftParent(Transform oldParent)
		{
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			// Only the flag changes in this stub; in Unity, setting enabled calls OnEnable or
			// OnDisable.
			set { m_enabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake;
		[NonSerialized] internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			EngineHost.Step(routine);
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		private Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null)
				{
					m_parent.children.Remove(this);
				}
				m_parent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public Vector3 position
		{
			// Adds the parent's position only, ignoring the parent's rotation and scale, which
			// Unity applies.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public static class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}

		public static string persistentDataPath { get; set; }

		public static void LoadLevel(string name)
		{
			EngineHost.pendingScene = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(EngineHost.sceneNames[index]);
		}

		/// <summary>
		/// In this stub the scene loads at the end of the current RunFrame and progress jumps from
		/// 0 to 1, whereas Unity loads in the background over several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			EngineHost.pendingLoad = new AsyncOperation();
			return EngineHost.pendingLoad;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		// Asks the host to end the program after this frame's work.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Reads a file of src/Resources that the build copies beside the binaries.
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			// Reads any file with this name and any extension from disk. Only TextAsset comes back
			// here; any other T gives null.
			string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			if (file == null)
			{
				return null;
			}
			TextAsset asset = new TextAsset();
			asset.name = path;
			asset.text = File.ReadAllText(file);
			return asset as T;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step in this stub; Unity measures it from the real frame time.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		private static int level = 2;

		public static void SetQualityLevel(int index)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	// The host's side of the engine: scenes, the frame loop, deferred destruction and scene changes.
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static readonly List<string> sceneNames = new List<string>();
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static List<MonoBehaviour> sleeping;
		internal static string pendingScene;
		internal static AsyncOperation pendingLoad;

		// Exceptions thrown by scripts during frames, logged as the engine logs them.
		public static readonly List<Exception> Errors = new List<Exception>();

		// Set by Application.Quit: the host ends the program.
		public static bool QuitRequested { get; internal set; }

		public static void AddScene(string name, Action builder)
		{
			sceneNames.Add(name);
			builders[name] = builder;
		}

		// Destroys every object, kept ones too, and forgets the scenes and the plugin's listeners:
		// a new start of the program.
		public static void Reset()
		{
			AndroidInAppPurchaseManager.ClearListeners();
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
			{
				DestroyNow(go);
			}
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			sceneNames.Clear();
			builders.Clear();
			Errors.Clear();
			QuitRequested = false;
			pendingScene = null;
			Time.time = 0;
		}

		public static void LoadScene(string name)
		{
			Action builder;
			if (!builders.TryGetValue(name, out builder))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build.");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
			{
				DestroyNow(go);
			}
			// Awake and OnEnable wait until the whole scene stands, then run together.
			sleeping = new List<MonoBehaviour>();
			try
			{
				builder();
			}
			finally
			{
				List<MonoBehaviour> woken = sleeping;
				sleeping = null;
				woken.ForEach(Wake);
			}
		}

		public static T Find<T>() where T : Component
		{
			return Object.FindObjectOfType<T>();
		}

		public static IEnumerable<Component> AllComponents()
		{
			return objects.ToList().SelectMany(o => o.components.ToList()).Where(c => !c.destroyed);
		}

		public static void RunFrame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(Runs).Where(b => !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				// FixedUpdate runs exactly once per frame and LateUpdate never runs here; Unity
				// runs FixedUpdate zero or more times per frame on its own timestep.
				foreach (MonoBehaviour b in live.Where(b => b.started))
				{
					if (Runs(b))
					{
						Call(b, message);
					}
				}
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToList())
			{
				if (routine.Key == null || !Step(routine.Value))
				{
					coroutines.Remove(routine);
				}
			}
			foreach (Object o in pendingDestroy.ToList())
			{
				DestroyNow(o);
			}
			pendingDestroy.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				AsyncOperation load = pendingLoad;
				pendingScene = null;
				pendingLoad = null;
				LoadScene(scene);
				if (load != null)
				{
					load.progress = 1;
					load.isDone = true;
				}
			}
		}

		private static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awake && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static bool Step(IEnumerator routine)
		{
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			AsyncOperation load = routine.Current as AsyncOperation;
			if ((wait != null && wait.until > Time.time) || (load != null && !load.isDone))
			{
				return true;
			}
			return routine.MoveNext();
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (sleeping != null)
			{
				sleeping.Add(b);
				return;
			}
			// Awake runs even on an inactive object here; Unity waits until the object is first
			// activated.
			b.awake = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed)
			{
				Call(b, "OnEnable");
			}
		}

		internal static void Call(Component c, string message)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						m.Invoke(c, null);
					}
					catch (TargetInvocationException e)
					{
						Errors.Add(e.InnerException);
						Debug.LogError(e.InnerException);
					}
					return;
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Retire(c);
				c.gameObject.components.Remove(c);
				return;
			}
			Transform oldParent = go.transform.parent;
			go.transform.parent = null;
			if (oldParent != null)
			{
				foreach (Component c in go.components.ToList())
				{
					c.OnLeftParent(oldParent);
				}
			}
			DestroyTree(go);
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components.ToList())
			{
				Retire(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void Retire(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awake && !b.destroyed)
			{
				if (b.enabled)
				{
					Call(b, "OnDisable");
				}
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Copies a component's fields as the engine's serializer would: delegates and [NonSerialized]
		// fields are left out, and references into the copied hierarchy point at the copies.
		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity's serializer, this copies private fields without SerializeField
					// too, and lists and other plain objects end up shared with the original
					// rather than cloned.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					object value = f.GetValue(from);
					Object reference = value as Object;
					Object mapped;
					if (reference != null && map.TryGetValue(reference, out mapped))
					{
						value = mapped;
					}
					f.SetValue(to, value);
				}
			}
		}
	}
}
