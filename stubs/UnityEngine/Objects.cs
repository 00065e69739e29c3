// Stand-in for the Unity engine: objects, components, the frame and scenes. Not Unity's code;
// written from what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: the live objects, the frame, the log and a fresh start.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
		internal static readonly List<GameObject> _pendingDestroys = new List<GameObject>();

		/// <summary>
		/// What Debug.Log and the caught exceptions wrote, oldest first; the host reads and clears it.
		/// </summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>
		/// The keys the host holds down during the coming frame.
		/// </summary>
		public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();

		internal static readonly HashSet<KeyCode> _keysHeldLastFrame = new HashSet<KeyCode>();

		public static bool QuitRequested;

		public static GameObject[] Objects
		{
			get { return _objects.ToArray(); }
		}

		/// <summary>
		/// Runs one frame: a pending scene load, every Start that is due, every Update, then the
		/// objects that Destroy was called on are removed and the held keys are remembered.
		/// </summary>
		public static void RunFrame()
		{
			SceneManager.LoadPending();
			while (_pendingStarts.Count > 0)
			{
				MonoBehaviour behaviour = _pendingStarts[0];
				_pendingStarts.RemoveAt(0);
				if (_pendingDestroys.Contains(behaviour.gameObject))
				{
					continue; // destroyed in Awake: never started
				}

				Call(behaviour, "Start");
				behaviour._started = true;
			}

			foreach (GameObject obj in Objects)
			{
				foreach (MonoBehaviour behaviour in obj._components.OfType<MonoBehaviour>().ToArray())
				{
					if (behaviour._started)
					{
						Call(behaviour, "Update");
					}
				}
			}

			_pendingDestroys.ForEach(Remove);
			_pendingDestroys.Clear();
			_keysHeldLastFrame.Clear();
			_keysHeldLastFrame.UnionWith(HeldKeys);
		}

		/// <summary>
		/// Starts from nothing: no objects, scenes, listeners, pending load, keys, prefs or log.
		/// </summary>
		public static void Reset()
		{
			_objects.Clear();
			_pendingStarts.Clear();
			_pendingDestroys.Clear();
			Log.Clear();
			HeldKeys.Clear();
			_keysHeldLastFrame.Clear();
			QuitRequested = false;
			PlayerPrefs.Clear();
			SceneManager.Reset();
		}

		/// <summary>
		/// Runs an action as the engine runs a script's code: an exception is logged, not thrown.
		/// </summary>
		public static void Catch(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
				{
					e = e.InnerException;
				}

				Log.Add(e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>
		/// Calls a method of that name with no parameters, public or not, if the behaviour is live.
		/// </summary>
		internal static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = behaviour.GetType().GetMethod(name,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null && !behaviour.gameObject._destroyed)
			{
				Catch(delegate { method.Invoke(behaviour, null); });
			}
		}

		internal static void Add(GameObject obj)
		{
			_objects.Add(obj);
		}

		internal static void Awaken(MonoBehaviour behaviour)
		{
			Call(behaviour, "Awake");
			Call(behaviour, "OnEnable");
			_pendingStarts.Add(behaviour);
		}

		internal static void Remove(GameObject obj)
		{
			obj._destroyed = true;
			_objects.Remove(obj);
			foreach (Transform child in obj.transform._children)
			{
				Remove(child.gameObject);
			}
		}

		internal static void UnloadScene()
		{
			foreach (GameObject obj in Objects)
			{
				if (!obj._kept)
				{
					Remove(obj);
				}
			}
		}
	}

	public class Object
	{
		public string name { get; set; }

		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original._components.Where(c => !(c is Transform)).ToArray())
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy._components.Add(clone);
			}

			foreach (MonoBehaviour behaviour in copy._components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Awaken(behaviour);
			}

			return copy;
		}

		public static void Destroy(GameObject obj)
		{
			Engine._pendingDestroys.Add(obj);
		}

		public static void DontDestroyOnLoad(GameObject obj)
		{
			obj._kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _destroyed;
		internal bool _kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public Transform transform { get; private set; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			_components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.Awaken(component as MonoBehaviour);
			}

			return component;
		}

		public T GetComponent<T>()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Looks at this object, then at its children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform._children)
			{
				if (found != null)
				{
					break;
				}

				found = child.gameObject.GetComponentInChildren<T>();
			}

			return found;
		}

		/// <summary>
		/// Calls the method of that name with no parameters on each MonoBehaviour of the object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Call(behaviour, methodName);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		/// <summary>
		/// The copy that Instantiate gives: the same field values, for the caller to attach.
		/// </summary>
		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
	}

	/// <summary>
	/// Position and scale only; a child's position follows its parent's.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}

			_parent = parent;
			_parent._children.Add(this);
			if (worldPositionStays)
			{
				position = world;
			}
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>
	/// Loads the scenes that the host registered by name, at the start of the next frame.
	/// </summary>
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
		static Scene _active;
		static string _pending;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		/// <summary>
		/// Registers the action that builds the scene's objects; the host's part.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			_builders[name] = build;
		}

		public static void LoadScene(string sceneName)
		{
			_pending = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return _active;
		}

		internal static void LoadPending()
		{
			if (_pending == null)
			{
				return;
			}

			Scene old = _active;
			_active.name = _pending;
			_pending = null;
			if (old.name != null)
			{
				Engine.Catch(delegate { sceneUnloaded?.Invoke(old); });
				Engine.UnloadScene();
			}

			_builders[_active.name]();
			Engine.Catch(delegate { sceneLoaded?.Invoke(_active, LoadSceneMode.Single); });
		}

		internal static void Reset()
		{
			_builders.Clear();
			_active = new Scene();
			_pending = null;
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
