using System.Collections.Generic;
using UnityEngine;

namespace DraviZo {
	/// <summary>
	/// Each frame, visibleTargets holds the active players within viewRadius and within half of
	/// viewAngle (degrees) of forward.
	/// </summary>
	public class FieldOfView : MonoBehaviour {
		public float viewRadius = 10;
		public float viewAngle = 90;
		public List<Transform> visibleTargets = new List<Transform>();

		void Update() {
			visibleTargets.Clear();
			foreach (var player in GameObject.FindGameObjectsWithTag("Player")) {
				var toTarget = player.transform.position - transform.position;
				if (toTarget.magnitude <= viewRadius && Vector3.Angle(transform.forward, toTarget) <= viewAngle / 2) {
					visibleTargets.Add(player.transform);
				}
			}
		}
	}
}
