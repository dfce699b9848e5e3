// Stand-in for the Unity engine's player loop: the scene list, frames, the lifecycle messages, Invoke and
// scene loads. The example host and the tests drive it; the game's scripts never call it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class PendingInvoke { public MonoBehaviour target; public string method; public float due; }

		public static float step = 0.02f;
		public static bool quitting;
		public static int loads;
		public static List<string> joysticks = new List<string>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<string> sceneNames = new List<string>();
		static List<Action> builders = new List<Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int pendingLoad = -1;

		/// <summary>Adds a scene to the build; its index is the order of registration.</summary>
		public static void Register(string sceneName, Action build)
		{
			sceneNames.Add(sceneName);
			builders.Add(build);
		}

		public static void Load(string sceneName)
		{
			RequestLoad(sceneName);
			LoadPending();
		}

		public static void Press(KeyCode key)
		{
			Input.pending.Add(key);
		}

		/// <summary>Keeps an object out of the scene: it is not found nor updated, only copied.</summary>
		public static void Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += step) Frame();
		}

		public static void Frame()
		{
			Input.down = Input.pending;
			Input.pending = new HashSet<KeyCode>();
			// The clock advances by a fixed step each frame, scaled by timeScale, where Unity
			// measures the real time each frame took.
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in LiveBehaviours())
			{
				if (!b.started && b.enableSent)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Only Start and Update are sent each frame, with no physics step; unlike Unity, there
			// is no FixedUpdate, LateUpdate or OnGUI.
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.enableSent) Send(b, "Update");
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Remove(i) || !i.target) continue;
				Send(i.target, i.method);
			}
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject) DestroyNow((GameObject)o);
				else if (o is Component) DestroyNow((Component)o);
			}
			destroyQueue.Clear();
			LoadPending();
		}

		/// <summary>Sends a message to every enabled behaviour on an active object.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (Behaviour b in LiveBehaviours())
				if (b.enableSent) Send(b, message, arg);
		}

		/// <summary>Empties the engine for a new run: every object, scene, invoke and key goes.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			sceneNames.Clear();
			builders.Clear();
			joysticks.Clear();
			pendingLoad = -1;
			quitting = false;
			Input.pending.Clear();
			Input.down.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		internal static void RequestLoad(string sceneName)
		{
			int index = sceneNames.IndexOf(sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = index;
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= sceneNames.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = index;
		}

		static void LoadPending()
		{
			if (pendingLoad < 0) return;
			int index = pendingLoad;
			pendingLoad = -1;
			loads++;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			building = true;
			try
			{
				builders[index]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Refresh(go);
			Broadcast("OnLevelWasLoaded", index);
		}

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is Behaviour && ((Behaviour)c).enableSent) live.Add((Behaviour)c);
			return live;
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to an object and its children as their activity changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building || !go.inScene) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (active && !c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
				}
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				bool live = active && b.enabled && !b.destroyed;
				if (live != b.enableSent)
				{
					b.enableSent = live;
					Send(b, live ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			Refresh(go);
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			go.transform.parent = null;
		}

		static void DestroyNow(Component c)
		{
			c.destroyed = true;
			Refresh(c.gameObject);
			c.gameObject.components.Remove(c);
		}

		/// <summary>Copies an object with its children and components; references inside the copy point at the copies.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					// Every instance field is copied, private and unserialized ones too, where
					// Unity's Instantiate copies only serialized fields and leaves the rest as the
					// constructor set them.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// The copy keeps its own object and lifecycle state.
						if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) && f.Name != "isEnabled") continue;
						object value = f.GetValue(pair.Key);
						if (value is Object && map.ContainsKey((Object)value)) value = map[(Object)value];
						if (value is Material) value = new Material((Material)value);
						f.SetValue(pair.Value, value);
					}
				}
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if (parent != null)
			{
				copy.transform.parent = parent;
			}
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a component; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : args);
		}

		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
