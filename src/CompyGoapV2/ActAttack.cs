/*
 * Needs AttrCanAttack true and yields AttrPlayerIsDead true; the agent's IActAttack does the work.
 * At cost 3, chase then attack costs 4, which is more than chase, swallow and digest at 3.
 */
using DraviZo.GOAPv2;

namespace DraviZo.CompyGoapV2 {
	public class ActAttack : AbstractGoapAction {
		public ActAttack() {
			preconditions.Add(new AttrCanAttack(true));
			effects.Add(new AttrPlayerIsDead(true));
			cost = 3;
		}

		public override bool IsComplete(BasicGoapAgent agent) { return ((IActAttack)agent).IsComplete(); }
		public override bool Perform(BasicGoapAgent agent) { return ((IActAttack)agent).Perform(); }
	}
}
