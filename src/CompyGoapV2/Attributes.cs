/*
 * Facts for the planner. Each fact equals only a fact of its own type with the same value, so
 * AttrCanAttack(true) added twice is a single fact, and AddAllAtoB replaces a fact by its type.
 */
using DraviZo.GOAPv2;

namespace DraviZo.CompyGoapV2 {
	public class AttrIsIdle : AbstractGoapState {
		public AttrIsIdle(bool value) : base(value) { }
	}

	public class AttrIsInStomach : AbstractGoapState {
		public AttrIsInStomach(bool value) : base(value) { }
	}

	public class AttrSwallowedPlayer : AbstractGoapState {
		public AttrSwallowedPlayer(bool value) : base(value) { }
	}

	public class AttrCanAttack : AbstractGoapState {
		public AttrCanAttack(bool value) : base(value) { }
	}

	public class AttrPlayerIsDead : AbstractGoapState {
		public AttrPlayerIsDead(bool value) : base(value) { }
	}

	public class AttrNearPlayer : AbstractGoapState {
		public AttrNearPlayer(bool value) : base(value) { }
	}
}
