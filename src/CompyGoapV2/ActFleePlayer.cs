/*
 * Has no precondition and yields AttrNearPlayer false at the default cost 1; each frame goes to
 * the agent's IActFleePlayer.
 */
using DraviZo.GOAPv2;

namespace DraviZo.CompyGoapV2 {
	public class ActFleePlayer : AbstractGoapAction {
		public ActFleePlayer() {
			effects.Add(new AttrNearPlayer(false));
		}

		public override bool IsComplete(BasicGoapAgent agent) { return ((IActFleePlayer)agent).IsComplete(); }
		public override bool Perform(BasicGoapAgent agent) { return ((IActFleePlayer)agent).Perform(); }
	}
}
