/*
 * Needs nothing and yields AttrIsIdle false; IsComplete and Perform go to the agent's IActIdle.
 */
using DraviZo.GOAPv2;

namespace DraviZo.CompyGoapV2 {
	public class ActIdle : AbstractGoapAction {
		public ActIdle() {
			effects.Add(new AttrIsIdle(false));
		}

		public override bool IsComplete(BasicGoapAgent agent) { return ((IActIdle)agent).IsComplete(); }
		public override bool Perform(BasicGoapAgent agent) { return ((IActIdle)agent).Perform(); }
	}
}
