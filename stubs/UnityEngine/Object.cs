// Stand-in for the Unity engine, not Unity's own code: the object model that the game's scripts
// use (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform). Messages, frames and
// scenes are run by Engine.cs in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object obj) { return obj != null; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// This stub gives the bare name, while Unity's Object.ToString appends the type in
		/// parentheses, so GameHost.Show prints plain names here.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be cloned in this stub, and any other Object fails the cast;
			// Unity's Instantiate also copies a Component together with its GameObject and returns
			// the copied component.
			return Engine.Instantiate((GameObject)original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }

		public static Object FindObjectOfType(Type type) { return Engine.FindObjectOfType(type); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool inScene;
		internal Func<GameObject> builder;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Created(this);
		}

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeFlag && ((object)parent == null ? inScene : parent.gameObject.activeInHierarchy);
			}
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) { Engine.SetActive(this, value, false); }

		public void SetActiveRecursively(bool value) { Engine.SetActive(this, value, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Added(component);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal void Detach(Component component) { components.Remove(component); }

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string typeName)
		{
			foreach (Component c in components)
				if (c.GetType().Name == typeName && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed)
							found.Add((T)c);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Send((MonoBehaviour)c, methodName, value);
		}

		/// <summary>
		/// A name, or a path with '/' from a root object; active objects only.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (parts.Length > 1 && (object)go.transform.parent != null))
					continue;
				if (parts.Length == 1)
					return go;
				Transform child = go.transform.Find(parts[1]);
				if ((object)child != null && child.gameObject.activeInHierarchy)
					return child.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string typeName) { return gameObject.GetComponent(typeName); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	/// <summary>
	/// World position is the parent's plus the local one; rotation and scale are kept, not composed.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if ((object)parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
		/// where Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A child by name, or a path of names with '/'; inactive children are found too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// Moves along world axes and ignores rotation; Unity's Translate(Vector3) defaults to
		/// Space.Self and moves along the object's rotated local axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
