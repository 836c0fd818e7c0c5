/*
 * Empty MonoBehaviour base class for organ components such as Brain.
 */
using UnityEngine;

namespace DraviZo.BodySim {
	public class AbstractOrgan : MonoBehaviour {
	}
}
