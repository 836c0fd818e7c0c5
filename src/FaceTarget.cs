using UnityEngine;

namespace DraviZo {
	/// <summary>
	/// Turns toward the target each frame, such as a health bar toward the camera.
	/// </summary>
	public class FaceTarget : MonoBehaviour {
		public Transform target;

		void Update() {
			transform.LookAt(target);
		}
	}
}
