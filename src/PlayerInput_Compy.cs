using UnityEngine;
using DraviZo.BattleDragon;

namespace DraviZo {
	public class PlayerInput_Compy : MonoBehaviour {
		public PlayerStats stats;

		/// <summary>
		/// Takes the player out of play, so that no field of view sees it any more.
		/// </summary>
		public void GetEaten(BattleDragonAI dragon) {
			gameObject.SetActive(false);
		}
	}
}
