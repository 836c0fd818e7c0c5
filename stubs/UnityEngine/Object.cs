// Stand-in for the Unity engine: only what this project's scripts call, so that they build and run without Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Takes effect at once here and leaves child objects in the scene, whereas Unity destroys
		/// at the end of the frame, children included.
		/// </summary>
		public static void Destroy(Object obj) {
			var go = obj as GameObject;
			if (go != null) {
				GameObject.scene.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			if ((object)a == null || a.destroyed) return (object)b == null || b.destroyed;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		/// <summary>
		/// Stand-in only: the loaded scene's objects in the order they were made. The host runs their
		/// components, and destroys them all to load another scene.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject() {
			name = "New Game Object";
			activeSelf = true;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only sets the flag here: no OnEnable or OnDisable runs and children keep their own flag,
		/// whereas in Unity an inactive parent makes its children inactive in the hierarchy.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : class {
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName) {
			foreach (var c in components.ToArray()) Call(c, methodName);
		}

		static void Call(Component c, string methodName) {
			for (var type = c.GetType(); type != null; type = type.BaseType) {
				var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					method.Invoke(c, null);
					return;
				}
			}
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(go => go.activeSelf && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() where T : class {
			for (var t = transform; t != null; t = t.parent) {
				var found = t.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class {
			var found = GetComponent<T>();
			foreach (var child in transform.children) {
				if (found != null) break;
				found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);

		/// <summary>
		/// Parent rotation and scale play no part here, unlike Unity: the world position is the sum
		/// of the local positions up the chain.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p) {
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays) {
			var world = position;
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public int GetSiblingIndex() {
			return parent == null ? 0 : parent.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index) {
			if (parent == null) return;
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}

		public void LookAt(Transform target) {
			var way = target.position - position;
			if (way.magnitude > 0) forward = way.normalized;
		}
	}
}
