// Stand-in for the Unity engine's object model (UnityEngine.Object and GameObject), headless:
// names, lifetime, activation, components and lookups, driven by Engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private static int _lastId;
		internal int _id = NewId();
		internal string _name = string.Empty;
		internal bool _destroyed;

		/// <summary>
		/// Setting a component's name only changes a field the getter never reads for components,
		/// unlike Unity, where it renames the GameObject.
		/// </summary>
		public string name
		{
			get { return this is Component component && (object)component.gameObject != null ? component.gameObject._name : _name; }
			set { _name = value; }
		}

		/// <summary>A destroyed object reads as null, as in Unity.</summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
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
			return _id;
		}

		internal static int NewId()
		{
			return ++_lastId;
		}

		/// <summary>A field-by-field copy with an id of its own, for Instantiate.</summary>
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy._id = NewId();
			return copy;
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component component ? component.gameObject : (GameObject)o;
			while (go.transform.parent != null)
			{
				go = go.transform.parent.gameObject;
			}
			go._kept = true;
		}

		public static Object FindObjectOfType(System.Type type)
		{
			return Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go._components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _kept;
		internal bool _asset;
		internal bool _activeSelf = true;

		public int layer;

		public GameObject(string name = "GameObject")
		{
			_name = name;
			// Every object gets a RectTransform, where Unity gives ordinary objects a plain
			// Transform.
			transform = new RectTransform { gameObject = this };
			_components.Add(transform);
			Engine.Created(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == _activeSelf)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (activeInHierarchy != wasActive)
			{
				Engine.Activated(this, value);
			}
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches; Unity also takes a path with slashes.
			return Engine.Live().FirstOrDefault(go => go._name == name && go.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			_components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return _components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>This object and its active children, as Unity's default does.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return Hierarchy(child => child.activeSelf).SelectMany(go => go._components.OfType<T>()).ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy(System.Func<GameObject, bool> descend = null)
		{
			yield return this;
			foreach (Transform child in transform._children.ToArray())
			{
				if (descend == null || descend(child.gameObject))
				{
					foreach (GameObject go in child.gameObject.Hierarchy(descend))
					{
						yield return go;
					}
				}
			}
		}

		/// <summary>Calls the named method on every script of this object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message no script answers is ignored, while Unity's default SendMessage logs an
			// error when there is no receiver.
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Send(behaviour, methodName, value == null ? new object[0] : new[] { value });
			}
		}
	}
}
