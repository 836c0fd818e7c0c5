/*
 * A MonoBehaviour with no members, so adding it brings no behaviour of its own.
 */
using UnityEngine;

namespace DraviZo {
	public class AllCompy : MonoBehaviour {
	}
}
