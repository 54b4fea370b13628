// Stand-in for the Unity engine's object model (a plain stand-in, not the engine): objects that are
// false once destroyed, GameObjects with components and children, and Transforms that keep world
// positions only. Just the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		/// <summary>Clones the whole GameObject with its children and components, named as the engine
		/// names a clone.</summary>
		public static Object Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = original.Clone(position - original.transform.position);
			clone.name = original.name + "(Clone)";
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>A GameObject goes with its components and children; a component goes alone.</summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject == null) {
				obj.destroyed = true;
				return;
			}
			gameObject.transform.parent = null;
			gameObject.MarkDestroyed();
		}

		/// <summary>The live behaviours of type T on active objects.</summary>
		public static T[] FindObjectsOfType<T> () {
			List<T> found = new List<T>();
			foreach (MonoBehaviour behaviour in Engine.behaviours)
				if (behaviour is T match && behaviour && behaviour.gameObject.activeInHierarchy)
					found.Add(match);
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name) {
			this.name = name;
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>Adds the component and calls its Awake, as the engine does.</summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			Attach(component);
			if (component is MonoBehaviour behaviour)
				Engine.Call(behaviour, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components)
				if (component is T match && !component.destroyed)
					return match;
			return default(T);
		}

		public T GetComponentInChildren<T> () {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>This object's own components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T>();
			foreach (Component component in components)
				if (component is T match && !component.destroyed)
					found.Add(match);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		void Attach (Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				behaviour.started = false;
				Engine.behaviours.Add(behaviour);
			}
		}

		/// <summary>Children keep their places relative to the clone, moved by offset.</summary>
		internal GameObject Clone (Vector3 offset) {
			GameObject clone = new GameObject(name);
			clone.activeSelf = activeSelf;
			clone.transform.position = transform.position + offset;
			clone.transform.eulerAngles = transform.eulerAngles;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in components)
				if (!(component is Transform) && !component.destroyed)
					clone.Attach(component.Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Clone(offset).transform.SetParent(clone.transform);
			return clone;
		}

		internal void MarkDestroyed () {
			destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T>(); }

		internal Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) { System.Console.WriteLine(message); }
	}

	/// <summary>Keeps the world position, the rotation as Euler angles, and the children.</summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>Where +Z points after the rotation (Y, then X, in degrees). Unrotated it is
		/// exactly (0, 0, 1): 0 - sin keeps y at +0, as the engine has it, where -sin gives -0.</summary>
		public Vector3 forward {
			get {
				float x = eulerAngles.x * System.MathF.PI / 180, y = eulerAngles.y * System.MathF.PI / 180;
				return new Vector3(Mathf.Cos(x) * Mathf.Sin(y), 0 - Mathf.Sin(x), Mathf.Cos(x) * Mathf.Cos(y));
			}
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent (Transform newParent) {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		/// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
		public Transform Find (string path) {
			Transform found = this;
			foreach (string part in path.Split('/')) {
				found = found.children.Find(child => child.name == part);
				if (found == null)
					return null;
			}
			return found;
		}
	}
}
