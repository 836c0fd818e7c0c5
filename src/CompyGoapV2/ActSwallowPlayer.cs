/*
 * Needs AttrCanAttack true and yields AttrSwallowedPlayer true. IsComplete and Perform treat the
 * agent as IActSwallowPlayer, while the planning check treats it as BattleDragonGOAPv2, so the
 * agent must be both.
 */
using UnityEngine;
using DraviZo.GOAPv2;
using DraviZo.BattleDragon;

namespace DraviZo.CompyGoapV2 {
	public class ActSwallowPlayer : AbstractGoapAction {
		public ActSwallowPlayer() {
			preconditions.Add(new AttrCanAttack(true));
			effects.Add(new AttrSwallowedPlayer(true));
		}

		public override bool IsComplete(BasicGoapAgent agent) { return ((IActSwallowPlayer)agent).IsComplete(); }
		public override bool Perform(BasicGoapAgent agent) { return ((IActSwallowPlayer)agent).Perform(); }

		/// <summary>
		/// Only a player below 10 health is swallowed, and only 30 seconds after the stomach last
		/// held one.
		/// </summary>
		public override bool CheckProceduralPrecondition(BasicGoapAgent agent) {
			var dragon = (BattleDragonGOAPv2)agent;
			if (dragon.npc.fieldOfView.visibleTargets.Count == 0) return false;
			// Only the first visible target counts; the search for the player component starts at
			// that target and goes up through its parents.
			var ps = dragon.npc.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>();
			// A player with health 6 passes the below-10 test, and one with 16 fails it.
			return ps != null && ps.stats.health < 10 && Time.time - dragon._hack_timeLastHadPlayerInStomach >= 30;
		}
	}
}
