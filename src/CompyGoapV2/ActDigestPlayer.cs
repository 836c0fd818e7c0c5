using UnityEngine;
using DraviZo.GOAPv2;
using DraviZo.BattleDragon;

namespace DraviZo.CompyGoapV2 {
	/// <summary>
	/// The swallowed player loses the dragon's attackDamage of health each second until it is dead.
	/// </summary>
	public class ActDigestPlayer : AbstractGoapAction {
		public ActDigestPlayer() {
			preconditions.Add(new AttrSwallowedPlayer(true));
			effects.Add(new AttrPlayerIsDead(true));
		}

		public override bool IsComplete(BasicGoapAgent agent) {
			var dragon = (BattleDragonGOAPv2)agent;
			return dragon._hack_PlayerInStomach != null && dragon._hack_PlayerInStomach.stats.isDead;
		}

		public override bool Perform(BasicGoapAgent agent) {
			var dragon = (BattleDragonGOAPv2)agent;
			dragon._hack_PlayerInStomach.stats.health.value -= dragon.attackDamage * Time.deltaTime;
			return true;
		}

		/// <summary>
		/// Refused while the player in the stomach is dead; an empty stomach may be planned to fill.
		/// </summary>
		public override bool CheckProceduralPrecondition(BasicGoapAgent agent) {
			var dragon = (BattleDragonGOAPv2)agent;
			return dragon._hack_PlayerInStomach == null || !dragon._hack_PlayerInStomach.stats.isDead;
		}
	}
}
