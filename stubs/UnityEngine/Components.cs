// Stand-in for the Unity engine: only what this project's scripts call, so that they build and run without Unity.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// No navigation mesh: the agent goes straight to its destination over flat ground.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public Vector3 destination;
		public float speed = 3.5f;
		bool hasPath;
		bool stopped;

		public bool SetDestination(Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		void Update() {
			var way = destination - transform.position;
			var step = speed * Time.deltaTime;
			if (!hasPath || stopped || way.magnitude == 0) return;
			transform.forward = way.normalized;
			transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
		}
	}

	/// <summary>
	/// Keeps the parameters set; plays nothing.
	/// </summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public void SetInteger(string name, int value) { integers[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public bool GetBool(string name) { return triggers.Contains(name); }

		public int GetInteger(string name) {
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name) {
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}

	public class SkinnedMeshRenderer : Component {
		public Material material = new Material();
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public bool blocksRaycasts = true;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The camera of the first active object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					var camera = go.GetComponent<Camera>();
					if (camera != null) return camera;
				}
				return null;
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Rigidbody : Component {
	}

	/// <summary>
	/// A flat terrain at its transform's height.
	/// </summary>
	public class Terrain : Behaviour {
		public static Terrain activeTerrain {
			get {
				foreach (var go in GameObject.scene) {
					var terrain = go.GetComponent<Terrain>();
					if (terrain != null) return terrain;
				}
				return null;
			}
		}

		/// <summary>
		/// The height at a world position, measured from the terrain's own height.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) {
			return 0;
		}
	}
}
