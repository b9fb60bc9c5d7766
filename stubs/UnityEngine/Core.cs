// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, only the
// members that the game's scripts and the example call, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Instantiate (original, position, rotation, null);
		}

		/// <summary>A fresh copy of a prefab from Resources.Load.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation, Transform parent) {
			// Only a Prefab from Resources.Load can be copied here; any other object throws
			// InvalidCastException, whereas Unity clones any object.
			GameObject copy = ((Prefab) original).build ();
			copy.transform.parent = parent;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Carried out at the end of the frame.</summary>
		public static void Destroy (Object obj) { PlayerLoop.destroyed.Add ((GameObject) obj); }
	}

	/// <summary>What Resources.Load hands out: the host's recipe for a new copy of a prefab.</summary>
	public class Prefab : Object {
		internal readonly Func<GameObject> build;
		public Prefab (string name, Func<GameObject> build) { this.name = name; this.build = build; }
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; unlike Unity, no OnEnable or OnDisable runs.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class {
			foreach (Component component in components) { if (component is T found) return found; }
			return null;
		}

		/// <summary>
		/// Inactive children are searched too, whereas Unity's default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : class {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children) { if (found == null) found = child.gameObject.GetComponentInChildren<T> (); }
			return found;
		}

		public static GameObject Find (string name) { return all.Find (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return all.Find (g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs to the first yield now; the rest in the frame loop.</summary>
		public void StartCoroutine (IEnumerator routine) { PlayerLoop.Resume (new PlayerLoop.Routine { owner = this, body = routine }); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			// Keeps localPosition, so the world position moves with the new parent; Unity's parent
			// setter keeps the world position.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			// Parent scale is ignored here, unlike Unity.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse () * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse () * value; }
		}

		/// <summary>Euler degrees about the object's own axes.</summary>
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position = position + rotation * translation; }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}
}
