using System.Collections.Generic;
using UnityEngine;

namespace DraviZo {
	/// <summary>
	/// The point the compies wander around, and the list of those alive.
	/// </summary>
	public class CompySpawner : MonoBehaviour {
		public List<Character> compies = new List<Character>();
	}
}
