/*
 * Has no precondition and yields AttrCanAttack true, so attack and swallow plans begin with it
 * unless the state already holds that fact.
 */
using DraviZo.GOAPv2;

namespace DraviZo.CompyGoapV2 {
	public class ActChasePlayer : AbstractGoapAction {
		public ActChasePlayer() {
			effects.Add(new AttrCanAttack(true));
		}

		public override bool IsComplete(BasicGoapAgent agent) { return ((IActChasePlayer)agent).IsComplete(); }
		public override bool Perform(BasicGoapAgent agent) { return ((IActChasePlayer)agent).Perform(); }
	}
}
