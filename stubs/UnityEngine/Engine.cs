// The host's side of the engine stand-in (what the Unity player does): scenes registered as
// builders and loaded by index or name, the fixed-step frame loop (Start, the plain trigger test,
// Update, animations, Invoke, coroutines, scene loads, deferred Destroy), the engine messages
// called by name on the most derived method, prefabs and sprites for Resources, and the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		private class Scene
		{
			public string Name;
			public Action Build;
			public bool RealTime;
		}

		private static readonly Dictionary<int, Scene> _scenes = new Dictionary<int, Scene>();
		private static readonly HashSet<int> _loaded = new HashSet<int>();
		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Tuple<MonoBehaviour, string, double>> _invokes = new List<Tuple<MonoBehaviour, string, double>>();
		private static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static readonly List<Action> _nextFrame = new List<Action>();
		private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> _methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		private static readonly Stopwatch _clock = Stopwatch.StartNew();
		private static Dictionary<Tuple<int, int>, BoxCollider[]> _touching = new Dictionary<Tuple<int, int>, BoxCollider[]>();
		private static List<GameObject> _building;
		private static double _time;
		private static double _realFrame = -1;
		private static int _pendingLevel = -1;

		/// <summary>Seconds a frame lasts; Time.deltaTime.</summary>
		public static float Step = 1f / 60f;

		/// <summary>What the scripts threw, as the console shows it.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static string PersistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ReactionRace");

		public static long Frames { get; private set; }
		public static int LoadedLevel { get; private set; }

		#region HOST
		/// <summary>A scene: its build index, name and builder. A real-time scene's frames keep pace with the wall clock.</summary>
		public static void AddScene(int index, string name, Action build, bool realTime = false)
		{
			_scenes[index] = new Scene { Name = name, Build = build, RealTime = realTime };
		}

		/// <summary>A prefab for Resources.Load, built by the host and kept inactive as an asset.</summary>
		public static void AddPrefab(string name, Action<GameObject> build)
		{
			List<GameObject> built = _building = new List<GameObject>();
			GameObject root = new GameObject(name);
			try
			{
				build(root);
			}
			finally
			{
				_building = null;
			}
			foreach (GameObject go in built)
			{
				_objects.Remove(go);
				go._asset = true;
			}
			root._activeSelf = false;
			Resources.Prefabs[name] = root;
		}

		/// <summary>Blank sprites that Resources.LoadAll gives for a texture.</summary>
		public static void AddSprites(string texture, params string[] names)
		{
			Resources.Sprites[texture] = names.Select(n => new Sprite { name = n }).ToArray();
		}

		public static void LoadScene(int index)
		{
			Load(index, false);
		}

		public static void Frame()
		{
			_time += Step;
			// Time.deltaTime is always Step, unlike Unity's measured frame time; in a real-time
			// scene Pace waits for the wall clock instead.
			Time.deltaTime = Step;
			// Time.realtimeSinceStartup follows the simulated frame time, unlike Unity, where it
			// reads the wall clock whatever the frames do.
			Time.realtimeSinceStartup = (float)_time;
			foreach (Action action in Take(_nextFrame))
			{
				Press(action);
			}
			RunStarts();
			// Any two enabled box colliders on different objects trigger here, unlike Unity, which
			// also needs one of them to be a trigger and one to carry a Rigidbody.
			CheckTriggers();
			foreach (MonoBehaviour behaviour in Running().OfType<MonoBehaviour>().Where(b => b._started))
			{
				if (IsRunning(behaviour))
				{
					// Only Update is sent each frame; FixedUpdate, LateUpdate and OnGUI never are,
					// though Unity calls them.
					Send(behaviour, "Update", new object[0]);
				}
			}
			foreach (Behaviour behaviour in Running())
			{
				if (IsRunning(behaviour))
				{
					behaviour.Tick();
				}
			}
			RunInvokes();
			RunCoroutines(false);
			RunLoads();
			RunCoroutines(true);
			FlushDestroy();
			if (_pendingLevel >= 0)
			{
				int level = _pendingLevel;
				_pendingLevel = -1;
				Load(level, false);
			}
			Frames++;
			Pace();
		}

		/// <summary>A button press or a plug-in's callback, with what it throws reported as the console does.</summary>
		public static void Press(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report("input", e);
			}
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
		}

		/// <summary>Destroys every object and forgets what is pending, as a new player process would start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _objects.Where(go => go.transform.parent == null).ToArray())
			{
				DestroyNow(go);
			}
			_coroutines.Clear();
			_invokes.Clear();
			_loads.Clear();
			_toDestroy.Clear();
			_nextFrame.Clear();
			_loaded.Clear();
			_touching.Clear();
			Errors.Clear();
			_pendingLevel = -1;
			_time = 0;
			Frames = 0;
		}
		#endregion

		#region OBJECTS
		internal static IEnumerable<GameObject> Live()
		{
			return _objects.ToArray();
		}

		internal static void Created(GameObject go)
		{
			_objects.Add(go);
			if (_building != null)
			{
				_building.Add(go);
			}
		}

		internal static void Added(Component component)
		{
			if (_building == null && component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
			{
				Wake(behaviour);
			}
		}

		internal static void Activated(GameObject go, bool active)
		{
			if (_building != null || go._asset)
			{
				return;
			}
			foreach (GameObject child in go.Hierarchy(c => c.activeSelf).ToArray())
			{
				foreach (MonoBehaviour behaviour in child._components.OfType<MonoBehaviour>().ToArray())
				{
					if (active)
					{
						Wake(behaviour);
					}
					else
					{
						Sleep(behaviour);
					}
				}
			}
		}

		internal static void Enabled(Behaviour behaviour)
		{
			MonoBehaviour mono = behaviour as MonoBehaviour;
			if (mono == null || _building != null || !behaviour.gameObject.activeInHierarchy)
			{
				return;
			}
			if (behaviour.enabled)
			{
				Wake(mono);
			}
			else if (mono._onEnabled)
			{
				mono._onEnabled = false;
				Send(mono, "OnDisable", new object[0]);
			}
		}

		private static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour._awoken)
			{
				behaviour._awoken = true;
				Send(behaviour, "Awake", new object[0]);
			}
			if (behaviour.enabled && !behaviour._onEnabled && behaviour.gameObject.activeInHierarchy)
			{
				behaviour._onEnabled = true;
				Send(behaviour, "OnEnable", new object[0]);
			}
		}

		/// <summary>OnDisable, and the object's coroutines and invokes stop, as when its object goes inactive.</summary>
		private static void Sleep(MonoBehaviour behaviour)
		{
			if (behaviour._onEnabled)
			{
				behaviour._onEnabled = false;
				Send(behaviour, "OnDisable", new object[0]);
			}
			foreach (Coroutine coroutine in _coroutines.Where(c => c.owner == behaviour))
			{
				coroutine.done = true;
			}
			_invokes.RemoveAll(i => ReferenceEquals(i.Item1, behaviour));
		}

		internal static void Destroy(Object o)
		{
			if (o && !_toDestroy.Contains(o))
			{
				_toDestroy.Add(o);
			}
		}

		private static void FlushDestroy()
		{
			while (_toDestroy.Count > 0)
			{
				foreach (Object o in Take(_toDestroy))
				{
					DestroyNow(o);
				}
			}
		}

		private static void DestroyNow(Object o)
		{
			if (!o)
			{
				return;
			}
			GameObject go = o as GameObject;
			List<GameObject> all = go != null ? go.Hierarchy().ToList() : new List<GameObject>();
			List<Component> components = go != null ? all.SelectMany(g => g._components).ToList() : new List<Component> { (Component)o };
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
			{
				Sleep(behaviour);
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b._awoken))
			{
				Send(behaviour, "OnDestroy", new object[0]);
			}
			foreach (Component component in components)
			{
				component._destroyed = true;
				component.gameObject._components.Remove(component);
			}
			foreach (GameObject g in all)
			{
				g._destroyed = true;
				_objects.Remove(g);
			}
			if (go != null)
			{
				go.transform.parent = null;
			}
		}

		/// <summary>Instantiate: a copy of the object and its children, references inside it pointed at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is Component component ? component.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> built = _building = new List<GameObject>();
			GameObject copy;
			try
			{
				copy = Copy(source, null, map);
			}
			finally
			{
				_building = null;
			}
			// The clone is active whatever the source's state, unlike Unity, which keeps the
			// original's active state; since prefabs are stored inactive here, a clone from
			// Resources.Load still comes out active.
			copy._activeSelf = true;
			copy._name = source._name + "(Clone)";
			foreach (Component c in built.SelectMany(g => g._components))
			{
				Remap(c, map);
			}
			foreach (MonoBehaviour behaviour in built.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
			{
				Wake(behaviour);
			}
			return map[original];
		}

		private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source._name) { layer = source.layer };
			go._activeSelf = source._activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.parent = parent;
			foreach (Component component in source._components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private ones included, unlike Unity's
				// Instantiate, which copies only serialized fields and leaves the rest at their
				// defaults.
				Component copy = (Component)component.ShallowCopy();
				copy.gameObject = go;
				if (copy is MonoBehaviour behaviour)
				{
					behaviour._awoken = behaviour._onEnabled = behaviour._started = false;
				}
				go._components.Add(copy);
				map[component] = copy;
			}
			foreach (Transform child in source.transform._children)
			{
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		/// <summary>
		/// Only fields holding an Object or an array of them are pointed at the copies; a List of
		/// them keeps pointing at the originals, where Unity remaps serialized lists too.
		/// </summary>
		private static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					Object target;
					if (value is Object o && map.TryGetValue(o, out target))
					{
						field.SetValue(component, target);
					}
					else if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object element && map.TryGetValue(element, out target))
							{
								copy.SetValue(target, i);
							}
						}
						field.SetValue(component, copy);
					}
				}
			}
		}
		#endregion

		#region MESSAGES
		/// <summary>Calls a message as Unity does: by name, on the most derived method of that name, whatever its access.</summary>
		internal static void Send(MonoBehaviour target, string name, object[] args)
		{
			MethodInfo method = Method(target.GetType(), name, args.Length);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(target.GetType().Name + "." + name, e.InnerException);
			}
		}

		private static MethodInfo Method(Type type, string name, int arguments)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, arguments);
			MethodInfo found;
			if (!_methods.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo[] methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && !m.IsGenericMethod).ToArray();
					found = methods.FirstOrDefault(m => m.GetParameters().Length == arguments) ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
				}
				_methods[key] = found;
			}
			return found;
		}

		private static void Report(string where, Exception e)
		{
			string line = "[exception] " + e.GetType().Name + " in " + where + ": " + e.Message;
			Console.WriteLine(line + Environment.NewLine + e.StackTrace);
			Errors.Add(line);
		}

		private static void Broadcast(string name)
		{
			foreach (MonoBehaviour behaviour in _objects.ToArray().SelectMany(go => go._components.OfType<MonoBehaviour>()))
			{
				Send(behaviour, name, new object[0]);
			}
		}
		#endregion

		#region FRAME
		internal static void NextFrame(Action action)
		{
			_nextFrame.Add(action);
		}

		private static List<T> Take<T>(List<T> list)
		{
			List<T> taken = list.ToList();
			list.Clear();
			return taken;
		}

		private static bool IsRunning(Behaviour behaviour)
		{
			return !behaviour._destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static List<Behaviour> Running()
		{
			return _objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
		}

		private static void RunStarts()
		{
			List<MonoBehaviour> waiting;
			while ((waiting = Running().OfType<MonoBehaviour>().Where(b => !b._started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in waiting.Where(b => IsRunning(b) && !b._started))
				{
					behaviour._started = true;
					Send(behaviour, "Start", new object[0]);
				}
			}
		}

		/// <summary>Enabled box colliders that begin or stop overlapping send OnTriggerEnter/Exit to both objects.</summary>
		private static void CheckTriggers()
		{
			List<BoxCollider> colliders = _objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			Dictionary<Tuple<int, int>, BoxCollider[]> touching = new Dictionary<Tuple<int, int>, BoxCollider[]>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
					{
						touching[Tuple.Create(colliders[i]._id, colliders[j]._id)] = new[] { colliders[i], colliders[j] };
					}
				}
			}
			List<BoxCollider[]> entered = touching.Where(t => !_touching.ContainsKey(t.Key)).Select(t => t.Value).ToList();
			List<BoxCollider[]> exited = _touching.Where(t => !touching.ContainsKey(t.Key)).Select(t => t.Value).ToList();
			_touching = touching;
			foreach (BoxCollider[] pair in entered)
			{
				pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1]);
				pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0]);
			}
			foreach (BoxCollider[] pair in exited)
			{
				pair[0].gameObject.SendMessage("OnTriggerExit", pair[1]);
				pair[1].gameObject.SendMessage("OnTriggerExit", pair[0]);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			_invokes.Add(Tuple.Create(owner, method, _time + time));
		}

		private static void RunInvokes()
		{
			foreach (Tuple<MonoBehaviour, string, double> due in _invokes.Where(i => i.Item3 <= _time + 1e-6).ToList())
			{
				_invokes.Remove(due);
				if (due.Item1 && due.Item1.gameObject.activeInHierarchy)
				{
					Send(due.Item1, due.Item2, new object[0]);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Errors.Add("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				Console.WriteLine(Errors[Errors.Count - 1]);
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			_coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		private static void Resume(Coroutine coroutine)
		{
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(coroutine.owner.GetType().Name + " coroutine", e);
				more = false;
			}
			if (!more)
			{
				coroutine.done = true;
				return;
			}
			coroutine.waitingFor = coroutine.routine.Current;
			coroutine.resumeFrame = Frames + 1;
			if (coroutine.waitingFor is WaitForSeconds wait)
			{
				coroutine.resumeTime = _time + wait.seconds;
			}
		}

		private static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			object waitingFor = coroutine.waitingFor;
			if (waitingFor is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (waitingFor is WaitForSeconds)
			{
				return _time >= coroutine.resumeTime - 1e-6;
			}
			if (waitingFor is Coroutine inner)
			{
				return inner.done;
			}
			if (waitingFor is AsyncOperation operation)
			{
				return operation.isDone;
			}
			return Frames >= coroutine.resumeFrame;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (!coroutine.done && Ready(coroutine, endOfFrame))
				{
					Resume(coroutine);
				}
			}
			_coroutines.RemoveAll(c => c.done);
		}
		#endregion

		#region SCENES
		internal static void LoadLevelAtEndOfFrame(int index)
		{
			_pendingLevel = index;
		}

		internal static AsyncOperation LoadAsync(string name, bool additive)
		{
			// A name with no registered scene makes First throw InvalidOperationException, where
			// Unity logs an error instead of throwing.
			AsyncOperation operation = new AsyncOperation { scene = _scenes.First(s => s.Value.Name == name).Key, additive = additive };
			_loads.Add(operation);
			return operation;
		}

		/// <summary>An asynchronous load takes a frame to reach 0.9 and then waits there until its activation is allowed.</summary>
		private static void RunLoads()
		{
			foreach (AsyncOperation operation in _loads.ToArray())
			{
				if (!_loads.Contains(operation))
				{
					continue;
				}
				if (operation.progress < 0.9f)
				{
					operation.progress = 0.9f;
				}
				else if (operation.allowSceneActivation)
				{
					_loads.Remove(operation);
					Load(operation.scene, operation.additive);
					operation.progress = 1f;
					operation.isDone = true;
				}
			}
		}

		/// <summary>A single load destroys the open scenes' objects (not those kept) and their pending loads; an additive one keeps them.</summary>
		private static void Load(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in _objects.Where(go => go.transform.parent == null && !go._kept).ToArray())
				{
					DestroyNow(go);
				}
				_loads.Clear();
				_loaded.Clear();
				LoadedLevel = index;
			}
			_loaded.Add(index);
			List<GameObject> built = _building = new List<GameObject>();
			try
			{
				_scenes[index].Build();
			}
			finally
			{
				_building = null;
			}
			foreach (MonoBehaviour behaviour in built.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
			{
				Wake(behaviour);
			}
		}

		/// <summary>While a real-time scene is open, each frame waits until the wall clock has caught up with it.</summary>
		private static void Pace()
		{
			if (!_loaded.Any(i => _scenes[i].RealTime))
			{
				_realFrame = -1;
				return;
			}
			double now = _clock.Elapsed.TotalSeconds;
			_realFrame = _realFrame < 0 ? now : _realFrame + Step;
			while (_clock.Elapsed.TotalSeconds < _realFrame)
			{
				Thread.Sleep(1);
			}
		}
		#endregion
	}
}
