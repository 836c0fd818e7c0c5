/*
 * Organ component holding three public float fields and a nested Heart organ class.
 */
using UnityEngine;

/// <summary>
/// Human organs.
/// </summary>
namespace DraviZo.BodySim {
	public class Brain : AbstractOrgan {
		public class Heart : AbstractOrgan {

		}
		public float _hack_sleep;
		public float _hack_hunger;
		public float _hack_horny;
	}
}
